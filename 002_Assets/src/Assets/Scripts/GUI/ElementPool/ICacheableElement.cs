using UnityEngine;

/// <summary>
/// An element that an ElementCache can hand out and take back.
/// </summary>
public interface ICacheableElement
{
	void setReturnFunction(System.Action<ICacheableElement> pReturn);
	void dispose();
	Transform rootTransform { get; }
}
