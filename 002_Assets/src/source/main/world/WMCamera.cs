/*
 * Keeps camera transforms that are looked up once by name, and on each update copies a shared
 * point to them with y negated, so a point at (3, 5, 0) places them at (3, -5, 0).
 */
using UnityEngine;

/// <summary>
/// Moves the scene's cameras, found by name, to its position every update.
/// </summary>
public class WMCamera
{
	private WMPoint _pos;
	private Transform[] _cameras;

	public WMCamera(params string[] pCameraNames)
	{
		_pos = new WMPoint(0, 0, 0);
		_cameras = new Transform[pCameraNames.Length];
		for (int i = 0; i < pCameraNames.Length; i++)
		{
			GameObject camera = GameObject.Find(pCameraNames[i]);
			// A name with no object at construction leaves a null slot, which update skips; the
			// lookup is never retried.
			_cameras[i] = camera == null ? null : camera.transform;
		}
	}

	public WMPoint pos
	{
		get { return _pos; }
	}

	public void update(float dt)
	{
		foreach (Transform camera in _cameras)
		{
			if (camera != null)
				camera.position = new Vector3(_pos.x, -_pos.y, _pos.z);
		}
	}

	public void dispose()
	{
		_pos = null;
		_cameras = null;
	}
}
