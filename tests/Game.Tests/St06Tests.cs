/*
 * Plays stage st06 once per route through Run, which takes the route's steps as one "|"-separated
 * string and adds the door sequence. Run then checks what every route shares and hands the session
 * back for route-specific assertions. The shared checks are the full timer label, Item3 being
 * used, the result timer label, Play.Cleared for stage 6 and the level having moved to st07.
 */
using UnityEngine;
using Xunit;

public class St06Tests {
	/// <summary>
	/// Starts with a separator so it can be appended straight onto a route string that has none at
	/// its end.
	/// </summary>
	private const string Door = "|tap Bg01_Door02|tap UpscreenCloseBtn|tap Bg01_DoorOpen|wait 7|tap BtnClear|tap NextBtn|wait 1";

	/// <summary>The intro, then the route's commands ("|" between them), ending at the door: the result, clear and next.</summary>
	private static Play Run(string route, string commands) {
		Play p = new Play("st06");
		p.Do("wait 4", "tap BtnTap", "tap UpscreenCloseBtn");
		// Splitting on "|" turns the joined string into one command per tap or wait.
		p.Do((commands + Door).Split('|'));
		Assert.True(p.Printed("label TimerLabel: 59:59"));
		Assert.True(p.Printed("item used: Item3"));
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		Play.Cleared(6, route);
		Assert.Equal("st07", p.Level);
		return p;
	}

	[Fact]
	public void TheNoteCodeOpensTheFoolLockerAfterAWrongCode() {
		// Fool first enters 531247, a wrong code, and has input_06 refused while the error shows.
		// After waiting 2 seconds it deletes and enters 531246; the dark locker 04 then needs
		// several line taps before the key can be taken.
		using (Play p = Run("fool", "tap LeftBtn|tap LeftBtn|tap Bg03_Locker|tap St06_Input"
			+ "|tap input_05|tap input_03|tap input_01|tap input_02|tap input_04|tap input_07|tap InputEnter|tap input_06"
			+ "|wait 2|tap InputDelete|tap input_05|tap input_03|tap input_01|tap input_02|tap input_04|tap input_06|tap InputEnter"
			+ "|tap BtnTap|tap UpscreenCloseBtn|tap Bg03_Locker|tap Bg03_Locker_04|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap"
			+ "|tap UpscreenCloseBtn|tap Bg03_Locker|tap Bg03_Locker_04|tap St06_Key|tap BtnTap|tap UpscreenCloseBtn|tap RightBtn|tap RightBtn")) {
			Assert.True(p.Printed("say kii_confuse: Wrong code. The keypad buzzed."));
			Assert.True(p.Printed("tap input_06: not tappable now"));
			Assert.True(p.Printed("say kii_normal: Still dark... but the glint is a key."));
		}
	}

	[Fact]
	public void TheHelmetSmashesTheLockOnTheSecondAskingForTheEvilRoute() {
		// Evil declines the smash once and accepts it on the second asking; the lock breaks
		// without Item1 being used.
		using (Play p = Run("evil", "tap RightBtn|tap Bg02_Rack|tap Up_Bg02_Rack|tap St06_Costume|tap BtnTap|tap UpscreenCloseBtn"
			+ "|tap RightBtn|tap Bg03_Locker|tap St06_Input|tap BtnTap|wait 0.1|tap Btn_No"
			+ "|tap Bg03_Locker|tap St06_Input|tap BtnTap|wait 0.1|tap Btn_Yes|tap BtnTap|tap UpscreenCloseBtn"
			+ "|tap Bg03_Locker|tap Bg03_Locker_03|tap St06_Key|tap BtnTap|tap UpscreenCloseBtn|tap LeftBtn|tap LeftBtn")) {
			Assert.True(p.Printed("say kii_evil: Smash! The lock is broken."));
			Assert.False(p.Printed("item used: Item1"));
		}
	}

	[Fact]
	public void TheCleanBadgeCodeOpensTheLockerForTheGeniusRoute() {
		// Genius turns the magazine page and works through the cotton, helmet and badge close-ups,
		// then enters 216453; on this route Item1 is used and Item7 is gained.
		using (Play p = Run("genius", "tap LeftBtn|tap Bg04_Mirror_01|tap St06_Magazine|tap Up_St06_Magazine"
			+ "|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap|tap BtnTap"
			+ "|tap UpscreenCloseBtn|tap UpscreenCloseBtn|tap LeftBtn|tap Bg03_Locker|tap St06_Input|tap UpscreenCloseBtn|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|tap Bg02_Rack|tap Up_Bg02_Rack|tap St06_Costume|tap BtnTap|tap UpscreenCloseBtn|tap LeftBtn|tap LeftBtn"
			+ "|tap Bg04_Mirror_02|tap St06_Cotton_Rev|tap BtnTap|tap UpscreenCloseBtn|tap ItemSlot4|tap Up_St06_Cotton"
			+ "|tap UpscreenCloseBtn|tap ItemSlot1|tap Up_St06_Met01|tap UpscreenCloseBtn|tap ItemSlot1|tap Up_St06_Batch01|tap UpscreenCloseBtn"
			+ "|tap LeftBtn|tap Bg03_Locker|tap St06_Input|tap input_02|tap input_01|tap input_06|tap input_04|tap input_05|tap input_03"
			+ "|tap InputEnter|tap BtnTap|tap UpscreenCloseBtn|tap Bg03_Locker_03|tap St06_Key|tap BtnTap|tap UpscreenCloseBtn|tap RightBtn|tap RightBtn")) {
			Assert.True(p.Printed("sprite Up_St06_Magazine: st06_up_magazine02"));
			Assert.True(p.Printed("item used: Item1"));
			Assert.True(p.Printed("item got: Item7"));
		}
	}
}
