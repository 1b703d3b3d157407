/// <summary>
/// Eleven trophy top kinds, Type1 to Type11, valued 0 to 10.
/// </summary>
public enum TrophyTopType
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
	Type10,
	Type11,
}
