using System;
using UnityEngine;

namespace Pritelix.Platform.Toy {

	public delegate void ConnectEventHandler (object sender, ConnectEventArgs e);
	public delegate void DisconnectEventHandler (object sender, EventArgs e);
	public delegate void ButtonDelegate (object sender, EventArgs e);
	public delegate void AccelerometerDelegate (object sender, AccelerometerEventArgs e);
	public delegate void DiscreteTiltDelegate (object sender, DiscreteTiltEventArgs e);
	public delegate void ContinousTiltDelegate (object sender, ContinousTiltEventArgs e);
	public delegate void PiezoDelegate (object sender, PiezoEventArgs e);
	public delegate void ShakeDelegate (object sender, EventArgs e);
	public delegate void FileTransferProgressDelegate (object sender, FileTranferProgressEventArgs e);
	public delegate void FileTransferDelegate (object sender, EventArgs e);
	public delegate void DriveFormatDelegate (object sender, EventArgs e);
	public delegate void HotspotDelegate (object sender, HotspotUpdateEventArgs e);
	public delegate void RFIDDelegate (object sender, RFIDUpdateEventArgs e);
	public delegate void PotentiometerDelegate (object sender, PotentiometerEventArgs e);
	public delegate void ColorRecognitionDelegate (object sender, ColorRecognitionEventArgs e);
	public delegate void ColorDelegate (object sender, ColorUpdateEventArgs e);
	public delegate void RawInputDelegate (object sender, RawInputEventArgs e);
	public delegate void RawIOUpdateDelegate (object sender, RawIOUpdateEventArgs e);

	/// <summary>
	/// Light emitting diode (LED) controller interface. It allows to set the intesity of each LED.
	/// </summary>
	/// <remarks>
	/// Beware that it might not change the intesity of all LEDs at the same time. 
	/// Since LEDs are connected throughout a packet of integers, all integers will be updated at the same time. 
	/// If you have more than one LED Controller and want to change all of them at the same time, use toy.SetLEDsState instead.
	/// </remarks>
	public interface ILEDController : IToyController {

		/// <summary>
		/// This call replaces all previously existing LED states.
		/// LEDs that were not assigned here, will be forced to state 0 (off).
		/// </summary>
		/// <param name="newLEDStates">States of the LEDs to replace.</param>
		void SetLEDsState(System.Collections.Generic.Dictionary<string, double> newLEDStates);
	}

	/// <summary>
	/// Motor controller interface.
	/// </summary>
	public interface IMotorController : IToyController {
		
		/// <summary>
		/// Used to control the state of an on/off motor
		/// </summary>
		/// <param name="state">motor state.</param>
		void setState (State state);
	}

	/// <summary>
	/// LCD screen controller interface.
	/// </summary>
	public interface ILCDScreenController : IToyController {
		/// <summary>
		/// sets current image on the screen by a proper image name string
		/// </summary>
		/// <param name="state">ID.</param>
		void setImage (string imageName);
	}
	
	/// <summary>
	/// Piezo controller interface. Retrieves sound events.
	/// </summary>
	public interface IPiezoController : IToyController {
		/// <summary>
		/// Occurs when sound has been detected.
		/// </summary>
		event PiezoDelegate PiezoUpdated;
	}

	/// <summary>
	/// Potentiometer controller interface. Retrieves potentiometer value.
	/// </summary>
	public interface IPotentiometerController : IToyController {
		event PotentiometerDelegate PotentiometerUpdated;
	}

	/// <summary>
	/// Preloaded sound controller interface.
	/// It plays a preloaded sound on the toy.
	/// </summary>
	public interface IPreloadedSoundController : IToyController {

		/// <summary>
		/// Plays a preloaded sound on the toy.
		/// </summary>
		/// <param name="songName">Song name.</param>
		void PlaySound (string songName);
	}

