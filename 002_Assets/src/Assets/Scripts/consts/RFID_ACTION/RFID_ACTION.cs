/// <summary>
/// Declares no members, so any value of it is unnamed, zero included.
/// </summary>
public enum RFID_ACTION
{
}
