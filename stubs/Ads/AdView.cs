// Stand-in for the ad service's ad views: the top and bottom ad views and the icon web view that
// BarManager places and tells to start, show and hide, and the tool area it tells the banner's
// height (native views that the ad kit draws over the game). It records each message it is told,
// in order, and prints it; the ads are the device's.
using System.Collections.Generic;
using UnityEngine;

public class AdView : MonoBehaviour {
	public readonly List<string> Told = new List<string>();

	/// <summary>The view starts showing its ad where it stands.</summary>
	public void DispStart() {
		Tell("DispStart at " + transform.position);
	}

	/// <summary>The icon view starts showing its icon ads.</summary>
	public void AdcpcDisp() {
		Tell("AdcpcDisp");
	}

	/// <summary>The tool area keeps clear of the banner, this high.</summary>
	public void AdAreaGet(float height) {
		Tell("AdAreaGet " + height);
	}

	public void VisibilityOn() {
		Tell("VisibilityOn");
	}

	public void VisibilityOff() {
		Tell("VisibilityOff");
	}

	private void Tell(string message) {
		Told.Add(message);
		Engine.Print("ad: " + name + " " + message);
	}
}
