/// <summary>
/// The fonts; WMManifest maps NONE and Cocogoose alike to the Cocogoose asset.
/// </summary>
public enum FONT
{
	NONE,
	Cocogoose,
}
