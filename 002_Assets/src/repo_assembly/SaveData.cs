/*
 * Keeps one GameData object in memory and uses BinaryFormatter to write it to, or read it from,
 * saveData.sav in Unity's persistent data folder. Callers read and change settings, trophies and
 * stickers through SaveData.savedGame, which creates a default GameData when nothing has been
 * loaded, and call Save to write it out. Load accepts only the types allowed by SaveDataBinder and
 * replaces the in-memory object with the file's content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary> Encapsulated object for persistent data. </summary>
public static class SaveData {
    #region fields

    private static GameData _savedGame;

    #endregion fields

    #region properties

    /// <summary>
    /// Unless a Load has found a file, the first read yields fresh defaults: first play, "english",
    /// nothing muted, and empty lists.
    /// </summary>
    public static GameData savedGame {
        get {
            if (_savedGame == null) {
                _savedGame = new GameData();
            }
            return _savedGame;
        }
    }

    #endregion properties

    #region functions

    /// <summary>
    /// File.Create truncates any existing file, so each save replaces the whole previous save.
    /// </summary>
    public static void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/saveData.sav");

        bf.Serialize(file, savedGame);
        file.Close();
    }

    public static void Load() {
        // With no save file, _savedGame is left as it was, so the getter keeps serving the current
        // or default data.
        if (File.Exists(Application.persistentDataPath + "/saveData.sav")) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/saveData.sav", FileMode.Open);

            Debug.Log(Application.persistentDataPath);

            // Deserialize does not run GameData's constructor or field initializers, so every
            // value comes from the file. A type outside the allowed list throws
            // SerializationException out of Load.
            _savedGame = (GameData)bf.Deserialize(file);
            file.Close();
        }
    }
    #endregion functions

    #region helper classes

    /// <summary> Restricts deserialization to the types stored in a save file. </summary>
    private sealed class SaveDataBinder : SerializationBinder {
        /// <summary>
        /// List&lt;T&gt; stores its items in an array field, so the element array types are allowed
        /// next to the list types. The enums are listed because they are bound by name like any
        /// other field type.
        /// </summary>
        private static readonly Type[] _allowedTypes = new Type[] {
            typeof(GameData), typeof(TrophyData), typeof(StickerData),
            typeof(TrophyTopType), typeof(TrophyBottomType), typeof(TrophyColor), typeof(StickerType),
            typeof(List<TrophyData>), typeof(List<StickerData>),
            typeof(TrophyData[]), typeof(StickerData[])
        };

        public override Type BindToType(string assemblyName, string typeName) {
            // Resolves the name recorded in the stream; a name that cannot be resolved gives null
            // and is rejected the same way as a type not in the list.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || Array.IndexOf(_allowedTypes, type) < 0) {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return type;
        }
    }

    #endregion helper classes
}

[Serializable]
public class GameData {
    #region fields

    /// <summary>
    /// These initializers apply only to objects built with new; a loaded object takes these values
    /// from the file.
    /// </summary>
    private bool _firstTimePlay = true;

    private int _timesOpened;

    private int _highscore;

    private bool _isMusicMuted;

    private bool _isSfxMuted;

    private bool _hasNewTrophies;

    private List<TrophyData> _trophyData;

    private List<StickerData> _stickerData;

    private string _language = "english";

    #endregion fields

    #region functions

    /// <summary>
    /// For a newly constructed object both fields are still null here, so both lists are always
    /// created.
    /// </summary>
    public GameData() {
        if (_trophyData == null) {
            _trophyData = new List<TrophyData>();
        }
        if (_stickerData == null) {
            _stickerData = new List<StickerData>();
        }
    }

    public void logOpen() { _timesOpened++; }

    /// <summary>
    /// Goes through the property, so a list that came back null from a loaded file is created
    /// before the add.
    /// </summary>
    public void addSticker(StickerType stickerType, float x, float y, float z) { stickerData.Add(new StickerData(stickerType, x, y, z)); }

    public void addTrophy(TrophyTopType trophyTopType, TrophyBottomType trophyBottomType, TrophyColor trophyColor) {
        // Earning a trophy marks new trophies and discards every placed sticker before recording
        // the trophy.
        _hasNewTrophies = true;
        stickerData.Clear();
        trophyData.Add(new TrophyData(trophyTopType, trophyBottomType, trophyColor));
    }
    #endregion functions

    #region properties

    public bool firstTimePlay {
        get {
            return _firstTimePlay;
        }

        set {
            _firstTimePlay = value;
        }
    }

    public int timesOpened {
        get {
            return _timesOpened;
        }
    }

    public int highscore {
        get {
            return _highscore;
        }

        set {
            _highscore = value;
        }
    }

    public string language {
        get {
            return _language;
        }

        set {
            _language = value;
        }
    }

    public bool isMusicMuted {
        get {
            return _isMusicMuted;
        }

        set {
            _isMusicMuted = value;
        }
    }

    public bool isSfxMuted {
        get {
            return _isSfxMuted;
        }

        set {
            _isSfxMuted = value;
        }
    }

    public bool hasNewTrophies {
        get {
            return _hasNewTrophies;
        }

        set {
            _hasNewTrophies = value;
        }
    }

    /// <summary>
    /// The null check covers loaded objects whose list field came back null, since deserialization
    /// skips the constructor.
    /// </summary>
    public List<TrophyData> trophyData {
        get {
            if (_trophyData == null) {
                _trophyData = new List<TrophyData>();
            }
            return _trophyData;
        }
    }

    public List<StickerData> stickerData {
        get {
            if (_stickerData == null) {
                _stickerData = new List<StickerData>();
            }
            return _stickerData;
        }
    }
    #endregion properties
}

/// <summary> Encapsulated object for persistent data involving trophies. </summary>
[Serializable]
public class TrophyData {
    #region fields

    private TrophyTopType _trophyTopType;

    private TrophyBottomType _trophyBottomType;

    /// <summary>
    /// The Blue default is always overwritten by the constructor; _flagNew starts true and only
    /// makeOld clears it.
    /// </summary>
    private TrophyColor _trophyColor = TrophyColor.Blue;

    private bool _flagNew = true;

    #endregion fields

    #region functions

    public TrophyData(TrophyTopType trophyTopType, TrophyBottomType trophyBottomType, TrophyColor trophyColor) {
        _trophyColor = trophyColor;
        _trophyTopType = trophyTopType;
        _trophyBottomType = trophyBottomType;
    }

    public void makeOld() { _flagNew = false; }
    #endregion functions

    #region properties

    public TrophyTopType trophyTopType {
        get {
            return _trophyTopType;
        }
    }

    public TrophyBottomType trophyBottomType {
        get {
            return _trophyBottomType;
        }
    }

    public TrophyColor trophyColor {
        get {
            return _trophyColor;
        }
    }

    public bool isNew {
        get {
            return _flagNew;
        }
    }
    #endregion properties
}

[Serializable]
public class StickerData {
    #region fields

    private float _x;

    private float _y;

    private float _z;

    /// <summary>
    /// Type and position of one placed sticker; addTrophy clears the whole list of these.
    /// </summary>
    private StickerType _type;

    #endregion fields

    #region functions

    public StickerData(StickerType type, float x, float y, float z) {
        _type = type;
        _x = x;
        _y = y;
        _z = z;
    }
    #endregion functions

    #region properties

    public float x {
        get {
            return _x;
        }
    }

    public float y {
        get {
            return _y;
        }
    }

    public float z {
        get {
            return _z;
        }
    }

    public StickerType type {
        get {
            return _type;
        }
    }
    #endregion properties
}
