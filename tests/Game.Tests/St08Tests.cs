/*
 * Plays stage st08 per route. Clear joins the intro, the route's taps and the Key sequence into
 * one command list, then opens the door and checks the saved route and the load of st09. Intro
 * ends one view to the right, at the TV, so every route string starts from there.
 */
using UnityEngine;
using Xunit;

public class St08Tests {
	private const string Intro = "wait 4|tap BtnTap|tap UpscreenCloseBtn|tap RightBtn";
	private const string Buttons = "tap St08_Reflector|tap St08_Power|tap UpscreenCloseBtn";
	/// <summary>
	/// Ends partway through a button name so the caller appends the last digit: Keypad + "9" taps
	/// 2, 5, 9 and Keypad + "0" taps 2, 5, 0.
	/// </summary>
	private const string Keypad = "tap Bg02_Rack|tap St08_Input|tap input_02|tap input_05|tap input_0";
	/// <summary>
	/// Appended after every route, it takes the key from the rack and steps left toward the door.
	/// </summary>
	private const string Key = "tap Bg02_Rack|tap Up_Bg02_Rack|tap St08_Key|tap BtnTap|tap UpscreenCloseBtn|tap LeftBtn";

	/// <summary>The intro, the route's taps from the TV's view, then the door, the result and its clear button.</summary>
	private static void Clear(string route, string taps) {
		using (Play p = new Play("st08")) {
			p.Do((Intro + "|" + taps + "|" + Key).Split('|'));
			p.Do("tap Bg01_Door02", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "tap BtnClear", "wait 6.5", "tap BtnClear", "tap NextBtn", "wait 1");
			Play.Cleared(8, route);
			Assert.True(p.Printed("scene: st09"));
		}
	}

	[Fact]
	public void FoolUnscrewsTheReflectorPowersTheHintAndEntersIt() {
		Clear("fool", "tap RightBtn|tap Bg03_Locker|tap Bg03_Locker_03|tap St08_Driver|tap UpscreenCloseBtn|tap UpscreenCloseBtn|tap LeftBtn"
			+ "|tap St08_Reflector|tap St08_Screw_01|tap St08_Power|tap UpscreenCloseBtn|" + Keypad + "9|tap InputEnter"
			+ "|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void EvilSaysNoOnceThenSmashesTheTvAndEntersItsCard() {
		// Reused so the TV prompt can be refused once and then accepted.
		const string Tv = "tap Bg02_TV|tap Up_St08_Tv|tap BtnTap|wait 0.1";
		Clear("evil", Buttons + "|" + Tv + "|tap Btn_No|" + Tv + "|tap Btn_Yes|tap BtnTap|tap BtnTap|tap UpscreenCloseBtn|"
			+ Keypad + "9|tap InputEnter|tap UpscreenCloseBtn");
	}

	[Fact]
	public void GeniusOpensTheMemoMakesABottleLensAndReadsThePin() {
		Clear("genius", Buttons + "|tap Bg02_Drink|tap St08_Water|tap BtnTap|tap UpscreenCloseBtn|tap RightBtn|tap RightBtn"
			+ "|tap Bg04_Mirror_02|tap St08_Tablet|tap St08_App_Memo|tap BtnTap|tap UpscreenCloseBtn|tap LeftBtn|tap LeftBtn"
			+ "|tap Bg02_Rack|tap St08_Controller|tap UpscreenCloseBtn|tap RightBtn|tap St08_Pin|tap BtnTap|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|" + Keypad + "0|tap InputEnter|tap UpscreenCloseBtn");
	}

	[Fact]
	public void AWrongCodeShowsItsLineLocksTheKeysAWhileAndDeleteLetsTheRightOneIn() {
		using (Play p = new Play("st08")) {
			// A single 1 is a wrong code, and input_03 tapped right after is refused; after 1.6
			// seconds Delete clears the entry and 259 is accepted.
			p.Do((Intro + "|tap Bg02_Rack|tap St08_Input|tap input_01|tap InputEnter|tap input_03").Split('|'));
			Assert.True(p.Printed("say kii_confuse: Error. That code is wrong."));
			Assert.True(p.Printed("tap input_03: not tappable now"));
			p.Do("wait 1.6", "tap InputDelete", "tap input_02", "tap input_05", "tap input_09", "tap InputEnter");
			Assert.True(p.Printed("say kii_happy: Red light! It worked!"));
		}
	}
}
