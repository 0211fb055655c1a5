/*
 * Plays stage st05 through scripted taps: three routes that each end through Clear, plus a
 * wrong-code case. Start stops at the opening's last line. Clear starts from view Bg02, takes the
 * key from the rack, opens the door and checks the result screen before pressing clear and next.
 * The route is asserted twice, once by the enabled rank sprite and once by Play.Cleared for stage
 * 5.
 */
using UnityEngine;
using Xunit;

public class St05Tests {
	/// <summary>The opening to its last line; the close button then starts the music and the arrows.</summary>
	private static Play Start() {
		Play p = new Play("st05");
		p.Do("wait 4", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
		return p;
	}

	/// <summary>From view Bg02 with a cutter in the bag: the handle, the key, the door, the result and the next button.</summary>
	private static void Clear(Play p, string route) {
		p.Do("tap Bg02_Rack", "tap St05_Handle", "tap Up_Bg02_Rack", "tap St05_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn");
		p.Do("tap Bg01_Door01", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "wait 7");
		// For example "fool" becomes ResultRankFool; this check runs after the 7 second wait but
		// before BtnClear is tapped.
		string rank = "ResultRank" + char.ToUpper(route[0]) + route.Substring(1);
		Assert.True(GameObject.Find(rank).GetComponent<UISprite>().enabled);
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		p.Do("tap BtnClear", "tap NextBtn", "wait 1");
		Play.Cleared(5, route);
		Assert.True(p.Printed("scene: st06"));
	}

	[Fact]
	public void TheRedCodeOpensThePersonShapedLockerForTheFoolRoute() {
		using (Play p = Start()) {
			// The red code is 1, 2, 1, and locker 05, once unlocked, holds the scissors (Item1).
			p.Do("tap RightBtn", "tap RightBtn", "tap Bg03_Locker", "tap St05_Input", "tap input_01", "tap input_02", "tap input_01", "tap InputEnter");
			p.Do("tap BtnTap", "tap Bg03_Locker_05", "tap BtnTap", "tap St05_Scissors", "tap UpscreenCloseBtn", "tap LeftBtn");
			Assert.True(p.Printed("sound: kya"));
			Assert.True(p.Printed("item got: Item1"));
			Clear(p, "fool");
		}
	}

	[Fact]
	public void TheWipedMirrorAndTheGreenCodeOpenLocker03ForTheGeniusRoute() {
		using (Play p = Start()) {
			// A long swipe and then a short one over the fog clear it; reopening the mirror shows
			// the code 857 that is entered below.
			p.Do("tap LeftBtn", "tap Bg04_Mirror_02", "swipe Up_St05_Touch 2000 0", "swipe Up_St05_Touch 10 0", "tap UpscreenCloseBtn", "tap Bg04_Mirror_02");
			Assert.True(p.Printed("sound: hirameki"));
			Assert.True(p.Printed("say kii_happy: The fog is all wiped off."));
			Assert.True(p.Printed("say kii_normal: With the fog wiped off, numbers show on the mirror: 857."));
			p.Do("tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg03_Locker", "tap St05_Input", "tap input_08", "tap input_05", "tap input_07", "tap InputEnter");
			p.Do("tap BtnTap", "tap Bg03_Locker_03", "tap St05_Scissors", "tap UpscreenCloseBtn", "tap LeftBtn");
			Assert.True(p.Printed("item got: Item1"));
			Clear(p, "genius");
		}
	}

	[Fact]
	public void TheWrenchSmashesTheMirrorAndItsShardCutsTheHandleForTheEvilRoute() {
		using (Play p = Start()) {
			// The wrench (Item2) breaks the mirror, and the shard picked up afterwards is Item3,
			// which serves as this route's cutter.
			p.Do("tap LeftBtn", "tap St05_Wrench", "tap BtnTap", "tap UpscreenCloseBtn", "tap Bg04_Mirror_02", "tap Up_St05_Hint_Crash01", "tap BtnTap", "tap Btn_Yes");
			p.Do("tap UpscreenCloseBtn", "tap St05_Mirror", "tap BtnTap", "tap UpscreenCloseBtn", "tap RightBtn", "tap RightBtn");
			Assert.True(p.Printed("item used: Item2"));
			Assert.True(p.Printed("item got: Item3"));
			Clear(p, "evil");
		}
	}

	[Fact]
	public void AWrongCodeShowsItsLineLocksTheKeysAWhileAndTheRightCodeStillWorks() {
		using (Play p = Start()) {
			// A single 7 is a wrong code, so the digit tapped straight after is refused. After 1.5
			// seconds Delete clears the entry, and 121 then works and sets the route to fool
			// before any clear.
			p.Do("tap RightBtn", "tap RightBtn", "tap Bg03_Locker", "tap St05_Input", "tap input_07", "tap InputEnter", "tap input_01");
			Assert.True(p.Printed("say kii_confuse: Wrong number. The keypad flashes an error."));
			Assert.True(p.Printed("tap input_01: not tappable now"));
			p.Do("wait 1.5", "tap InputDelete", "tap input_01", "tap input_02", "tap input_01", "tap InputEnter");
			Assert.True(p.Printed("say kii_happy: The keypad lit up red. Something unlocked!"));
			Assert.Equal("fool", Session.Find<SubManager>().route);
		}
	}
}
