/*
 * Holds one localized text entry and its display settings: the font, scale and x/y offsets. All
 * are set once in the constructor and are read-only afterwards.
 */
using System;

public class WMLocalizationData
{
	private string _id;
	private string _string;
	private FONT _font;
	private float _scale;
	private float _offsetX;
	private float _offsetY;

	public WMLocalizationData(string pId, string pString, string pFont, float pScale, float pOffsetX, float pOffsetY)
	{
		_id = pId;
		// Both a literal backslash-n sequence and a <br> tag become real newlines, so source text
		// can mark line breaks either way.
		_string = pString.Replace("\\n", "\n").Replace("<br>", "\n");
		// The font name string is parsed into the FONT enum.
		_font = WMUtils.stringToEnum<FONT>(pFont, true);
		_scale = pScale;
		_offsetX = pOffsetX;
		_offsetY = pOffsetY;
	}

	public string id
	{ 
		get { return _id; }
	}	

	public string data
	{ 
		get { return _string; }
	}

	public FONT font
	{
		get { return _font; }
	}

	public float scale
	{ 
		get { return _scale; }
	}

	public float offsetX
	{ 
		get { return _offsetX; }
	}
	
	public float offsetY
	{ 
		get { return _offsetY; }
	}

	public override string ToString()
	{
		return string.Format("[WMLocalizationData] id:{0} data:{1} font:{2} scale:{3} offsetX:{4} offsetY:{5}"
		                     , _id, _string, _font.ToString(), _scale, _offsetX, _offsetY);
	}
}
