/// <summary>
/// Nine trophy bottom kinds, Type1 to Type9, valued 0 to 8.
/// </summary>
public enum TrophyBottomType
{
	Type1,
	Type2,
	Type3,
	Type4,
	Type5,
	Type6,
	Type7,
	Type8,
	Type9,
}
