/*
 * Numeric codes for talking to a simulated toy: message types from app to simulator and back, plus
 * drive numbers, tilt directions and tag events. Every value is set explicitly, so reordering
 * members doesn't change the numbers.
 */
using UnityEngine;
using Pritelix.Platform.Toy.Simulated;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// No member has value 0, so default(Drives) matches no named drive.
	/// </summary>
	public enum Drives
	{
		Storage = 3,
		Apps = 4,
		SUOTA = 5
	}
}

namespace Com.Pritelix.Platform.Creator.Protocol
{
	//AppToSim messages
	public enum AppToSimMessageType
	{
		SET_LEDS_STATE = 1,
		PLAY_PRELOADED_SOUND = 2,
		UPDATE_DATA = 3,
		RAW_OUTPUT = 4,
		RAW_IO = 5
	}

	//SimToApp messages
	public enum SimToAppMessageType
	{
		UPDATE_BUTTON_STATE = 1,
		UPDATE_ACCELEROMETER = 2,
		UPDATE_PIEZO = 3,
		CHANGE_DISCRETE_TILT = 4,
		UPDATE_CONTINUOUS_TILT = 5,
		SHAKE = 6,
		UPDATE_HOTSPOT = 7,
		UPDATE_RFID = 8,
		UPDATE_POTENTIOMETER = 9,
		COLOR_RECOGNIZED = 10,
		UPDATE_RAW_INPUT = 11,
		UPDATE_RAW_IO = 12
	}

	/// <summary>
	/// Values 1 to 5 match DiscreteTilt, RIGHT through CENTER, in the same order.
	/// </summary>
	public enum DiscreteTiltType
	{
		TILT_RIGHT = 1,
		TILT_LEFT = 2,
		TILT_UP = 3,
		TILT_DOWN = 4,
		TILT_CENTER = 5
	}

	public enum UpdateHotspotType
	{
		TAG_UPDATE_ATTACH = 1,
		TAG_UPDATE_DETACH = 2
	}

	public enum UpdateRFIDType
	{
		TAG_UPDATE_READ = 1,
		TAG_UPDATE_REMOVE = 2
	}
}
