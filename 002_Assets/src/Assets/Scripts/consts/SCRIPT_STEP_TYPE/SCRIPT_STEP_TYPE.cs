/// <summary>
/// Two step kinds, ITEM and SENDER; a default value reads ITEM.
/// </summary>
public enum SCRIPT_STEP_TYPE
{
	ITEM,
	SENDER,
}
