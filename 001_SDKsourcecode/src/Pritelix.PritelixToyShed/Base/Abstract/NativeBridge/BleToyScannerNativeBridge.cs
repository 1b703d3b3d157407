/*
 * An abstract Unity component that declares how a platform-specific scanner starts connecting one
 * or several toys and stops scanning. It turns native connection callbacks into calls on the
 * scanner held in ToyScanner, which must be set beforehand.
 */
using UnityEngine;

namespace Pritelix.Platform.ToyScanner
{
    public abstract class BleToyScannerNativeBridge : MonoBehaviour
    {
        #region Members
        private PritelixBleToyScanner _toyScanner;
        #endregion

        #region Properties
        internal PritelixBleToyScanner ToyScanner
        {
            get { return _toyScanner; }
            set { _toyScanner = value; }
        }
        #endregion

        #region Abstract Methods
        public abstract int PritelixBLEToyScannerConnectToys(string config, uint maxToys);
        public abstract int PritelixBLEToyScannerConnectToy(string config);
        public abstract int PritelixBLEToyScannerStop();
        #endregion

        #region Event Methods
        /// <summary>
        /// Only the first comma-separated field, the toy alias, is used; any further fields are
        /// dropped.
        /// </summary>
        internal virtual void _PritelixBLEToyScannerToyConnected(string message)
        {
            string[] fields = message.Split(',');
            string alias = fields[0];
            this.ToyScanner.OnNativeToyConnected(alias);
        }
        #endregion
    }
}
