/*
 * Tests of where the game places its bars and ad views, and of when it reveals the door, the clear
 * object, the scene request, the screenshot and a self-removing component. Get finds an object by
 * name or path, inactive ones too. Told joins the messages an AdView received. Field reaches
 * ClearObj's private instance fields by reflection, so a test can read the roll the code made and
 * overwrite it before acting.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LayoutTests {
	/// <summary>An object of the scene by name or path, active or not.</summary>
	private static GameObject Get(Play p, string name) {
		return p.Session.Scene.Get(name, false);
	}

	private static string Told(Play p, string view) {
		// An AdView that was told nothing gives an empty string, which the assertions below expect
		// for views that stay off.
		return string.Join(",", Get(p, view).GetComponent<AdView>().Told);
	}

	private static FieldInfo Field(string name) {
		// GetField gives null for a name ClearObj lacks, so the caller then fails on a null
		// reference rather than on an assertion.
		return typeof(ClearObj).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	[Theory]
	[InlineData("st00", 0)]
	[InlineData("st00", 1)]
	[InlineData("st00", 2)]
	[InlineData("st00", 3)]
	[InlineData("StageSelect", 2)]
	public void BarManagerPlacesTheBarAndTheAdViewsAndPassesItsOnAndOffMessages(string scene, int adEnable) {
		// adEnable picks the banners: 1 the top, 2 the bottom, 3 both, 0 none. toolPos is saved as
		// the float 12.5.
		using (Play p = new Play(scene, "adEnable=" + adEnable, "toolPos=12.5")) {
			p.Do("wait 0.1");
			string top = adEnable == 1 || adEnable == 3 ? "DispStart at (0.0, 568.0, 0.0)" : null;
			string bottom = adEnable >= 2 ? "DispStart at (0.0, -568.0, 0.0)" : null;
			// With a bottom banner the bar rises by 100 plus toolPos: for adEnable 2 that gives
			// -468 + 12.5 = -455.5. Without a bottom banner the bar sits at -568.
			Assert.Equal(adEnable >= 2 ? -468 + 12.5f : -568, Get(p, scene == "st00" ? "BottomToolbar" : "BottomBar").transform.position.y);
			// An ad view that is not shown stays at 0.
			Assert.Equal(top == null ? 0 : 568, Get(p, "AdViewTop").transform.position.y);
			Assert.Equal(bottom == null ? 0 : -568, Get(p, "AdViewBottom").transform.position.y);
			// Only st00 prints the tool-area size request.
			Assert.Equal(scene == "st00", p.Printed("ad: Toolarea AdAreaGet 100"));
			Get(p, "BarManager").SendMessage("AdOn");
			Get(p, "BarManager").SendMessage("AdOff");
			Assert.Equal(top == null ? "" : top + ",VisibilityOn,VisibilityOff", Told(p, "AdViewTop"));
			Assert.Equal(bottom == null ? "" : bottom + ",VisibilityOn,VisibilityOff", Told(p, "AdViewBottom"));
			// The icon view gets only its display and visibility-on messages, and only when some
			// banner is on; AdOff tells it nothing.
			Assert.Equal(adEnable == 0 ? "" : "AdcpcDisp,VisibilityOn", Told(p, "AdWebViewIcon"));
		}
	}

	[Fact]
	public void ToolBarsSitOnTheScreenEdgesAndTheBottomAnchorsRiseByTheBannerAndTheSavedOffsets() {
		// The keys here are lower-case toolpos and cursorpos, saved as the ints 7 and 3.
		using (Play p = new Play("st00", "toolpos=7", "cursorpos=3")) {
			Assert.Equal(new Vector3(0, -568, 0), Get(p, "FooterBannerBase").transform.position);
			Assert.Equal(new Vector3(0, 568, 0), Get(p, "HeaderBannerBase").transform.position);
			Assert.Equal(new Vector3(0, 568, 0), Get(p, "TopToolbar").transform.position);
			// 107 is the banner's 100 plus toolpos 7; 103 is 100 plus cursorpos 3.
			Assert.Equal(107, Get(p, "BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
			Assert.Equal(103, Get(p, "BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheDoorOpensOntoTheClearObjectOnlyWithItsClearFlag(bool flag) {
		using (Play p = new Play("st00")) {
			// The 4 s wait gets past the intro before the door is tapped, as in the St00 tests.
			p.Do("wait 4");
			Get(p, "Door").SendMessage("Flg", flag);
			p.Do("tap Door", "wait 0.3");
			Assert.Equal(flag, p.Printed("sound: ドアが開く音"));
			Assert.Equal(flag ? "2_door_open" : "Door", Get(p, "Door").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			Assert.Equal(!flag, Get(p, "Door").collider.enabled);
			// Without the flag, the test expects Kii's despair face together with the printed
			// error that no object received UpScreen.
			Assert.Equal(!flag, Get(p, "Kii").GetComponent<UISprite>().spriteName == "kii_despair" && p.Printed("error: SendMessage UpScreen has no receiver!"));
			// The clear object is still off 0.3 s after the tap and is on by 0.5 s, but only when
			// the door opened.
			Assert.False(Get(p, "ClearObj").collider.enabled);
			p.Do("wait 0.2");
			Assert.Equal(flag, Get(p, "ClearObj").collider.enabled);
		}
	}

	/// <summary>The roll is the code's own, checked against its level's range, then set to the case's value.</summary>
	[Theory]
	[InlineData("st04", "StageClear", "Normal", 4, 0, false)]
	[InlineData("st00", "tap", "Yuru", 4, 0, true)]
	[InlineData("st00", "tap", "Yuru", 3, 11, false)]
	[InlineData("st00", "tap", "Yuru", 2, 100, true)]
	public void ClearObjectShowsTheJointAndTheRectangleAtOnceOrOnTheLowRollASecondLater(string scene, string how, string mode, int revel, int roll, bool later) {
		using (Play p = new Play(scene, "admode=" + mode, "revel=" + revel)) {
			ClearObj clear = Get(p, "ClearObj").GetComponent<ClearObj>();
			// Each level rolls in its own inclusive range: revel 4 gives 0 to 3, revel 3 gives 10
			// to 12, revel 2 gives 100 to 101.
			int low = revel == 4 ? 0 : revel == 3 ? 10 : 100;
			int rolled = (int)Field("random").GetValue(clear);
			Assert.InRange(rolled, low, low + (revel == 4 ? 3 : revel == 3 ? 2 : 1));
			// The stage number is the scene name after "st": 4 for st04, 0 for st00.
			Assert.Equal(int.Parse(scene.Substring(2)), Field("StageNum").GetValue(clear));
			// The cases then force the roll. In Yuru mode, 0 and 100 (the low ends of their
			// ranges) delay the rectangle by a second, while 11 does not. The Normal stage clear
			// with 0 shows the rectangle at once.
			Field("random").SetValue(clear, roll);
			// The collider is switched on by hand so the tap reaches the object without the door
			// being opened first.
			Get(p, "ClearObj").collider.enabled = true;
			Assert.False(Get(p, "NGUI Root/Joint").activeSelf);
			if (how == "tap") {
				p.Do("wait 4", "tap ClearObj");
			} else {
				Get(p, "GameManager").SendMessage("StageClear");
			}
			Assert.True(p.Printed("ad: nend banner hidden"));
			Assert.True(Get(p, "NGUI Root/Joint").activeSelf);
			Assert.Equal(!later, p.Printed("ad: rectangle shown"));
			p.Do("wait 1.1");
			Assert.True(p.Printed("ad: rectangle shown"));
		}
	}

	[Fact]
	public void StartGameAsksForTheSceneFirstAfterASecond() {
		using (Play p = new Play("Title")) {
			Get(p, "StartBtn").SendMessage("StartGame");
			p.Do("wait 0.9");
			// The scene is requested between 0.9 s and 1.1 s. The expected error names level
			// '1st', and the level stays Title.
			Assert.False(p.Printed("error: Level '1st' (-1) couldn't be loaded because it has not been added to the build settings."));
			p.Do("wait 0.2");
			Assert.True(p.Printed("error: Level '1st' (-1) couldn't be loaded because it has not been added to the build settings."));
			Assert.Equal("Title", p.Level);
		}
	}

	[Fact]
	public void ScreenShotWritesABlankPngUnderTheDataPath() {
		string file = Application.dataPath + "/screenshotz.png";
		// A file from an earlier run is removed first, so only this run's write can pass the test.
		if (File.Exists(file)) {
			File.Delete(file);
		}
		using (Play p = new Play("Title")) {
			Get(p, "CapTest").SendMessage("ScreenShot");
			Assert.True(p.Printed("screenshot: " + file));
			// 137, 80, 78, 71 are the first four bytes of the PNG signature; [0..4] takes bytes 0
			// to 3.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file)[0..4]);
		}
		// The file is removed only after the session is disposed; a failed assertion leaves it
		// behind for the next run's check at the top.
		File.Delete(file);
	}

	[Fact]
	public void DestroyMyselfRemovesOnlyItselfAfterAFifthOfASecond() {
		using (Play p = new Play("Title")) {
			p.Do("wait 0.1");
			Assert.NotNull(Get(p, "TitleEfect").GetComponent<DestroyMyself>());
			p.Do("wait 0.1");
			Assert.Null(Get(p, "TitleEfect").GetComponent<DestroyMyself>());
			// Only the DestroyMyself component goes, between 0.1 s and 0.2 s; the object and its
			// TitleEfect stay.
			Assert.NotNull(Get(p, "TitleEfect").GetComponent<TitleEfect>());
		}
	}
}
