/*
 * Bridges a connected kitchen toy to the game. Input arrives from a raw IO channel carrying RFID
 * tag lists, two buttons and a piezo knob, and is turned into item attach/detach, faucet, oven
 * door and stove heat changes, each raised as a C# event for listeners. Along the way it drives
 * the toy's feedback: sound commands go through the raw controller, LED levels through the LED
 * controller, and attaches are logged to analytics. The shared state that sound choices read is
 * the tag table, the last cookware and food placed, the stack of looping sounds and the current
 * stove heat band. initializeControllers must run before anything is sent, and isKitchenConnected
 * gates LED and sound commands; a socket failure while sending flips it to false, which detaches
 * every tracked tag.
 */
using Pritelix.Platform;
using Pritelix.Platform.Toy;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ToyManager
{
    /// <summary>
    /// Shared signature for all five events. pSender names the input source, pItem is TOY_ITEM.NONE
    /// for faucet, oven and stove heat events, and pData carries the raw knob magnitude for stove
    /// heat and 0 for every other event.
    /// </summary>
    public delegate void ToyEvent(TOY_SENDER pSender, TOY_ITEM pItem, TOY_EVENT pEvent, float pData);
    public event ToyEvent eventItemStoveTop;
    public event ToyEvent eventItemCuttingBoard;
    public event ToyEvent eventFaucet;
    public event ToyEvent eventStoveHeat;
    public event ToyEvent eventOvenDoor;

    /// <summary>
    /// Created on first read of the instance property; the constructor is private, so that property
    /// is how callers obtain the manager.
    /// </summary>
    private static ToyManager _instance;

    private string _debugString = string.Empty;

    // Sender IDs
    private const string _SENDER_STOVE_TOP_ID = "Stove";
    private const string _SENDER_CUTTING_BOARD_ID = "CuttingBoard";
    private const string _SENDER_FAUCET_ID = "SwitchFaucet";
    private const string _SENDER_OVEN_DOOR_ID = "OvenDoorReader";
    private const string _SENDER_STOVE_SWITCH_ID = "SwitchStove";

    #region LED IDs
    private const string _LED_STOVE_ID = "Stove_LED";
    private const string _LED_OVEN_ID = "OvenLED";
    private const string _LED_CONNECTIVITY_GREEN = "ConnectivityGreenLed";
    private const string _LED_LOW_POWER = "LowPower";
    #endregion

    #region RFID Tag IDs

    private const string _ITEM_POT_ID = "Pot";
    private const string _ITEM_PAN_ID = "Pan";
    private const string _ITEM_KNIFE_ID = "Knife";
    private const string _ITEM_SPATULA_ID = "Spatula";
    private const string _ITEM_TOMATO_ID = "Tomato";
    private const string _ITEM_APPLE_ID = "Apple";
    private const string _ITEM_CARROT_ID = "Carrot";
    private const string _ITEM_CORN_ID = "corn";
    private const string _ITEM_BROCCOLI_ID = "broccoli";
    private const string _ITEM_EGG_ID = "egg";
    private const string _ITEM_CHEESE_ID = "cheese";
    private const string _ITEM_PIZZA_ID = "pizza";
    private const string _ITEM_BURGER_ID = "hamburger";
    private const string _ITEM_PIE_ID = "apple pie";
    #endregion

    // Sounds for raw IO
    // System sounds:
    public const string SOUND_OFF = "SOUND_OFF";

    // Looping sounds:
    public const string SOUND_BOILING_HIGH = "SOUND_BOILING_HIGH";
    public const string SOUND_BOILING_LOW = "SOUND_BOILING_LOW";
    public const string SOUND_FAUCET_OFF = "SOUND_FAUCET_OFF";
    public const string SOUND_FAUCET_ON = "SOUND_FAUCET_ON";
    public const string SOUND_FRY_HIGH = "SOUND_FRY_HIGH";
    public const string SOUND_FRY_LOW = "SOUND_FRY_LOW";
    public const string SOUND_HARD_SLICE = "SOUND_HARD_SLICE";
    public const string SOUND_INACTIVE = "SOUND_INACTIVE";
    public const string SOUND_LOW_BATTERY = "SOUND_LOW_BUTTERY";
    public const string SOUND_CLOSE_OVEN = "SOUND_CLOSE_OVEN";
    public const string SOUND_OPEN_OVEN = "SOUND_OPEN_OVEN";
    public const string SOUND_POWER_DOWN = "SOUND_POWER_DOWN";
    public const string SOUND_POWER_UP = "SOUND_POWER_UP";
    public const string SOUND_SPLASH = "SOUND_SPLASH";
    public const string SOUND_SQUISHY_SLICE = "SOUND_SQUISHY_SLICE";
    public const string SOUND_STIRRING = "SOUND_STIRRING";
    public const string SOUND_THUMP = "SOUND_THUMP";
    public const string SOUND_TURN_STOVE_KNOB = "SOUND_TURN_STOVE_KNOB";

    // Toy controllers
    private const string _CONTROLLER_FILE = "File";
    private const string _CONTROLLER_LED = "led";
    private const string _CONTROLLER_RAW = "AppSpecific";

    // Stove tolerances
    private const float _STOVE_OFF_TO_LOW = 200.0f;
    /// <summary>
    /// Knob magnitude bands: below 200 is off, from 200 up to but not including 900 is medium, and
    /// 900 or more is high. isStoveOn uses the lower bound.
    /// </summary>
    private const float _STOVE_LOW_TO_HIGH = 900.0f;

    // variables
    private IFileController _fileController;
    private ILEDController _ledController;
    private IRawIOController _rawController;

    /// <summary>
    /// LED levels committed since the last push, keyed by LED id; pushLEDStates sends the whole set
    /// and then empties it.
    /// </summary>
    private Dictionary<string, double> _ledStateDictionary;
    private Dictionary<string, IButtonController> _buttonControllers;
    private Dictionary<string, IPiezoController> _piezoControllers;
    /// <summary>
    /// Tags currently on the toy, each a TagData pairing an item with the sender it sits on. A null
    /// slot is free, and a pair is stored at most once because _addRFIDTag checks before storing.
    /// </summary>
    private TagData[] _connectedRFIDTags;

    // Used to play sounds appropriately
    private TOY_ITEM _lastCookwareConnectedToStove;
    /// <summary>
    /// The pot or pan placed on the stove most recently, and the food placed on the board most
    /// recently. Neither is reset on removal, so readers pair them with isTagConnected.
    /// </summary>
    private TOY_ITEM _lastFoodConnectedToCuttingBoard;
    private bool _flagFaucetOn;
    private bool _flagOvenOpened;
    private bool _flagKitchenConnected;
    private float _stoveMagnitude;
    /// <summary>
    /// Looping sounds that are on, most recent first; index 0 is the loop the toy was last told to
    /// play.
    /// </summary>
    private List<string> _loopedSounds;

    private PritelixToy _pritelixToy;
    private bool _flagSendingFile;
    private TOY_EVENT _currentStoveEvent;

    private ToyManager()
    {
        _flagSendingFile = false;
        _flagKitchenConnected = false;
        _flagFaucetOn = false;
        _flagOvenOpened = false;
        _stoveMagnitude = 0.0f;

        _ledStateDictionary = new Dictionary<string, double>();
        _buttonControllers = new Dictionary<string, IButtonController>();
        _piezoControllers = new Dictionary<string, IPiezoController>();
        // Capacity is fixed here. When all 40 slots are taken, further attaches are not recorded.
        _connectedRFIDTags = new TagData[40];

        _loopedSounds = new List<string>();

        _lastCookwareConnectedToStove = TOY_ITEM.NONE;
        _lastFoodConnectedToCuttingBoard = TOY_ITEM.NONE;
    }

    /// <summary>
    /// Gets the singleton instance of the ToyManager
    /// </summary>
    public static ToyManager instance
    {
        get
        {
            if (_instance == null) { _instance = new ToyManager(); }
            return _instance;
        }
    }

    /// <summary>
    /// Gets the firmware version of the connected toy.
    /// </summary>
    public string firemwareVersion
    {
        get
        {
            // Reports "0.0.0" until initializeControllers stores a toy; after that, the cast
            // requires the stored toy to be a PritelixBLEToy.
            if (_pritelixToy != null)
            {
                var pritelixBleToy = (PritelixBLEToy)_pritelixToy;
                return pritelixBleToy.FirmwareVersion;
            }
            return "0.0.0";
        }
    }

    /// <summary>
    /// Setting true restores the default LEDs and silences the toy. Setting false detaches every
    /// tracked tag through the normal dispatch methods, so listeners see each removal. Either way,
    /// the new state is broadcast on the app dispatcher.
    /// </summary>
    public bool isKitchenConnected
    {
        get { return _flagKitchenConnected; }
        set
        {
            // The flag is stored before the branches because pushLEDStates and the sound senders
            // only transmit while it is true. On disconnect, the detach handling therefore updates
            // state and raises events without sending anything to the toy.
            _flagKitchenConnected = value;
            if (_flagKitchenConnected)
            {
                _initializeLEDStates();
                _requestSoundOff();
            }
            else
            {
                // Each detach dispatch clears the slot being visited through _removeRFIDTag. That
                // does not disturb this loop, because it indexes a fixed array rather than
                // enumerating a collection.
                TagData tagData;
                for (int i = 0; i < _connectedRFIDTags.Length; i++)
                {
                    tagData = _connectedRFIDTags[i];
                    if (tagData == null) { continue; }
                    switch (tagData.sender)
                    {
                        case TOY_SENDER.STOVE_TOP:
                            dispatchStoveTopItemEvent(tagData.tag, false);
                            break;
                        case TOY_SENDER.CUTTING_BOARD:
                            dispatchCuttingBoardItemEvent(tagData.tag, false);
                            break;
                    }
                }
            }

            // Broadcast on every assignment, including a repeat of the current value.
            SoltaRa.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.TOY_CONNECTIVITY, "connected", _flagKitchenConnected));
        }
    }

    /// <summary>
    /// Commits four LEDs and sends them in one push: the connectivity, oven and low-power lights at
    /// 1 and the stove light at 0. An oven level of 1 is the same value _setOvenLightState uses for
    /// a closed door.
    /// </summary>
    private void _initializeLEDStates()
    {
        commitLEDState(_LED_CONNECTIVITY_GREEN, 1.0f);
        commitLEDState(_LED_OVEN_ID, 1.0f);
        commitLEDState(_LED_STOVE_ID, 0.0f);
        commitLEDState(_LED_LOW_POWER, 1.0f);
        pushLEDStates();
    }

    /// <summary>
    /// Gets whether or not the faucet is on.
    /// </summary>
    public bool isFaucetOn
    {
        get { return _flagFaucetOn; }
    }

    /// <summary>
    /// Gets whether or not the oven is open.
    /// </summary>
    public bool isOvenOpen
    {
        get { return _flagOvenOpened; }
    }

    /// <summary>
    /// True for any magnitude of 200 or more, which covers both the medium and high bands.
    /// </summary>
    public bool isStoveOn
    {
        get { return _stoveMagnitude >= _STOVE_OFF_TO_LOW; }
    }

    /// <summary>
    /// Gets the current active stove event.
    /// </summary>
    public TOY_EVENT currentStoveEvent
    {
        get { return _currentStoveEvent; }
    }

    /// <summary>
    /// Maps a magnitude to its band. Only when the band changes does it update _currentStoveEvent,
    /// adjust the loop sounds and stove LED, and return the new band; an unchanged band returns
    /// TOY_EVENT.NONE, which dispatchStoveHeatEvent uses to suppress the event. Example: going from
    /// 500 to 950 returns STOVE_HEAT_HIGH, and a following 920 returns NONE.
    /// </summary>
    private TOY_EVENT _setCurrentStoveEventFromMagnitude(float magnitude)
    {
        TOY_EVENT evt = TOY_EVENT.NONE;
        if (magnitude < _STOVE_OFF_TO_LOW)
        {
            evt = TOY_EVENT.STOVE_HEAT_OFF;
        }
        else if (magnitude < _STOVE_LOW_TO_HIGH)
        {
            evt = TOY_EVENT.STOVE_HEAT_MED;
        }
        else
        {
            evt = TOY_EVENT.STOVE_HEAT_HIGH;
        }

        if (_currentStoveEvent != evt)
        {
            TOY_EVENT prevEvent = _currentStoveEvent;
            _currentStoveEvent = evt;

            switch (_currentStoveEvent)
            {
                // Turning off stops every burner loop. _requestLoopSoundOff has no effect for ids
                // that are not in the stack, so listing all five needs no checks.
                case TOY_EVENT.STOVE_HEAT_OFF:
                    _requestLoopSoundOff(ToyManager.SOUND_TURN_STOVE_KNOB);
                    _requestLoopSoundOff(ToyManager.SOUND_BOILING_LOW);
                    _requestLoopSoundOff(ToyManager.SOUND_BOILING_HIGH);
                    _requestLoopSoundOff(ToyManager.SOUND_FRY_LOW);
                    _requestLoopSoundOff(ToyManager.SOUND_FRY_HIGH);

                    commitLEDState(_LED_STOVE_ID, 0.0f);
                    pushLEDStates();
                    break;

                case TOY_EVENT.STOVE_HEAT_MED:
                    // The sound follows the cookware on the burner. When both pot and pan are
                    // there, the one placed last wins, since _lastCookwareConnectedToStove must
                    // also match; with no matching cookware, the knob loop plays.
                    if (isTagConnected(TOY_ITEM.POT, TOY_SENDER.STOVE_TOP) && _checkLastCookwareConnectedToStove(TOY_ITEM.POT))
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_BOILING_LOW);
                    }
                    else if (isTagConnected(TOY_ITEM.PAN, TOY_SENDER.STOVE_TOP) && _checkLastCookwareConnectedToStove(TOY_ITEM.PAN))
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_FRY_LOW);
                    }
                    else
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_TURN_STOVE_KNOB);
                    }

                    // The stove LED is switched on only when coming from off or from no band;
                    // moving between medium and high leaves it as is.
                    if(prevEvent==TOY_EVENT.NONE || prevEvent == TOY_EVENT.STOVE_HEAT_OFF)
                    {
                        commitLEDState(_LED_STOVE_ID, 1.0f);
                        pushLEDStates();
                    }

                    break;

                case TOY_EVENT.STOVE_HEAT_HIGH:
                    if (isTagConnected(TOY_ITEM.POT, TOY_SENDER.STOVE_TOP) && _checkLastCookwareConnectedToStove(TOY_ITEM.POT))
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_BOILING_HIGH);
                    }
                    else if (isTagConnected(TOY_ITEM.PAN, TOY_SENDER.STOVE_TOP) && _checkLastCookwareConnectedToStove(TOY_ITEM.PAN))
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_FRY_HIGH);
                    }
                    else
                    {
                        _requestLoopSoundOn(ToyManager.SOUND_TURN_STOVE_KNOB);
                    }

                    if (prevEvent == TOY_EVENT.NONE || prevEvent == TOY_EVENT.STOVE_HEAT_OFF)
                    {
                        commitLEDState(_LED_STOVE_ID, 1.0f);
                        pushLEDStates();
                    }

                    break;
                default: return TOY_EVENT.NONE;
            }
            return _currentStoveEvent;
        }

        return TOY_EVENT.NONE;
    }

    /// <summary>
    /// Initializes all the Controllers, needs to be called right after the toy has connected
    /// </summary>
    /// <param name="toy"></param>
    public void initializeControllers(PritelixToy toy)
    {
        // Stores the toy for firemwareVersion and acquires each controller by its alias,
        // subscribing the raw IO, piezo and button handlers. The file controller gets its progress
        // subscription only when sendFile runs.
        _pritelixToy = toy;
        _getRawController(toy);
        _getLEDController(toy);
        _getPiezoController(toy, _SENDER_STOVE_SWITCH_ID);

        _getButtonController(toy, _SENDER_FAUCET_ID);
        _getButtonController(toy, _SENDER_OVEN_DOOR_ID);

        _getFileController(toy);
    }

    private void _getFileController(PritelixToy toy)
    {
        _fileController = toy.GetFileController(_CONTROLLER_FILE);
    }

    /// <summary>
    /// Progress handler attached by sendFile(byte[]). It logs each percentage and mirrors it to the
    /// cloud integer. At 100 or more it first unsubscribes itself and raises the completion event,
    /// then writes the final value.
    /// </summary>
    private void _handleProgressUpdated(object sender, FileTranferProgressEventArgs e)
    {
        Debug.Log(e.Percentage);
        if (e.Percentage >= 100)
        {
            _fileController.ProgressUpdated -= _handleProgressUpdated;
            ConstantsEvent.sendFileComplete();
        }
        SoltaRa.instance.setInt(CLOUD.INT_PERCENT_SEND_FILE, e.Percentage);
    }

    /// <summary>
    /// Sends the file.
    /// </summary>
    /// <param name="fileName">File name.</param>
    public void sendFile(string fileName)
    {
		// Reads <fileName>.bin into memory and passes it to the byte overload. On Android the file
		// is read from streaming assets through WWW, polling until it is done; on other platforms
		// it is read from Application.dataPath with File.ReadAllBytes.
		byte[] file = null;
        // retrieve file from streamingAssets
        if(Application.platform == RuntimePlatform.Android){
			string path = System.IO.Path.Combine (Application.streamingAssetsPath, fileName+".bin");
			WWW reader = new WWW (path);
			while (!reader.isDone) {
				// must be empty
			}
			file = reader.bytes;
		}else{ 
			string path = Application.dataPath + "/" +fileName+".bin";
			 file = File.ReadAllBytes (path);
		}

        if (file != null)
        {
            sendFile(file);
        }
    }

    /// <summary>
    /// Sends the file.
    /// </summary>
    /// <param name="file">File.</param>
    public void sendFile(byte[] file)
    {
        // Subscribing before SendFile lets the first progress report reach the handler, which
        // removes itself at 100%. The data is always written as fw.bin on the Apps drive, whatever
        // the source file was called.
        _fileController.ProgressUpdated += _handleProgressUpdated;
        
        _fileController.SendFile("fw.bin", Drives.Apps, file);
    }

    private void _getLEDController(PritelixToy toy)
    {
        _ledController = toy.GetLEDController(_CONTROLLER_LED);
    }

    /// <summary>
    /// Commits the state of the LED with a specific Id
    /// </summary>
    /// <param name="id">Id.</param>
    /// <param name="value">Value.</param>
    public void commitLEDState(string id, double value)
    {
        // Only records the level; nothing reaches the toy until pushLEDStates runs. A second
        // commit for the same id before the push overwrites the first.
        _ledStateDictionary[id] = value;
    }

    /// <summary>
    /// Sends all commited LED States.
    /// use commitLEDState to dispatch the LED to a desired light state.
    /// </summary>
    public void pushLEDStates()
    {
        // While disconnected nothing is sent and commits stay queued. They go out with the first
        // push after reconnecting, where _initializeLEDStates overwrites the four ids it sets.
        if (_flagKitchenConnected)
        {
            try
            {
                _ledController.SetLEDsState(_ledStateDictionary);
            }
            catch (System.Net.Sockets.SocketException exc)
            {
                Debug.Log("[ToyManager](pushLEDStates) - Lost connection to toy. " + exc.ToString());
                // A socket failure marks the kitchen disconnected, which runs the setter's detach
                // flow for all tracked tags.
                isKitchenConnected = false;
            }
            // Also reached after a failed send, so queued states are dropped rather than retried.
            _clearLEDStateDictionary();
        }
    }

    private void _clearLEDStateDictionary()
    {
        _ledStateDictionary.Clear();
    }

    /// <summary>
    /// Dispatches an Item being attached/detached to the Stove.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="attached">If set to <c>true</c> attached.</param>
    public void dispatchStoveTopItemEvent(TOY_ITEM item, bool attached)
    {
        // On attach, records the tag, plays placement sounds and logs analytics. On detach,
        // forgets the tag and stops the cookware's loops. Listeners get the event in both cases,
        // including for items that trigger no sound, such as the knife.
        if (attached)
        {
            // Recorded first so that isTagConnected and _lastCookwareConnectedToStove already
            // include this item when the sound branches below check them.
            _addRFIDTag(item, TOY_SENDER.STOVE_TOP);
            switch (item)
            {
                case TOY_ITEM.POT:
                    _requestPlaySound(ToyManager.SOUND_THUMP);
                    _requestBurnerSound(TOY_ITEM.POT);
                    break;
                case TOY_ITEM.PAN:
                    _requestPlaySound(ToyManager.SOUND_THUMP);
                    _requestBurnerSound(TOY_ITEM.PAN);
                    break;
                case TOY_ITEM.TOMATO:
                case TOY_ITEM.APPLE:
                case TOY_ITEM.CARROT:
                case TOY_ITEM.CORN:
                case TOY_ITEM.BROCCOLI:
                case TOY_ITEM.EGG:
                case TOY_ITEM.CHEESE:
                case TOY_ITEM.PIZZA:
                case TOY_ITEM.BURGER:
                case TOY_ITEM.PIE:
                    // Food placed while the pot is on the burner, and was the last cookware placed
                    // there, plays a splash; with the pan or no cookware it is silent.
                    if (isTagConnected(TOY_ITEM.POT, TOY_SENDER.STOVE_TOP) && _checkLastCookwareConnectedToStove(TOY_ITEM.POT))
                    {
                        _requestPlaySound(ToyManager.SOUND_SPLASH);
                    }
                    break;
                case TOY_ITEM.KNIFE:
                    // Knife does nothing when placed on stove
                    break;
            }

            // Analytics are logged only for attaches, with the stove sender id as the Hardware
            // value.
            Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
            Dictionary<string, string> paramsEventItemAttached = new Dictionary<string, string>();
            paramsEventItemAttached.Add("Item", item.ToString());
            paramsEventItemAttached.Add("Hardware", ToyManager._SENDER_STOVE_TOP_ID);

            analytics.LogEvent("Item Attached", paramsEventItemAttached);
        }
        else
        {
            _removeRFIDTag(item, TOY_SENDER.STOVE_TOP);
            switch (item)
            {
                case TOY_ITEM.POT:
                    _requestLoopSoundOff(ToyManager.SOUND_BOILING_LOW);
                    _requestLoopSoundOff(ToyManager.SOUND_BOILING_HIGH);

                    // After the pot's loops stop, the knob loop resumes if the heat is medium or
                    // high, so a burner left on without cookware still sounds.
                    _requestBurnerSound(TOY_ITEM.NONE);
                    break;
                case TOY_ITEM.PAN:
                    _requestLoopSoundOff(ToyManager.SOUND_FRY_LOW);
                    _requestLoopSoundOff(ToyManager.SOUND_FRY_HIGH);

                    _requestBurnerSound(TOY_ITEM.NONE);
                    break;
                default:
                    break;
            }
        }

        if (eventItemStoveTop != null)
            eventItemStoveTop(TOY_SENDER.STOVE_TOP, item, attached ? TOY_EVENT.ATTACHED : TOY_EVENT.DETACHED, 0.0f);
    }

    /// <summary>
    /// Dispatches an Item being attached/detached to the Cutting Board.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="attached">If set to <c>true</c> attached.</param>
    public void dispatchCuttingBoardItemEvent(TOY_ITEM item, bool attached)
    {

        // Same pattern as the stove handler, except that placing the knife plays a slice sound for
        // the last food set on the board, and detaching plays no sounds.
        if (attached)
        {
            _addRFIDTag(item, TOY_SENDER.CUTTING_BOARD);
            switch (item)
            {
                case TOY_ITEM.POT:
                case TOY_ITEM.PAN:
                    _requestPlaySound(ToyManager.SOUND_THUMP);
                    break;
                case TOY_ITEM.TOMATO:
                case TOY_ITEM.APPLE:
                case TOY_ITEM.CARROT:
                case TOY_ITEM.CORN:
                case TOY_ITEM.BROCCOLI:
                case TOY_ITEM.EGG:
                case TOY_ITEM.CHEESE:
                case TOY_ITEM.PIZZA:
                case TOY_ITEM.BURGER:
                case TOY_ITEM.PIE:
                    if (isTagConnected(TOY_ITEM.POT, TOY_SENDER.CUTTING_BOARD) && _checkLastFoodConnectedToCuttingBoard(TOY_ITEM.POT))
                    {
                        _requestPlaySound(ToyManager.SOUND_SPLASH);
                    }
                    break;
                case TOY_ITEM.KNIFE:
                    // _lastFoodConnectedToCuttingBoard is only set when food lands on the board;
                    // _requestCuttingSound checks that the food is still there.
                    _requestCuttingSound(_lastFoodConnectedToCuttingBoard);
                    break;
            }

            Analytics.IAnalytics analytics = ConstantsApp.requestAnalytics();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Item", item.ToString());
            parameters.Add("Hardware", "Cutting Board");
            analytics.LogEvent("Item Attached", parameters);
        }
        else { _removeRFIDTag(item, TOY_SENDER.CUTTING_BOARD); }

        if (eventItemCuttingBoard != null)
            eventItemCuttingBoard(TOY_SENDER.CUTTING_BOARD, item, attached ? TOY_EVENT.ATTACHED : TOY_EVENT.DETACHED, 0.0f);
    }

    /// <summary>
    /// Dispatches the faucet being turned on/off.
    /// </summary>
    /// <param name="pEnabled">Whether or not the faucet is on.</param>
    public void dispatchFaucetEvent(bool pEnabled)
    {
        // Stores the state, then starts or stops the running-water loop. When turning off, the
        // one-shot faucet sound is sent after the loop stack is updated, so it is the last command
        // for this change.
        _flagFaucetOn = pEnabled;
        if (_flagFaucetOn)
        {
            _requestLoopSoundOn(ToyManager.SOUND_FAUCET_ON);
        }
        else
        {
            _requestLoopSoundOff(ToyManager.SOUND_FAUCET_ON);
            _requestPlaySound(ToyManager.SOUND_FAUCET_OFF);
        }

        if (eventFaucet != null)
            eventFaucet(TOY_SENDER.FAUCET, TOY_ITEM.NONE, pEnabled ? TOY_EVENT.ON : TOY_EVENT.OFF,0.0f);
    }

    /// <summary>
    /// Dispatches a change in the stove's heat. Subscribe to the eventStoveHeat event and check the event types.
    /// </summary>
    /// <param name="pMagnitude">The new stove knob magnitude.</param>
    public void dispatchStoveHeatEvent(float pMagnitude)
    {
        // Stored before band evaluation, so isStoveOn reflects the new magnitude even when the
        // band does not change.
        _stoveMagnitude = pMagnitude;
        TOY_EVENT evt = _setCurrentStoveEventFromMagnitude(_stoveMagnitude);

        if (eventStoveHeat != null)
        {
            // Listeners only hear band changes; a magnitude change within the same band raises
            // nothing.
            if (evt == TOY_EVENT.NONE) return;
            eventStoveHeat(TOY_SENDER.STOVE_SWITCH, TOY_ITEM.NONE, evt, pMagnitude);
        }
    }

    /// <summary>
    /// Dispatches the oven door being opened or closed.
    /// </summary>
    /// <param name="pOpen"></param>
    public void dispatchOvenEvent(bool pOpen)
    {
        // Updates the state first, then the oven LED (off while open, on while closed), then plays
        // the door sound and raises the event.
        _flagOvenOpened = pOpen;
        _setOvenLightState();

        if (_flagOvenOpened)
        {
            _requestPlaySound(ToyManager.SOUND_OPEN_OVEN);
        }
        else
        {
            _requestPlaySound(ToyManager.SOUND_CLOSE_OVEN);
        }

        if (eventOvenDoor != null)
            eventOvenDoor(TOY_SENDER.OVEN_DOOR, TOY_ITEM.NONE, pOpen ? TOY_EVENT.OPEN : TOY_EVENT.CLOSED,0.0f);
    }

    private TOY_ITEM _getItemForTag(string pTag)
    {
        // Case-sensitive match against the tag id constants. Any other string is logged and maps
        // to TOY_ITEM.NONE.
        switch (pTag)
        {
            case _ITEM_POT_ID: return TOY_ITEM.POT;
            case _ITEM_PAN_ID: return TOY_ITEM.PAN;
            case _ITEM_KNIFE_ID: return TOY_ITEM.KNIFE;
            case _ITEM_SPATULA_ID: return TOY_ITEM.SPATULA;
            case _ITEM_TOMATO_ID: return TOY_ITEM.TOMATO;
            case _ITEM_APPLE_ID: return TOY_ITEM.APPLE;
            case _ITEM_CARROT_ID: return TOY_ITEM.CARROT;
            case _ITEM_CORN_ID: return TOY_ITEM.CORN;
            case _ITEM_BROCCOLI_ID: return TOY_ITEM.BROCCOLI;
            case _ITEM_EGG_ID: return TOY_ITEM.EGG;
            case _ITEM_CHEESE_ID: return TOY_ITEM.CHEESE;
            case _ITEM_PIZZA_ID: return TOY_ITEM.PIZZA;
            case _ITEM_BURGER_ID: return TOY_ITEM.BURGER;
            case _ITEM_PIE_ID: return TOY_ITEM.PIE;
        }
        Debug.Log("[ToyManager](_getItemForTag) Unknown Tag \"" + pTag + "\"");
        return TOY_ITEM.NONE;
    }

    private void _getButtonController(PritelixToy toy, string name)
    {
        // Both buttons share _handleDown and _handleUp, which route each press by the controller's
        // Alias compared against the sender id constants.
        _buttonControllers[name] = toy.GetButtonController(name);
        _buttonControllers[name].Down += _handleDown;
        _buttonControllers[name].Up += _handleUp;
    }

    private void _handleDown(object sender, EventArgs e)
    {
        IButtonController controller = (IButtonController)sender;
        Debug.Log("Button down: " + controller.Alias);
        // Down on the oven door reader is dispatched as the door closing and up as it opening. The
        // faucet is on while its switch is down.
        switch (controller.Alias)
        {
            case _SENDER_OVEN_DOOR_ID: _resolveHallDownOven(); break;
            case _SENDER_FAUCET_ID: _resolveSwitchDownFaucet(); break;
            default:
                break;
        }
    }

    private void _handleUp(object sender, EventArgs e)
    {
        IButtonController controller = (IButtonController)sender;
        Debug.Log("Button up: " + controller.Alias);
        switch (controller.Alias)
        {
            case _SENDER_OVEN_DOOR_ID: _resolveHallUpOven(); break;
            case _SENDER_FAUCET_ID: _resolveSwitchUpFaucet(); break;
            default:
                break;
        }
    }

    private void _getPiezoController(PritelixToy toy, string name)
    {
        _piezoControllers[name] = toy.GetPiezoController(name);
        _piezoControllers[name].PiezoUpdated += _handlePiezoUpdated;
    }

    private void _handlePiezoUpdated(object sender, PiezoEventArgs e)
    {
        IPiezoController controller = (IPiezoController)sender;
        // Only the stove switch piezo is handled; any other alias is ignored.
        switch (controller.Alias)
        {
            case _SENDER_STOVE_SWITCH_ID:
                _resolvePiezoUpdatedStove(e.Value);
                break;
        }

    }

    private void _getRawController(PritelixToy toy)
    {
        // The raw channel carries traffic both ways: incoming RFID frames and outgoing sound
        // command strings.
        _rawController = toy.GetRawIOController(_CONTROLLER_RAW);
        _rawController.RawIODataUpdated += _handleRawIODataUpdated;
    }

    /// <summary>
    /// Parses a frame laid out as [lenA, lenB, lenA cutting-board item bytes, lenB stove-top item
    /// bytes] and reconciles it with the tracked tags. Example: {1, 2, 7, 1, 2} passes the length
    /// check (2 + 1 + 2 = 5), giving the board {7} = TOMATO and the stove {1, 2} = POT and PAN. A
    /// frame shorter than 2 bytes, or whose length disagrees with its header, is logged and
    /// dropped.
    /// </summary>
    private void _handleRawIODataUpdated(object sender, RawIOUpdateEventArgs e)
    {
        _debugString = "\n-----------------------------\nRawIO updated.\n";
        byte lenA = 0;
        byte lenB = 0;
        if (e.Data.Length < 2)
        {
            Debug.LogError("[ToyManager](_handleRawIODataUpdated) Byte data misconstructed.");
            return;
        }

        lenA = e.Data[0];
        lenB = e.Data[1];
        if (e.Data.Length != 2 + lenA + lenB)
        {
            Debug.LogError("[ToyManager](_handleRawIODataUpdated) Byte data misconstructed.");
            return;
        }

        byte[] tagLineA = new byte[lenA];
        byte[] tagLineB = new byte[lenB];
        int n = 2;
        _debugString += "\nTagsA:\n";
        for (int i = 0; i < lenA; i++)
        {
            byte b = e.Data[n++];
            tagLineA[i] = b;
            _debugString += b.ToString() + "\n";
        }

        _debugString += "\nTagsB:\n";
        for (int i = 0; i < lenB; i++)
        {
            byte b = e.Data[n++];
            tagLineB[i] = b;
            _debugString += b.ToString() + "\n";
        }
        _debugString += "\n-----------------------------";
        Debug.Log(_debugString);
        _debugString = string.Empty;

        // Detaches run first: any tracked tag whose byte is missing from its sender's list is
        // removed. A pot moved from board to stove between frames is therefore detached from the
        // board before it is attached to the stove.
        for (int i = 0; i < _connectedRFIDTags.Length; i++)
        {
            if (_connectedRFIDTags[i] == null) { continue; }
            switch (_connectedRFIDTags[i].sender)
            {
                case TOY_SENDER.CUTTING_BOARD:
                    if (!_isByteContainedinByteArray(_convertToyItemToByte(_connectedRFIDTags[i].tag), tagLineA))
                    {
                        dispatchCuttingBoardItemEvent(_connectedRFIDTags[i].tag, false);
                    }
                    break;
                case TOY_SENDER.STOVE_TOP:
                    if (!_isByteContainedinByteArray(_convertToyItemToByte(_connectedRFIDTags[i].tag), tagLineB))
                    {
                        dispatchStoveTopItemEvent(_connectedRFIDTags[i].tag, false);
                    }
                    break;
            }
        }

        // Then each listed byte not yet tracked for that sender is attached, so items that were
        // already present raise no repeat event. A byte with no mapping becomes TOY_ITEM.NONE and
        // follows the same attach path.
        TOY_ITEM item;
        for (int i = 0; i < lenA; i++)
        {
            item = _convertByteToToyItem(tagLineA[i]);
            if (isTagConnected(item, TOY_SENDER.CUTTING_BOARD) == false)
            {
                dispatchCuttingBoardItemEvent(item, true);
            }
        }

        for (int i = 0; i < lenB; i++)
        {
            item = _convertByteToToyItem(tagLineB[i]);
            if (isTagConnected(item, TOY_SENDER.STOVE_TOP) == false)
            {
                dispatchStoveTopItemEvent(item, true);
            }
        }
    }

    private void _requestPlaySound(string soundName)
    {
        // Sends the sound name string as the command. Nothing is sent while disconnected, and a
        // socket failure marks the kitchen disconnected.
        if (_flagKitchenConnected){
            try
            {
                _rawController.SendCommand(soundName);
            }
            catch (System.Net.Sockets.SocketException exc)
            {
                Debug.Log("[ToyManager](requestPlaySound) - Lost connection to toy. " + exc.ToString());
                isKitchenConnected = false;
            }
        }
    }

    private void _requestSoundOff()
    {
        if (_flagKitchenConnected)
        {
            try
            {
                _rawController.SendCommand(ToyManager.SOUND_OFF);
            }
            catch (System.Net.Sockets.SocketException exc)
            {
                Debug.Log("[ToyManager](requestSoundOff) - Lost connection to toy. " + exc.ToString());
                isKitchenConnected = false;
            }
        }
    }

    /// <summary>
    /// Moves the id to the front of the loop stack, removing any earlier entry so it appears once,
    /// and tells the toy to play it. Example: FAUCET_ON then BOILING_LOW gives [BOILING_LOW,
    /// FAUCET_ON].
    /// </summary>
    private void _requestLoopSoundOn(string soundId)
    {
        Debug.Log("requestLoopSound: " + soundId);
        _loopedSounds.Remove(soundId); _loopedSounds.Insert(0, soundId);
        _requestPlaySound(soundId);
    }

    /// <summary>
    /// Removes the id if present. The toy gets a new command only when the id was at the front,
    /// meaning it was playing: the next loop in the stack, or SOUND_OFF once the stack is empty.
    /// Continuing the example, stopping BOILING_LOW resumes FAUCET_ON, while stopping FAUCET_ON
    /// under BOILING_LOW only drops it from the list.
    /// </summary>
    private void _requestLoopSoundOff(string soundId)
    {
        int i = _loopedSounds.IndexOf(soundId);
        if (i >= 0)
        {
            _loopedSounds.RemoveAt(i);
            if (i == 0)
            {
                if (_loopedSounds.Count > 0) { _requestPlaySound(_loopedSounds[0]); }
                else { _requestSoundOff(); }
            }
        }
    }

    /// <summary>
    /// Starts the loop matching the burner contents and the current heat band: boiling for the pot,
    /// frying for the pan, and the knob loop for nothing. No loop starts when the band is off or
    /// not yet set.
    /// </summary>
    private void _requestBurnerSound(TOY_ITEM toyItem)
    {
        Debug.Log("BURNER: " + toyItem);
        switch (toyItem)
        {
            case TOY_ITEM.NONE:
                switch(_currentStoveEvent)
                {
                    case TOY_EVENT.STOVE_HEAT_MED:
                    case TOY_EVENT.STOVE_HEAT_HIGH:
                        _requestLoopSoundOn(ToyManager.SOUND_TURN_STOVE_KNOB);
                        break;
                }
                break;
            case TOY_ITEM.POT:
                switch (_currentStoveEvent)
                {
                    case TOY_EVENT.STOVE_HEAT_MED:
                        _requestLoopSoundOn(ToyManager.SOUND_BOILING_LOW);
                        break;
                    case TOY_EVENT.STOVE_HEAT_HIGH:
                        _requestLoopSoundOn(ToyManager.SOUND_BOILING_HIGH);
                         break;
                }
                break;
            case TOY_ITEM.PAN:
                switch (_currentStoveEvent)
                {
                    case TOY_EVENT.STOVE_HEAT_MED:
                        _requestLoopSoundOn(ToyManager.SOUND_FRY_LOW);
                        break;
                    case TOY_EVENT.STOVE_HEAT_HIGH:
                        _requestLoopSoundOn(ToyManager.SOUND_FRY_HIGH);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Plays a slice sound only if the given food is still on the board: hard for apple, carrot,
    /// corn and broccoli, squishy for tomato, egg, cheese and burger. Pizza, pie and NONE play
    /// nothing.
    /// </summary>
    private void _requestCuttingSound(TOY_ITEM toyItem)
    {
        if(isTagConnected(toyItem, TOY_SENDER.CUTTING_BOARD))
        {
            switch (toyItem)
            {
                case TOY_ITEM.APPLE:
                case TOY_ITEM.CARROT:
                case TOY_ITEM.CORN:
                case TOY_ITEM.BROCCOLI:
                    _requestPlaySound(ToyManager.SOUND_HARD_SLICE);
                    break;
                case TOY_ITEM.TOMATO:
                case TOY_ITEM.EGG:
                case TOY_ITEM.CHEESE:
                case TOY_ITEM.BURGER:
                    _requestPlaySound(ToyManager.SOUND_SQUISHY_SLICE);
                    break;
            }
        }
    }

    private void _resolveSwitchDownFaucet()
    {
        dispatchFaucetEvent(true);
    }

    private void _resolveSwitchUpFaucet()
    {
        dispatchFaucetEvent(false);
    }

    private void _resolveHallDownOven()
    {
        dispatchOvenEvent(false);
    }

    private void _resolveHallUpOven()
    {
        dispatchOvenEvent(true);
    }

    private void _resolvePiezoUpdatedStove(float magnitude)
    {
        dispatchStoveHeatEvent(magnitude);
    }

    private void _setOvenLightState()
    {
        float lightValue = 1.0f;
        if (_flagOvenOpened)
            lightValue = 0.0f;
        commitLEDState(_LED_OVEN_ID, lightValue);
        pushLEDStates();
    }

    /// <summary>
    /// Stores the pair in the first free slot unless it is already present. The last-placed
    /// trackers update only when a slot is actually taken, so with all 40 slots full the tag is
    /// neither stored nor tracked.
    /// </summary>
    private void _addRFIDTag(TOY_ITEM tag, TOY_SENDER sender)
    {
        if (isTagConnected(tag, sender)) { return; }
        for (int i = 0; i < _connectedRFIDTags.Length; i++)
        {
            if (_connectedRFIDTags[i] == null)
            {
                _connectedRFIDTags[i] = new TagData(tag, sender);
                _updateLastConnected(tag, sender);
                return;
            }
        }
    }

    /// <summary>
    /// Frees the first slot matching the pair; a pair that is not tracked is ignored.
    /// </summary>
    private void _removeRFIDTag(TOY_ITEM tag, TOY_SENDER sender)
    {
        TagData tagData;
        for (int i = 0; i < _connectedRFIDTags.Length; i++)
        {
            tagData = _connectedRFIDTags[i];
            if (tagData == null) { continue; }
            if (tagData.isSimilarTo(tag, sender))
            {
                _connectedRFIDTags[i] = null;
                return;
            }
        }
    }

    /// <summary>
    /// Only food on the board and a pot or pan on the stove update the trackers. Other
    /// combinations, such as a knife on the board or food on the stove, leave them unchanged.
    /// </summary>
    private void _updateLastConnected(TOY_ITEM item, TOY_SENDER sender)
    {
        switch (sender)
        {
            case TOY_SENDER.CUTTING_BOARD:
                switch (item)
                {
                    case TOY_ITEM.TOMATO:
                    case TOY_ITEM.APPLE:
                    case TOY_ITEM.CARROT:
                    case TOY_ITEM.CORN:
                    case TOY_ITEM.BROCCOLI:
                    case TOY_ITEM.EGG:
                    case TOY_ITEM.CHEESE:
                    case TOY_ITEM.PIZZA:
                    case TOY_ITEM.BURGER:
                    case TOY_ITEM.PIE:
                        _lastFoodConnectedToCuttingBoard = item;
                        break;
                }
                break;
            case TOY_SENDER.STOVE_TOP:
                switch (item)
                {
                    case TOY_ITEM.POT:
                    case TOY_ITEM.PAN:
                        _lastCookwareConnectedToStove = item;
                        break;
                }
                break;
        }
    }

    private bool _checkLastCookwareConnectedToStove(TOY_ITEM item)
    {
        if (_lastCookwareConnectedToStove == item) { return true; }
        return false;
    }

    private bool _checkLastFoodConnectedToCuttingBoard(TOY_ITEM item)
    {
        if (_lastFoodConnectedToCuttingBoard == item) { return true; }
        return false;
    }

    /// <summary>
    /// Checks if a specific Tag is connected to a sender
    /// </summary>
    /// <returns><c>true</c>, if the tag is connected, <c>false</c> otherwise.</returns>
    /// <param name="tag">Tag.</param>
    /// <param name="sender">Sender.</param>
    public bool isTagConnected(TOY_ITEM tag, TOY_SENDER sender)
    {
        TagData tagData;
        // Linear scan over every slot, matching with TagData.isSimilarTo; returns false when
        // nothing is stored.
        for (int i = 0; i < _connectedRFIDTags.Length; i++)
        {
            tagData = _connectedRFIDTags[i];
            if (tagData == null) { continue; }
            if (tagData.isSimilarTo(tag, sender))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the food toy items.
    /// </summary>
    /// <returns>The food toy items.</returns>
    public List<TOY_ITEM> getFoodToyItems()
    {
        // Each of these getters builds a new list per call, so callers may modify the result
        // without affecting later calls.
        List<TOY_ITEM> items = new List<TOY_ITEM>();
        items.Add(TOY_ITEM.APPLE);
        items.Add(TOY_ITEM.BROCCOLI);
        items.Add(TOY_ITEM.BURGER);
        items.Add(TOY_ITEM.CARROT);
        items.Add(TOY_ITEM.CHEESE);
        items.Add(TOY_ITEM.CORN);
        items.Add(TOY_ITEM.EGG);
        items.Add(TOY_ITEM.PIE);
        items.Add(TOY_ITEM.PIZZA);
        items.Add(TOY_ITEM.TOMATO);

        return items;
    }

    /// <summary>
    /// Gets the plant food toy items.
    /// </summary>
    /// <returns>The plant food toy items.</returns>
    public List<TOY_ITEM> getPlantFoodToyItems()
    {
        // The five plant items, a subset of the food list.
        List<TOY_ITEM> items = new List<TOY_ITEM>();
        items.Add(TOY_ITEM.APPLE);
        items.Add(TOY_ITEM.BROCCOLI);
        items.Add(TOY_ITEM.CARROT);
        items.Add(TOY_ITEM.CORN);
        items.Add(TOY_ITEM.TOMATO);

        return items;
    }

    /// <summary>
    /// Gets the utensil toy items.
    /// </summary>
    /// <returns>The utensil toy items.</returns>
    public List<TOY_ITEM> getUtensilToyItems()
    {
        List<TOY_ITEM> items = new List<TOY_ITEM>();
        items.Add(TOY_ITEM.KNIFE);
        items.Add(TOY_ITEM.SPATULA);
        return items;
    }

    /// <summary>
    /// Gets the cookware toy items.
    /// </summary>
    /// <returns>The cookware toy items.</returns>
    public List<TOY_ITEM> getCookwareToyItems()
    {
        List<TOY_ITEM> items = new List<TOY_ITEM>();
        items.Add(TOY_ITEM.PAN);
        items.Add(TOY_ITEM.POT);
        return items;
    }

    #region Converters
    /// <summary>
    /// Returns 1 to 18 for the sound constants in declaration order, and 0 for SOUND_OFF or any
    /// other string.
    /// </summary>
    private int _getIndexFromSoundName(string soundName)
    {
        int retVal = 0;
        switch (soundName)
        {
            case ToyManager.SOUND_BOILING_HIGH: retVal = 1; break;
            case ToyManager.SOUND_BOILING_LOW: retVal = 2; break;
            case ToyManager.SOUND_FAUCET_OFF: retVal = 3; break;
            case ToyManager.SOUND_FAUCET_ON: retVal = 4; break;
            case ToyManager.SOUND_FRY_HIGH: retVal = 5; break;
            case ToyManager.SOUND_FRY_LOW: retVal = 6; break;
            case ToyManager.SOUND_HARD_SLICE: retVal = 7; break;
            case ToyManager.SOUND_INACTIVE: retVal = 8; break;
            case ToyManager.SOUND_LOW_BATTERY: retVal = 9; break;
            case ToyManager.SOUND_CLOSE_OVEN: retVal = 10; break;

            case ToyManager.SOUND_OPEN_OVEN: retVal = 11; break;
            case ToyManager.SOUND_POWER_DOWN: retVal = 12; break;
            case ToyManager.SOUND_POWER_UP: retVal = 13; break;
            case ToyManager.SOUND_SPLASH: retVal = 14; break;

            case ToyManager.SOUND_SQUISHY_SLICE: retVal = 15; break;
            case ToyManager.SOUND_STIRRING: retVal = 16; break;
            case ToyManager.SOUND_THUMP: retVal = 17; break;
            case ToyManager.SOUND_TURN_STOVE_KNOB: retVal = 18; break;

        }
        return retVal;
    }

    /// <summary>
    /// Returns the int's four bytes, most significant first, whatever the platform's byte order;
    /// for example, 18 gives {0, 0, 0, 18}.
    /// </summary>
    private byte[] _convertIntToByteArray(int intValue)
    {
        byte[] intBytes = BitConverter.GetBytes(intValue);

        if (BitConverter.IsLittleEndian)
            Array.Reverse(intBytes);

        return intBytes;
    }

    /// <summary>
    /// Maps an item to its tag byte in raw IO frames. _convertByteToToyItem must stay its exact
    /// inverse; items without a byte map to 0, which matches no item.
    /// </summary>
    private byte _convertToyItemToByte(TOY_ITEM toyItem)
    {
        switch (toyItem)
        {
            case TOY_ITEM.APPLE: return 8;
            case TOY_ITEM.BROCCOLI: return 5;
            case TOY_ITEM.BURGER: return 13;
            case TOY_ITEM.CARROT: return 4;
            case TOY_ITEM.CHEESE: return 11;
            case TOY_ITEM.CORN: return 9;
            case TOY_ITEM.EGG: return 10;
            case TOY_ITEM.KNIFE: return 6;
            case TOY_ITEM.PAN: return 2;
            case TOY_ITEM.PIE: return 14;
            case TOY_ITEM.PIZZA: return 12;
            case TOY_ITEM.POT: return 1;
            case TOY_ITEM.SPATULA: return 3;
            case TOY_ITEM.TOMATO: return 7;
            default: return 0;
        }
    }

    /// <summary>
    /// Inverse of _convertToyItemToByte; 0 and any unlisted byte give TOY_ITEM.NONE.
    /// </summary>
    private TOY_ITEM _convertByteToToyItem(byte byteId)
    {
        switch (byteId)
        {
            case 8: return TOY_ITEM.APPLE;
            case 5: return TOY_ITEM.BROCCOLI;
            case 13: return TOY_ITEM.BURGER;
            case 4: return TOY_ITEM.CARROT;
            case 11: return TOY_ITEM.CHEESE;
            case 9: return TOY_ITEM.CORN;
            case 10: return TOY_ITEM.EGG;
            case 6: return TOY_ITEM.KNIFE;
            case 2: return TOY_ITEM.PAN;
            case 14: return TOY_ITEM.PIE;
            case 12: return TOY_ITEM.PIZZA;
            case 1: return TOY_ITEM.POT;
            case 3: return TOY_ITEM.SPATULA;
            case 7: return TOY_ITEM.TOMATO;
            default: return TOY_ITEM.NONE;
        }
        
    }

    /// <summary>
    /// Linear membership test. An empty array yields false, so an empty list in a frame detaches
    /// every tracked tag of that sender.
    /// </summary>
    private bool _isByteContainedinByteArray(byte byteValue, byte[] byteArray)
    {
        for (int i = 0; i < byteArray.Length; i++)
        {
            if (byteValue == byteArray[i]) { return true; }
        }
        return false;
    }
    #endregion
}
