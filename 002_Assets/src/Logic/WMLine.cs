/// <summary>
/// A line between two points.
/// </summary>
public class WMLine
{
	private WMPoint _p1;
	private WMPoint _p2;

	public WMLine(float pX1, float pY1, float pX2, float pY2)
	{
		_p1 = new WMPoint(pX1, pY1, 0);
		_p2 = new WMPoint(pX2, pY2, 0);
	}

	public WMPoint p1
	{
		get { return _p1; }
	}

	/// <summary>
	/// Copies the coordinates into the line's own points instead of keeping the given ones, so
	/// moving pOrigin or pEnd later leaves the line where it is.
	/// </summary>
	public WMLine to(WMPoint pOrigin, WMPoint pEnd)
	{
		_p1.toPoint(pOrigin);
		_p2.toPoint(pEnd);
		return this;
	}

	public void originToPoint(WMPoint pPoint)
	{
		_p1.toPoint(pPoint);
	}

	public void endToPoint(WMPoint pPoint)
	{
		_p2.toPoint(pPoint);
	}

	public void dispose()
	{
		_p1 = null;
		_p2 = null;
	}
}
