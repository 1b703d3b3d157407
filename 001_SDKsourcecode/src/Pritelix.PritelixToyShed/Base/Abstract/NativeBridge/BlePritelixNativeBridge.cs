/*
 * An abstract Unity component that declares the calls a platform-specific bridge must supply to
 * drive one connected BLE toy: disconnecting it, setting LEDs, playing stored sounds, sending
 * files, formatting drives, querying controllers, hotspots, serial number and firmware, and
 * feeding raw output and raw IO controllers. Native callbacks arrive as strings and are forwarded
 * to the toy object held in BleToy. BleToy has to be assigned before any callback arrives, because
 * both handlers call straight into it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pritelix.Platform.Toy
{
	public abstract class BlePritelixNativeBridge: MonoBehaviour
	{
        #region Members
        private PritelixBLEToy _bleToy;
        #endregion

        #region Properties
        /// <summary>
        /// The toy that receives this bridge's native callbacks; it is set from outside the class.
        /// </summary>
        internal PritelixBLEToy BleToy
        {
            get { return _bleToy; }
            set { _bleToy = value; }
        }
        #endregion

        #region Abstract Methods
        public abstract int PritelixBLEToyDisconnect(string alias);

        public abstract int PritelixBLEToyUpdateLEDs(string toyAlias, string controllerAlias, Dictionary<string, double> newLEDStates);

        public abstract int PritelixBLEToyPlayPreloadedSound(string toyAlias, string controllerAlias, string songName);

        public abstract int PritelixBLEToySendFile(string toyAlias, string fileControllerAlias, string fileName, int drive, byte[] file);

        public abstract int PritelixBLEToyFormatDrive(string toyAlias, string fileControllerAlias, int drive);

        public abstract string PritelixBLEToyGetControllers(string alias);

        public abstract string PritelixBLEToyGetElementOnHotspot(string toyAlias, string hotspotControllerAlias, string hotspot);

        public abstract string PritelixBLEToyGetSecureSerialNumber(string toyAlias);

        public abstract string PritelixBLEToyGetFirmwareVersion(string toyAlias);

        public abstract int PritelixBLEToyUpdateRawOutputControllerWithData(string toyAlias, string controllerAlias, byte[] rawData);

        public abstract int PritelixBLEToySendCommandToRawOutputController(string toyAlias, string controllerAlias, string command);    

        public abstract int PritelixBLEToyUpdateRawIOControllerWithData(string toyAlias, string controllerAlias, byte[] rawData);

        public abstract int PritelixBLEToySendCommandToRawIOController(string toyAlias, string controllerAlias, string command);
        #endregion

        #region Events Methods
        /// <summary>
        /// The message text is ignored; any disconnect callback simply tells the toy that the
        /// native side has disconnected.
        /// </summary>
        internal virtual void _PritelixBLEToyOnNativeDisconnected(string message)
        {
            BleToy.OnNativeToyDisconnected();
        }

        /// <summary>
        /// The message is comma-separated with the controller alias first, and the whole array,
        /// alias included, goes to the toy. For example, "btn1,1" gives alias "btn1" and values
        /// ["btn1","1"]. An empty message still gives one empty field, so the alias is "".
        /// </summary>
        internal virtual void _PritelixBLEToyOnNativeControllerUpdated(string message)
        {
            string[] values = message.Split(',');
            string alias = values[0];
            BleToy.ControllerDataUpdated(alias, values);
        }
        #endregion
    }
}
