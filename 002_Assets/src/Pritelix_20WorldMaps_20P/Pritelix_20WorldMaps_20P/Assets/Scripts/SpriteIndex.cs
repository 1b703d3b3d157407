/// <summary>
/// Where a sprite is: the Resources path of its sheet and its index in the sheet.
/// </summary>
public class SpriteIndex
{
	public string path;
	public int index;

	public SpriteIndex(string pPath, int pIndex)
	{
		path = pPath;
		index = pIndex;
	}
}
