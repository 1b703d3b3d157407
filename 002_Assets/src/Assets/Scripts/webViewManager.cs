/*
 * Shows a web view of the static url: Start replaces any earlier view and loads the page,
 * setVisibility toggles it, and dispose destroys it. Non-http urls are copied from streaming
 * assets to persistent data and loaded as files.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class WebViewManager : MonoBehaviour {

	/// <summary>
	/// Start calls StartsWith on it, so it must be set before Start runs on the listed platforms.
	/// </summary>
	public static string url;

	private WebViewObject _webViewObject;

	public void setVisibility(bool v)
	{
		if(_webViewObject != null)
		{
			_webViewObject.SetVisibility(v);
		}
	}

	public IEnumerator Start()
	{
		_destroyWebViewObject();
		_webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		_webViewObject.Init(
			(msg) => { Debug.Log(string.Format("CallFromJS[{0}]", msg)); },
			err: (msg) =>
			{
				Debug.Log(string.Format("CallOnError[{0}]", msg));
				ConstantsEvent.privacyPolicyFailed();
			});
		// The bottom margin is a quarter of the screen height, e.g. 480 on a 1920-pixel-high
		// screen.
		_webViewObject.SetMargins(5, 5, 5, Screen.height / 4);
		_webViewObject.SetVisibility(true);
		switch(Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			//--------------------------------------------------------------//
			if (url.StartsWith("http"))
			{
				_webViewObject.LoadURL(url.Replace(" ", "%20"));
			}
			else
			{
				string src = System.IO.Path.Combine(Application.streamingAssetsPath, url);
				string dst = System.IO.Path.Combine(Application.persistentDataPath, url);
				string result = string.Empty;
				if (src.Contains("://"))
				{
					WWW www = new WWW(src);
					yield return www;
					result = www.text;
				}
				else
				{
					result = System.IO.File.ReadAllText(src);
				}
				File.WriteAllText(dst, result);
				_webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
			}
			//--------------------------------------------------------------//
			if (Application.platform != RuntimePlatform.Android)
			{
					// Adds window.Unity.call on page load, which sends each message as the source
					// of a unity: iframe.
					_webViewObject.EvaluateJS(
						  "window.addEventListener('load', function() {"
							+ "	window.Unity = {"
							+ "		call:function(msg) {"
							+ "			var iframe = document.createElement('IFRAME');"
							+ "			iframe.setAttribute('src', 'unity:' + msg);"
							+ "			document.documentElement.appendChild(iframe);"
							+ "			iframe.parentNode.removeChild(iframe);"
							+ "			iframe = null;"
							+ "		}"
							+ "	}}, false);"
						);
				}
			break;
		}
		yield break;
	}

	public void dispose()
	{
		_destroyWebViewObject();
	}

	private void _destroyWebViewObject()
	{
		if(_webViewObject != null)
		{
			// Destroy takes effect at frame end, so the rename sets the old object apart from the
			// new one that Start creates.
			_webViewObject.name = "WebViewObject_Dead";
			Destroy(_webViewObject.gameObject);
		}
		_webViewObject = null;
	}
}
