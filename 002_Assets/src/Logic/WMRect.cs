/// <summary>
/// A rectangle from its top-left corner, y pointing down.
/// </summary>
public class WMRect
{
	public float x;
	public float y;
	public float width;
	public float height;

	public WMRect(float pX, float pY, float pWidth, float pHeight)
	{
		x = pX;
		y = pY;
		width = pWidth;
		height = pHeight;
	}

	public bool containsWMPoint(WMPoint pPoint)
	{
		return pPoint.x >= x && pPoint.x <= x + width && pPoint.y >= y && pPoint.y <= y + height;
	}
}
