/*
 * Contract for text elements exposing a shared material, a rebuild for a given canvas update
 * stage, and an instance ID.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public interface ITextElement
    {
        Material sharedMaterial { get; }

        void Rebuild(CanvasUpdate update);

        int GetInstanceID();
    }
}
