/// <summary>
/// Declares no members; WMManifest still exposes a dictionary keyed by it.
/// </summary>
public enum SOUND_FOLDER
{
}
