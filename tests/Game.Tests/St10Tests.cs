/*
 * Plays stage st10 per route. Clear runs the intro and the route's steps, calls the optional check
 * while the room is still active, then takes the goal, the result and the load of st11. The string
 * constants are joined with "|" and split back into commands. The last two tests stop before the
 * goal to check the screen and clip steps.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class St10Tests {
	private const string Intro = "wait 4|tap BtnTap|tap BtnTap|wait 2.2|tap BtnTap|tap BtnTap|tap UpscreenCloseBtn"
		+ "|tap Bg01_Umbrella|tap Up_Bg01_Umbrella|tap UpscreenCloseBtn";
	private const string Mop = "tap RightBtn|tap RightBtn|tap Bg03_Locker|tap Bg03_Locker_06|tap St10_Mop|tap BtnTap|tap UpscreenCloseBtn";
	private const string Curtain = "tap St10_Curtain|tap BtnTap|wait 0.1";
	private const string Mirror = "tap UpscreenCloseBtn|tap Bg03_Mirror|wait 0.5|swipe St10_Swipe 100 0";

	/// <summary>The intro and the hand light, the route's steps, then the goal, the result and its buttons.</summary>
	private static void Clear(string route, string taps, Action<Play> check = null) {
		using (Play p = new Play("st10")) {
			p.Do((Intro + "|" + taps).Split('|'));
			// The check runs before the goal is tapped, so it sees the room rather than the result
			// screen.
			if (check != null) {
				check(p);
			}
			p.Do("tap St10_Goal", "tap UpscreenCloseBtn", "tap BtnClear", "wait 6.5", "tap BtnClear", "tap NextBtn", "wait 1");
			Play.Cleared(10, route);
			Assert.True(p.Printed("scene: st11"));
		}
	}

	private static string Taps(string name, int n) {
		// For example Taps("Up_Bg02_Clock_01", 4) gives four identical tap commands joined by "|".
		return string.Join("|", Enumerable.Repeat("tap " + name, n));
	}

	[Fact]
	public void FoolPullsTheCurtainDownWithTheMopAndSlidesTheMirror() {
		Clear("fool", Mop + "|" + Curtain + "|tap Btn_Yes|tap BtnTap|tap BtnTap|" + Mirror);
	}

	[Fact]
	public void EvilShinesAndDragsTheLightSaysNoOnceThenBurnsTheCurtain() {
		// Evil swipes the fire by zero and drags the light, then refuses the curtain prompt once
		// before accepting it.
		Clear("evil", "tap LeftBtn|swipe St10_Fire 0 0|wait 0.1|drag St10_Light 400 700|wait 0.1|tap St10_Fire|tap BtnTap"
			+ "|tap UpscreenCloseBtn|tap LeftBtn|" + Curtain + "|tap Btn_No|" + Curtain + "|tap Btn_Yes|tap BtnTap|tap BtnTap|tap BtnTap"
			+ "|tap UpscreenCloseBtn", p => {
				Assert.True(p.Printed("shown: St10_Light_Mask"));
				Vector3 light = GameObject.Find("St10_Light").transform.position;
				// The dragged light must end at (80, 132), compared to three decimal places.
				Assert.Equal(80, light.x, 3);
				Assert.Equal(132, light.y, 3);
			});
	}

	[Fact]
	public void GeniusSetsTheClockCutsTheFireFreeAndTiesItToTheMopWithTheRope() {
		// Genius sets the clock with four taps on its first hand and nine on its second, before
		// the nipper is taken.
		Clear("genius", Mop + "|tap LeftBtn|tap Bg02_Clock|" + Taps("Up_Bg02_Clock_01", 4) + "|" + Taps("Up_Bg02_Clock_02", 9)
			+ "|tap St10_Nipper|tap UpscreenCloseBtn|tap Bg02_Rack|tap Up_Bg02_Rack|tap St10_Rope|tap BtnTap|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|tap LeftBtn|tap St10_Fire|tap BtnTap|tap UpscreenCloseBtn|tap ItemSlot4|tap Up_St10_Fire|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|tap St10_Curtain|tap BtnTap|tap BtnTap|" + Mirror);
	}

	[Fact]
	public void TheMopOpenedFromTheBarTakesTheClipAndPullsTheScreenDown() {
		using (Play p = new Play("st10")) {
			// The mop is used on the screen top from its item close-up, so Item4 is spent and the
			// screen and its hint appear.
			p.Do((Intro + "|" + Mop + "|tap RightBtn|tap RightBtn|tap St10_Screen_Top|tap UpscreenCloseBtn|tap St10_WhiteBoard|tap BtnTap"
				+ "|tap St10_Clip|tap BtnTap|tap UpscreenCloseBtn|tap ItemSlot1|tap Up_St10_Mop|tap BtnTap|tap UpscreenCloseBtn"
				+ "|tap St10_Screen_Top").Split('|'));
			Assert.True(p.Printed("item used: Item4"));
			Assert.True(p.Printed("shown: St10_Screen"));
			Assert.True(p.Printed("shown: St10_Hint_03"));
		}
	}

	[Fact]
	public void WhileALineWaitsATapOnTheClipOnlyMovesTheLineOn() {
		using (Play p = new Play("st10")) {
			p.Do((Intro + "|" + Mop + "|tap RightBtn|tap RightBtn|tap St10_Screen_Top|tap UpscreenCloseBtn|tap St10_WhiteBoard"
				+ "|tap St10_Clip").Split('|'));
			// The tap on the clip lands on BtnTap, so only the waiting line advances and the clip
			// is not taken.
			Assert.True(p.Printed("tap St10_Clip: blocked by BtnTap"));
			Assert.True(p.Printed("say kii_normal: Below it, a mirror is drawn with an arrow pointing right."));
			Assert.False(p.Printed("say kii_happy: I got the clip."));
		}
	}
}
