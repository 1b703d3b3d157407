/// <summary>
/// The broccoli plant of the garden: it binds GardenPlant to the broccoli asset, character, appear
/// and pick animations and the "pick_broccoli" event, and growBroccoli starts the growing.
/// </summary>
public class BroccoliPlant : GardenPlant
{
	// Constructor
	public BroccoliPlant(WMTweener tweener,
		string id = "BroccoliPlant",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(ASSET.BroccoliPlant, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ,
			CHARACTER.BROCCOLI_PLANT, SPINE_ANIM.BroccoliPlant_appear, SPINE_ANIM.BroccoliPlant_pick, "pick_broccoli")
	{
	}

	public void growBroccoli()
	{
		_grow();
	}
}
