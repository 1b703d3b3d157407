/// <summary>
/// Animations that are not Spine ones; WMManifest names each by the part after its first
/// underscore.
/// </summary>
public enum ANIM
{
	NONE,
	Aroma_aroma,
	Splash_no_splash,
	Splash_splash,
	Sprinkle_pour,
	Steam_steam,
}
