/*
 * Plays stage st07 per route, with Clear creating and disposing the session itself. Clear runs the
 * intro and the route's taps, then opens the door and taps BtnClear both before and after a 6.5
 * second wait. It goes on to the next stage and checks the saved route and the load of st08.
 */
using UnityEngine;
using Xunit;

public class St07Tests {
	private const string Intro = "wait 4|tap BtnTap|tap UpscreenCloseBtn";
	/// <summary>
	/// Dials 1, 7, 7 on the phone; the genius route places it in the middle of its route string,
	/// between separators.
	/// </summary>
	private const string Call = "tap Bg01_Phone|tap St07_Number|tap InputNum_01|tap InputNum_07|tap InputNum_07|tap InputCall|tap BtnTap|tap UpscreenCloseBtn";

	/// <summary>The intro, the route's taps, then the door, the result and its clear button.</summary>
	private static void Clear(string route, string taps) {
		using (Play p = new Play("st07")) {
			p.Do((Intro + "|" + taps).Split('|'));
			p.Do("tap Bg01_DoorOpen", "tap BtnClear", "wait 6.5", "tap BtnClear", "tap NextBtn", "wait 1");
			Play.Cleared(7, route);
			Assert.True(p.Printed("scene: st08"));
		}
	}

	[Fact]
	public void FoolCallsAndSetsThePosterSymbols() {
		// Fool sets Mark02 with five taps and Mark03 with three.
		Clear("fool", Call + "|tap St07_Input|tap St07_Mark02|tap St07_Mark02|tap St07_Mark02|tap St07_Mark02|tap St07_Mark02"
			+ "|tap St07_Mark03|tap St07_Mark03|tap St07_Mark03|tap BtnTap|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void EvilSaysNoOnceThenShortsTheBlowerWithTheBulb() {
		// Evil answers No at the first blower prompt and Yes at the second, then waits 4 seconds
		// before closing.
		Clear("evil", "tap LeftBtn|tap LeftBtn|tap St07_Light|tap BtnTap|tap UpscreenCloseBtn|tap RightBtn"
			+ "|tap St07_Blower|tap BtnTap|tap BtnTap|wait 0.1|tap Btn_No"
			+ "|tap St07_Blower|tap BtnTap|tap BtnTap|wait 0.1|tap Btn_Yes|wait 4|tap UpscreenCloseBtn|tap RightBtn");
	}

	[Fact]
	public void GeniusSteamsThePosterReadsTheMirrorInTheDarkAndSetsItsSymbols() {
		Clear("genius", "tap RightBtn|tap Bg02_Drink|tap St07_Swiap|tap St07_Swiap|tap St07_Swiap|tap St07_Water|tap BtnTap"
			+ "|tap UpscreenCloseBtn|tap St07_Steamer|tap St07_Poster|tap St07_Corner|tap BtnTap|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|tap St07_Switch|tap LeftBtn|tap Bg04_Mirror_01|tap UpscreenCloseBtn|tap RightBtn|tap St07_Switch|" + Call
			+ "|tap St07_Input|tap St07_Mark01|tap St07_Mark02|tap St07_Mark02|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void AWrongNumberShowsItsLineAndTheRightOneStillGetsThrough() {
		using (Play p = new Play("st07")) {
			p.Do(Intro.Split('|'));
			// The number 12 gets no answer and reveals no mark; the correct call made afterwards
			// still shows Mark01.
			p.Do("tap Bg01_Phone", "tap St07_Number", "tap InputNum_01", "tap InputNum_02", "tap InputCall", "tap UpscreenCloseBtn");
			Assert.True(p.Printed("say kii_confuse: Nobody answers. That was the wrong number."));
			Assert.False(p.Printed("shown: St07_Mark01"));
			p.Do(Call.Split('|'));
			Assert.True(p.Printed("shown: St07_Mark01"));
		}
	}
}
