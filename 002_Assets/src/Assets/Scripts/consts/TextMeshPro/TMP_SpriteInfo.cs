using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// Structure to track information about the Sprites contained in the CharacterInfo[] array.
    /// </summary>
    public struct TMP_SpriteInfo
    {
        public int spriteIndex; //character id
        public int characterIndex;
        public int vertexIndex;
    }
}
