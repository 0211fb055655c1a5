// Stand-in for the ad service's AdManager: it records which banner, icon, rectangle and
// interstitial is showing (the ad views are the device's) and prints each change. The free game
// shows ads, so IsAd is true.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour {
	public static bool IsAd { get; set; } = true;
	public readonly SortedSet<string> Banners = new SortedSet<string>();
	public bool Rectangle { get; private set; }
	public bool Icon { get; private set; } = true;
	public bool NendBanner { get; private set; } = true;
	public int Interstitials { get; private set; }

	public void BannerShow(string name) {
		if (Banners.Add(name)) {
			Engine.Print("ad: banner " + name + " shown");
		}
	}

	/// <summary>With no name every banner is hidden.</summary>
	public void BannerHide(string name = "") {
		if (name == string.Empty) {
			if (Banners.Count > 0) {
				Banners.Clear();
				Engine.Print("ad: banners hidden");
			}
		} else if (Banners.Remove(name)) {
			Engine.Print("ad: banner " + name + " hidden");
		}
	}

	public void RectangleShow(string name = "") {
		if (!Rectangle) {
			Rectangle = true;
			Engine.Print("ad: rectangle shown");
		}
	}

	public void RectangleHide(string name = "") {
		if (Rectangle) {
			Rectangle = false;
			Engine.Print("ad: rectangle hidden");
		}
	}

	public void IconHide() {
		if (Icon) {
			Icon = false;
			Engine.Print("ad: icon hidden");
		}
	}

	public void NendBannerHide(string name = "") {
		if (NendBanner) {
			NendBanner = false;
			Engine.Print("ad: nend banner hidden");
		}
	}

	public void InterstitialShow() {
		Interstitials++;
		Engine.Print("ad: interstitial shown");
	}
}
