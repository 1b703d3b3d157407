/// <summary>
/// A sprite-only scenery element with no asset and a fixed zero rotation; the caller picks the
/// sprite, position and scale.
/// </summary>
public class Cloud : SpriteElement
{
	// Constructor
	public Cloud(SPRITE sprite,
		string id = "Cloud",
		float x = 0, float y = 0, float z = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.NONE, sprite, id, x, y, z, 0, 0, 0, scale, scaleX, scaleY, scaleZ)
	{
	}
}
