// Stand-in for the native web view plug-in: it keeps its URL, margins and visibility and fetches
// the page over HTTP (following http_proxy), as the device's browser would.
using System;
using System.Net.Http;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	private static readonly HttpClient client = new HttpClient();
	private Action<string> callback;
	public string url;
	public string page;
	public int[] margins = new int[4];
	public bool visible;

	public void Init(Action<string> cb) {
		callback = cb;
	}

	public void LoadURLWithData(string url) {
		this.url = url;
		try {
			page = client.GetStringAsync(url).Result;
			Engine.Print("web view: loaded " + url);
		} catch (Exception e) {
			page = null;
			Engine.Print("web view: failed to load " + url + " (" + e.GetBaseException().Message + ")");
		}
	}

	public void SetMargins(int left, int top, int right, int bottom) {
		margins = new int[] { left, top, right, bottom };
	}

	public void SetVisibility(bool v) {
		visible = v;
		Engine.Print("web view: " + (v ? "shown" : "hidden"));
	}
}
