/*
 * Adds typed shortcuts on PritelixToy that look up a controller by alias and return it as the
 * matching controller interface, one method per controller kind. Each method forwards to
 * GetControllerByAlias with the interface as its type argument, so callers avoid naming the
 * generic type. What happens for an unknown alias, or for a controller of another kind, is decided
 * there.
 */
using Pritelix.Platform.Toy;

namespace Pritelix.Platform.Toy
{
    public static class PritelixToyExtensions
    {
		public static IButtonController GetButtonController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IButtonController>(alias);
		}

		/// <summary>
		/// The parameterless overload assumes the accelerometer is registered under the fixed alias
		/// "Acc"; a toy that names it differently needs the overload that takes an alias.
		/// </summary>
		public static IAccelerometerController GetAccelerometerController(this PritelixToy toy)
		{
			return toy.GetControllerByAlias<IAccelerometerController>("Acc");
		}

		public static IAccelerometerController GetAccelerometerController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IAccelerometerController>(alias);
		}

		public static ILEDController GetLEDController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<ILEDController>(alias);
		}

		public static IPiezoController GetPiezoController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IPiezoController>(alias);
		}

		public static IHotspotController GetHotspotController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IHotspotController>(alias);
		}

		public static IRFIDController GetRFIDController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IRFIDController>(alias);
		}

		public static IPotentiometerController GetPotentiometerController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IPotentiometerController>(alias);
		}

		public static IColorSensorController GetColorSensorController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IColorSensorController>(alias);
		}

		public static IPreloadedSoundController GetPreloadedSoundController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IPreloadedSoundController>(alias);
		}

		public static IFileController GetFileController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IFileController>(alias);
		}

		public static IDotMatrixController GetDotMatrixController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IDotMatrixController>(alias);
		}

		public static IMotorController GetMotorController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IMotorController>(alias);
		}

		public static ILCDScreenController GetLCDScreenController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<ILCDScreenController>(alias);
		}

        public static IRawInputController GetRawInputController(this PritelixToy toy, string alias)
        {
            return toy.GetControllerByAlias<IRawInputController>(alias);
        }

        public static IRawOutputController GetRawOutputController(this PritelixToy toy, string alias)
        {
            return toy.GetControllerByAlias<IRawOutputController>(alias);
        }

        public static IRawIOController GetRawIOController(this PritelixToy toy, string alias)
		{
			return toy.GetControllerByAlias<IRawIOController>(alias);
		}
	}
}
