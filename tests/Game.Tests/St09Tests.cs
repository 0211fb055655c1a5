/*
 * Plays stage st09 per route. Clear runs the intro and the route's taps, then the open door, the
 * result and the load of st10. Paper is the first step shared by every route and stops at a yes/no
 * prompt, which each route answers with its first tap.
 */
using UnityEngine;
using Xunit;

public class St09Tests {
	private const string Intro = "wait 4|tap BtnTap|tap UpscreenCloseBtn";
	private const string Paper = "tap LeftBtn|tap Bg04_Mirror_02|tap St09_Magazine|tap Up_St09_Magazine|tap BtnTap|tap BtnTap"
		+ "|tap UpscreenCloseBtn|tap UpscreenCloseBtn|tap RightBtn|tap Bg01_Umbrella|tap St09_Paper|tap BtnTap|wait 0.1";
	/// <summary>
	/// Ends partway through a button name so the caller appends the code's first digit; for example
	/// Keypad + "7" followed by 4, 2, 5, 9 enters 74259.
	/// </summary>
	private const string Keypad = "tap St09_Door|tap St09_Input_01|tap input_0";

	/// <summary>The intro, the route's taps from the door's view, then the open door, the result and its clear button.</summary>
	private static void Clear(string route, string taps) {
		using (Play p = new Play("st09")) {
			p.Do((Intro + "|" + taps).Split('|'));
			p.Do("tap Bg01_DoorOpen", "tap BtnClear", "wait 6.5", "tap BtnClear", "tap NextBtn", "wait 1");
			Play.Cleared(9, route);
			Assert.True(p.Printed("scene: st10"));
		}
	}

	[Fact]
	public void FoolKeysThePaperCodeAndTheSpiderScaresTheDoorOpen() {
		Clear("fool", Paper + "|tap Btn_No|" + Keypad + "7|tap input_04|tap input_02|tap input_05|tap input_09|tap InputEnter"
			+ "|tap BtnTap|tap BtnTap|wait 2|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void EvilRipsThePaperAndKeysTheCodeUnderIt() {
		// Evil answers Yes to the paper prompt and keys 12859.
		Clear("evil", Paper + "|tap Btn_Yes|tap BtnTap|tap BtnTap|tap UpscreenCloseBtn|" + Keypad
			+ "1|tap input_02|tap input_08|tap input_05|tap input_09|tap InputEnter|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void GeniusOpensTheLockerReadsTheNoteAndTheMirrorInTheDark() {
		// Genius opens the locker lock with 5, 9, 3 and reads the note. It then turns the switch
		// off and back on around a look at the mirror before keying 61459.
		Clear("genius", Paper + "|tap Btn_No|tap LeftBtn|tap LeftBtn|tap Bg03_Locker|tap St09_Input_02|tap lock_05|tap lock_09"
			+ "|tap lock_03|tap lockenter|tap St09_Note|tap BtnTap|tap Up_St09_Note|tap BtnTap|tap UpscreenCloseBtn|tap UpscreenCloseBtn"
			+ "|tap Bg03_Light|tap Up_Bg03_Light|tap UpscreenCloseBtn|tap RightBtn|tap RightBtn|tap Bg01_Switch|tap LeftBtn|tap LeftBtn"
			+ "|tap Bg03_Mirror|tap UpscreenCloseBtn|tap RightBtn|tap RightBtn|tap Bg01_Switch|" + Keypad
			+ "6|tap input_01|tap input_04|tap input_05|tap input_09|tap InputEnter|tap BtnTap|tap UpscreenCloseBtn");
	}

	[Fact]
	public void AWrongCodeShowsItsLineLocksTheKeysAWhileAndDeleteLetsTheRightOneIn() {
		using (Play p = new Play("st09")) {
			// A single digit, 1, is entered as a wrong code, and the next digit is refused until
			// 1.6 seconds have passed.
			p.Do((Intro + "|" + Keypad + "1|tap InputEnter|tap input_03").Split('|'));
			Assert.True(p.Printed("say kii_confuse: Beep. Wrong code."));
			Assert.True(p.Printed("tap input_03: not tappable now"));
			p.Do("wait 1.6", "tap InputDelete", "tap input_07", "tap input_04", "tap input_02", "tap input_05", "tap input_09", "tap InputEnter");
			Assert.True(p.Printed("say kii_happy: Red light! Did it work?"));
		}
	}
}
