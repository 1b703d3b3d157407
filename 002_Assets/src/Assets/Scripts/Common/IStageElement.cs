using UnityEngine;

/// <summary>
/// An element that StageManager brings on and off the stage.
/// </summary>
public interface IStageElement
{
	void performEnter(Vector3 to);
	void performLeave(Vector3 to);
}
