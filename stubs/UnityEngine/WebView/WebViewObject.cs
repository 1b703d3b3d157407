// Stand-in for unity-webview's WebViewObject: it prints what it is asked to show and renders nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> _callback;
	private Action<string> _error;

	public string url { get; private set; }
	public bool visible { get; private set; }

	public void Init(Action<string> cb = null, Action<string> err = null)
	{
		_callback = cb;
		_error = err;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		Debug.Log("[webview] load " + url);
	}

	public void EvaluateJS(string js)
	{
		Debug.Log("[webview] evaluate " + js);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		visible = v;
		Debug.Log("[webview] " + (v ? "shown" : "hidden"));
	}
}
