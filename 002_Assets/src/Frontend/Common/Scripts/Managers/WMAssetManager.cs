/*
 * Turns enum ids into Resources paths through WMManifest and loads assets by those paths. Prefab
 * templates and whole sprite sheets are cached per enum after the first load, and getAsset returns
 * a new clone on every call. It also reads text from Resources and saves or loads text files under
 * Application.persistentDataPath, creating missing folders before a save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Asset manager - Reference instance via SoltaRa.instance.assets
/// </summary>
public class WMAssetManager
{
	private WMManifest _manifest;
	/// <summary>
	/// Holds loaded prefab templates, never the clones handed out.
	/// </summary>
	private Dictionary<ASSET, GameObject> _cache;
	private Dictionary<SPRITE, Sprite[]> _spriteCache;

	public WMAssetManager ()
	{
		_manifest = new WMManifest();
		_cache = new Dictionary<ASSET, GameObject>();
		_spriteCache = new Dictionary<SPRITE, Sprite[]>();
	}

	public ASSET getFontEnum(FONT pFont)
	{
		// An unmapped font throws KeyNotFoundException from the dictionary indexer.
		return _manifest.fonts[pFont];
	}

	/// <summary>
	/// Get reference to GameObject, check cache if not create and return new asset, placed in _cache Dictionary 
	/// </summary>
	/// <param name="pAsset">Database enum of asset</param>
	/// <returns>New GameObject without any position!</returns>
	public GameObject getAsset(ASSET pAsset)
	{
		// The template is loaded only on the first request; later calls clone the cached one.
		if(!_cache.ContainsKey(pAsset))
		{
			// load in new asset since not contained yet
			_cache.Add(pAsset, Resources.Load<GameObject>(_manifest.paths[pAsset]));
		} 
		return GameObject.Instantiate(_cache[pAsset]) as GameObject;
	}

	public GameObject getAssetString(string pId)
	{
		// No resource at pId gives null; otherwise a new instance of it.
		if(Resources.Load(pId) != null)
			return GameObject.Instantiate(Resources.Load<GameObject>(pId)) as GameObject;

		return null;
	}

	public Sprite getSprite(SPRITE pSprite)
	{
		// SPRITE.NULL returns null before any manifest lookup.
		if(pSprite == SPRITE.NULL)
			return null;

		SpriteIndex index = _manifest.sprite[pSprite];

		if(!_spriteCache.ContainsKey(pSprite))
		{
			// The whole sheet at index.path is loaded once; index.index then picks one sprite, for
			// example 3 gives the fourth.
			_spriteCache.Add(pSprite, Resources.LoadAll<Sprite>(index.path));
		}

		Sprite rtn = _spriteCache[pSprite][index.index];
		index = null;
		return rtn;
	}

	/// <summary>
	/// Gets the animation string associated with the ENUM
	/// </summary>
	/// <returns>The animation string.</returns>
	/// <param name="pAnim">P animation.</param>
	public string getAnimationString(ANIM pAnim)
	{
		return _manifest.anims[pAnim];
	}

	public string getSpineAnimationString(SPINE_ANIM pSpineAnim)
	{
		// An unmapped key gives null, while getAnimationString throws for one.
		if(_manifest.spineanim.ContainsKey(pSpineAnim))
		{
			return _manifest.spineanim[pSpineAnim];
		}
		return null;
	}

	public AudioClip loadClip(SOUND pId)
	{
		if(_manifest.sound.ContainsKey(pId))
		{
			return Resources.Load<AudioClip>(_manifest.sound[pId]);
		}

		return null;
	}

	public SOUND[] soundFolder(SOUND_FOLDER pFolder)
	{
		return _manifest.soundfolders[pFolder];
	}

	public string loadResourceText(string pId)
	{
		if(Resources.Load(pId) != null)
			return Resources.Load<TextAsset>(pId).text;
		
		Debug.Log("[WMAssetManager](getText) No text file named '"+pId+"' in resources folder!");
		return string.Empty;
	}

	public string[] loadResourceTextFolder(string pPath)
	{
		// Each asset's text is copied and the TextAsset unloaded; the order follows LoadAll.
		TextAsset[] ta = Resources.LoadAll<TextAsset>(pPath);
		string[] rtn = new string[ta.Length];
		for(int i = 0; i < rtn.Length; i++)
		{
			rtn[i] = ta[i].text;
			Resources.UnloadAsset(ta[i]);
		}

		ta = null;
		return rtn;
	}

	public void saveLocalText(string pText, string pPath)
	{
		// Folders must exist first, or File.CreateText throws DirectoryNotFoundException.
		_checkSavePathExists(pPath, true);
		pPath = Application.persistentDataPath + "/" + pPath;
		Debug.Log(pPath);

		// Any earlier file at the path is replaced.
		if (File.Exists (pPath)) {
			File.Delete (pPath);
		}

		
		StreamWriter _sw = File.CreateText (pPath);
		_sw.Write (pText);
		_sw.Close ();
		
		Debug.Log ("Sucessfully Saved");
	}
	
	public string loadLocalText(string pPath)
	{
		pPath = Application.persistentDataPath + "/" + pPath;
		// A missing file gives an empty string and a log line.
		if(!File.Exists(pPath))
		{
			Debug.Log("[WMAssetManager](loadLocalText) No file '"+pPath+"' exists");
			return string.Empty;
		}
		
		StreamReader _sr = File.OpenText(pPath);
		string rtn = _sr.ReadToEnd();
		_sr.Close();
		
		return rtn;
	}

	private bool _checkSavePathExists(string pPath, bool pCreate)
	{
		// For "saves/slot1/data.txt" the loop checks persistentDataPath/saves, then /saves/slot1,
		// and skips the last part as the file name; with pCreate false the first missing folder
		// returns false.
		string[] split = pPath.Split('/');
		string fullPath = Application.persistentDataPath;
		for(int i = 0; i < split.Length -1; i++)
		{
			fullPath += "/" + split[i];
			if(!Directory.Exists(fullPath))
			{
				if(pCreate){
					Directory.CreateDirectory(fullPath);
				}

				else return false;
			}
		}

		return true;
	}
}
