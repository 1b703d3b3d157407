using System;

namespace Pritelix.Platform.Toy
{
	/// <summary>
	/// EventArgs class for event indicating that a color was recognized
	/// </summary>
	public class ColorRecognitionEventArgs: EventArgs
	{

		readonly string _colorSensor;
		readonly String _colorName;
	    public ColorRecognitionEventArgs(String colorSensor, String colorName)
        {
            _colorSensor = colorSensor;
			_colorName = colorName;
        }
		
		/// <summary>
		/// The color name that was recognized.
		/// </summary>
		/// <value>Color name.</value>
		public string ColorName
		{
            get { return _colorName; }
        }
		
		/// <summary>
		/// The color sensor that sent the event.
		/// </summary>
		/// <value>Color sensor.</value>
        public String ColorSensor
        {
            get { return _colorSensor; }
        }
    }
}
