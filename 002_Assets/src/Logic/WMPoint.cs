using UnityEngine;

/// <summary>
/// A mutable 3D point. x, y and z are properties so the tweener can reach them, and setting one marks the point dirty.
/// </summary>
public class WMPoint
{
	private float _x;
	private float _y;
	private float _z;
	private float _length;

	public bool dirty;

	public WMPoint(float pX = 0, float pY = 0, float pZ = 0)
	{
		to(pX, pY, pZ);
	}

	public float x
	{
		get { return _x; }
		set { _x = value; dirty = true; }
	}

	public float y
	{
		get { return _y; }
		set { _y = value; dirty = true; }
	}

	public float z
	{
		get { return _z; }
		set { _z = value; dirty = true; }
	}

	public float length
	{
		get { return _length; }
	}

	public Vector3 vector3
	{
		get { return new Vector3(_x, _y, _z); }
	}

	public WMPoint to(float pX, float pY, float pZ = 0)
	{
		x = pX;
		y = pY;
		z = pZ;
		return this;
	}

	public WMPoint toPoint(WMPoint pPoint)
	{
		return to(pPoint.x, pPoint.y, pPoint.z);
	}

	public WMPoint toVector3(Vector3 pVector)
	{
		return to(pVector.x, pVector.y, pVector.z);
	}

	public WMPoint addTo(float pX, float pY, float pZ)
	{
		return to(_x + pX, _y + pY, _z + pZ);
	}

	public WMPoint subtract(float pX, float pY, float pZ)
	{
		return to(_x - pX, _y - pY, _z - pZ);
	}

	public WMPoint subtractPoint(WMPoint pPoint)
	{
		return subtract(pPoint.x, pPoint.y, pPoint.z);
	}

	public WMPoint multiply(float pFactor)
	{
		return to(_x * pFactor, _y * pFactor, _z * pFactor);
	}

	public float calculateLength()
	{
		_length = Mathf.Sqrt(_x * _x + _y * _y + _z * _z);
		return _length;
	}

	/// <summary>Keeps the direction and sets the length.</summary>
	public WMPoint normalizeTo(float pLength)
	{
		calculateLength();
		if (_length > 0)
			multiply(pLength / _length);
		_length = pLength;
		return this;
	}

	/// <summary>Turns the point about z by degrees.</summary>
	public WMPoint rotate(float pDegrees)
	{
		float radians = pDegrees * Mathf.PI / 180f;
		float cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
		return to(_x * cos - _y * sin, _x * sin + _y * cos, _z);
	}

	/// <summary>Points the same length at an angle in degrees.</summary>
	public WMPoint rotateTo(float pDegrees)
	{
		calculateLength();
		float radians = pDegrees * Mathf.PI / 180f;
		return to(_length * Mathf.Cos(radians), _length * Mathf.Sin(radians), _z);
	}
}
