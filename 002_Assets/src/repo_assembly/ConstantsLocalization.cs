using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Region-aware sounds and Spine animation names: in the UK and French regions, a voice-over
/// that has a regional take is played and animated under the region's suffix.
/// </summary>
public static class ConstantsLocalization
{
	// the Spine animations recorded again for the French and the UK regions
	private static readonly HashSet<string> _FRENCH_ANIMATIONS = new HashSet<string> {
		"MUSIC_02_a", "MUSIC_02_c", "MUSIC_02_e", "VO_005a", "VO_005b", "VO_005c", "VO_005d", "VO_006",
		"VO_007a", "VO_008", "VO_009", "VO_022", "VO_024", "VO_025", "VO_028", "VO_033", "VO_034",
		"VO_035", "VO_036", "VO_038", "VO_039", "VO_040", "VO_041", "VO_044", "VO_068", "VO_069",
		"VO_070", "VO_071", "VO_072", "VO_074", "VO_075", "VO_076", "VO_077", "VO_078", "VO_080",
		"VO_088", "VO_089", "VO_090", "VO_189", "VO_190", "VO_191", "VO_192", "VO_194", "VO_195",
		"VO_196", "VO_197", "VO_198", "VO_199", "VO_204", "VO_205", "letter_a_end", "letter_a_push"
	};
	private static readonly HashSet<string> _UK_ANIMATIONS = new HashSet<string> {
		"VO_025", "VO_036", "VO_072"
	};

	private static string _suffix
	{
		get
		{
			if (Application.systemLanguage == SystemLanguage.French)
				return "_fr";
			switch (WMRegionInfo.CurrentRegionInfo())
			{
				case "en":
				case "en_US":
					return string.Empty;
				default:
					return "_uk";
			}
		}
	}

	public static WMSoundClip playSound(SOUND pId, float pVolume = 1, float pPitch = 1, bool pStopOthers = true, bool pLoop = false)
	{
		return SoltaRa.instance.sound.playClip(pId, pVolume, pPitch, pStopOthers, pLoop);
	}

	/// <summary>The region's take of an id where it has one (VO_025 is VO_025_uk in the UK), else the id.</summary>
	public static T getLocalizedId<T>(T pId) where T : struct
	{
		T localized;
		if (_suffix != string.Empty && Enum.TryParse(pId.ToString() + _suffix, out localized))
			return localized;
		return pId;
	}

	/// <summary>The Spine animation's name in its skeleton, with the region's suffix where it has a regional take.</summary>
	public static string getSpineAnimationString(SPINE_ANIM pAnimation)
	{
		string name = SoltaRa.instance.assets.getSpineAnimationString(pAnimation);
		string suffix = _suffix;
		if ((suffix == "_fr" && _FRENCH_ANIMATIONS.Contains(name)) || (suffix == "_uk" && _UK_ANIMATIONS.Contains(name)))
			return name + suffix;
		return name;
	}
}
