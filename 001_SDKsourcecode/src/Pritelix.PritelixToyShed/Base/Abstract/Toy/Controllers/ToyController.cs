/*
 * A plain base type for every toy controller that holds its alias and the toy it belongs to, plus
 * string constants naming each controller type. Subclasses pass both values up through the
 * constructor, and the class only reads them afterwards.
 */
namespace Pritelix.Platform.Toy
{
    /// <summary>
    /// A concrete class rather than abstract, so it can also be created directly for a controller
    /// that needs no events.
    /// </summary>
    class ToyController : IToyController
    {
        #region Constants
        // Toy Controller types
        public const string TYPE_BUTTON = "button";
        /// <summary>
        /// Each constant is a lowercase identifier, so any comparison against them is an exact,
        /// case-sensitive string match.
        /// </summary>
        public const string TYPE_ACCELEROMETER = "accelerometer";
        public const string TYPE_HOTSPOT = "hotspot";
        public const string TYPE_LED = "led";
        public const string TYPE_RFID = "rfid";
        public const string TYPE_PIEZO = "piezo";
        public const string TYPE_POTENTIOMER = "potentiometer";
        public const string TYPE_COLORSENSOR = "colorsensor";
        public const string TYPE_PRELOADED_SOUND = "preloadedsound";
        public const string TYPE_FILE = "file";
        public const string TYPE_MOTOR = "motor";
        public const string TYPE_DOT_MATRIX = "dotmatrix";
        public const string TYPE_LCD_SCREEN = "lcdscreen";
        public const string TYPE_RAW_INPUT = "rawinput";
        public const string TYPE_RAW_OUTPUT = "rawoutput";
        public const string TYPE_RAW_IO = "rawio";
        #endregion

        #region Members
        /// <summary>
        /// Assigned only in the constructor, and nothing in this class changes it later.
        /// </summary>
        private string _alias;
        private PritelixToy _toy;
        #endregion

        #region Properties
        public string Alias
        {
            get { return _alias; }
        }

        public PritelixToy Toy
        {
            get { return _toy; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores both values without checking them, so a null alias or toy is kept as given.
        /// </summary>
        public ToyController(string alias, PritelixToy toy)
        {
            _alias = alias;
            _toy = toy;
        }
        #endregion
    }
}