	/// <summary>
	/// RFID controller interface. Sends events regarding RFID tag attachment/detachment
	/// </summary>
	public interface IRFIDController : IToyController{
		/// <summary>
		/// Occurs when a tag has been attached.
		/// </summary>
		event RFIDDelegate TagAttached;

		/// <summary>
		/// Occurs when a tag has been detached.
		/// </summary>
		event RFIDDelegate TagDetached;
	}

	/// <summary>
	/// Dot matrix controller interface.
	/// </summary>
	public interface IDotMatrixController : IToyController {
		/// <summary>
		/// Sets the dot matrix to the specified two dimentional pattern.
		/// </summary>
		/// <param name="matrix">Matrix.</param>
		void setMatrix (int[][] LEDsMatrix);
	}

    /// <summary>
    /// Color sensor controller interface. Sends events regarding the color status of the sensor
    /// </summary>
    public interface IColorSensorController : IToyController
    {
        event ColorDelegate ColorUpdated;
        event ColorRecognitionDelegate ColorRecognized;
    }

	/// <summary>
	/// Raw output controller interface.
	/// </summary>
	public interface IRawOutputController {
		/// <summary>
		/// Update a raw output service with data in a form of bytes. 
		/// How to send data to the device can be found under the raw output serivce instructions in the Studio.
		/// The APP is in charge of the semantics and logic of the data.
		/// </summary>
		/// <param name="rawData">Raw data to send to the service.</param>
		void UpdateData (byte[] rawData);

		/// <summary>
		/// Send a commnad from a specific command service, to the raw service.
		/// How to send a command to the device can be found under the raw output command serivce instructions in the Studio.
		/// The command is not parsed by the raw output service: it is sent as is, and the APP handles its semantics.
		/// </summary>
		/// <param name="commandName">Command name.</param>
		void SendCommand (string commandName);
	}

	/// <summary>
	/// Raw input controller interface.
	/// </summary>
	public interface IRawInputController {
		/// <summary>
		/// Retrieves notifications about data that was sent from the device into the raw service.
		/// You can find details about the device message in raw input serivce instructions in the Studio.
		/// The event will notify the APP about data that came into the service.
		/// The APP handles the semantics of the data.
		/// </summary>
		/// <param name="rawData">Raw data sent from the device.</param>
		event RawInputDelegate RawDataUpdated;
	}

	/// <summary>
	/// Raw IO controller interface.
	/// </summary>
	public interface IRawIOController {
		/// <summary>
		/// Retrieves notifications about data that was sent from the device from the raw IO serivce.
		/// You can find details about the device message in raw IO serivce instructions in the Studio.
		/// The event will notify the APP about data that came into the service.
		/// The APP handles the semantics of the data.
		/// </summary>
		/// <param name="rawData">Raw data sent from the device.</param>
		event RawIOUpdateDelegate RawIODataUpdated;

		/// <summary>
		/// Update a raw IO service with data in a form of bytes. 
		/// How to send data to the device can be found under the raw IO service instructions in the Studio.
		/// The APP is in charge of the semantics and logic of the data.
		/// </summary>
		/// <param name="rawData">Raw data to send to the service.</param>
		void UpdateData (byte[] rawData);

		/// <summary>
		/// Send a commnad from a specific IO command service, to the raw IO service.
		/// How to send a command to the device can be found under the IO command serivce instructions in the Studio.
		/// The command is not parsed by the raw IO service: it is sent as is, and the APP handles its semantics.
		/// </summary>
		/// <param name="commandName">Command name.</param>
		void SendCommand (string commandName);
	}


	/// <summary>
	/// The basic interface of a controller (potentiometer, accelerometer etc.)
	/// </summary>
	internal interface IBleToyControllerDataReceiver : IToyController {
		/// <summary>
		/// When data is received, it needs to be held somewhere
		/// This method holds this functionality.
		/// </summary>
		/// <param name="values">Values received.</param>
		void DataUpdated(string[] values);
	}
}
