using System;
using System.Collections.Generic;

/// <summary>
/// The other half of WMManifest: where each asset, animation, font, sound and sprite is found.
/// A resource's path is its member's name; an animation's name in its skeleton or animator is
/// the member's name after the skeleton's prefix (CornCharacter_jump is "jump").
/// </summary>
public partial class WMManifest
{
	public WMManifest()
	{
		_paths = new Dictionary<ASSET, string>();
		foreach (ASSET asset in Enum.GetValues(typeof(ASSET)))
			_paths[asset] = asset.ToString();

		_anim = new Dictionary<ANIM, string>();
		foreach (ANIM anim in Enum.GetValues(typeof(ANIM)))
			_anim[anim] = _afterPrefix(anim.ToString());

		_spineanim = new Dictionary<SPINE_ANIM, string>();
		foreach (SPINE_ANIM anim in Enum.GetValues(typeof(SPINE_ANIM)))
			_spineanim[anim] = _afterPrefix(anim.ToString());
		_spineanim[SPINE_ANIM.Knife_Standard_Cut] = "Standard Cut";

		_fonts = new Dictionary<FONT, ASSET>();
		_fonts[FONT.NONE] = ASSET.Cocogoose;
		_fonts[FONT.Cocogoose] = ASSET.Cocogoose;

		_sounds = new Dictionary<SOUND, string>();
		foreach (SOUND sound in Enum.GetValues(typeof(SOUND)))
			_sounds[sound] = sound.ToString();

		_sprites = new Dictionary<SPRITE, SpriteIndex>();
		foreach (SPRITE sprite in Enum.GetValues(typeof(SPRITE)))
			_sprites[sprite] = new SpriteIndex(sprite.ToString(), 0);
	}

	private static string _afterPrefix(string pName)
	{
		int split = pName.IndexOf('_');
		return split < 0 ? pName : pName.Substring(split + 1);
	}

	public Dictionary<ASSET, string> paths { get { return _paths; } }
	public Dictionary<ANIM, string> anims { get { return _anim; } }
	public Dictionary<SPINE_ANIM, string> spineanim { get { return _spineanim; } }
	public Dictionary<FONT, ASSET> fonts { get { return _fonts; } }
	public Dictionary<SOUND, string> sound { get { return _sounds; } }
	public Dictionary<SPRITE, SpriteIndex> sprite { get { return _sprites; } }
	public Dictionary<SOUND_FOLDER, SOUND[]> soundfolders { get { return _soundfolders; } }
}
