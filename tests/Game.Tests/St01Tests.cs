/*
 * Tests that play stage st01 along its three routes: genius and fool by keypad code, evil by the
 * wrench. Start plays the prologue and the tutorial and hands back a Play that the caller must
 * dispose. Clear finishes the stage from the key in the bag through the clear button. It then
 * checks the saves with Play.Cleared and the move to st02.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class St01Tests {
	/// <summary>The prologue (door, memo) to its last line, then the tutorial that the back button opens.</summary>
	private static Play Start() {
		Play p = new Play("st01");
		p.Do("wait 1");
		p.Do(Enumerable.Repeat("tap BtnTap", 23).ToArray());
		p.Do("tap UpscreenCloseBtn", "tap Tute_Next", "tap Tute_Close", "wait 1");
		return p;
	}

	/// <summary>With the key in the bag: the door, the result, the clear button and the next button.</summary>
	private static void Clear(Play p, string route) {
		p.Do("tap Bg01_Door01", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "wait 7", "tap BtnClear", "tap NextBtn", "wait 1");
		Assert.True(p.Printed("label TimerLabel: 59:59"));
		// Only the minutes are fixed at 59; the seconds on the result label are left open.
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		Play.Cleared(1, route);
		Assert.True(p.Printed("scene: st02"));
	}

	/// <summary>
	/// input_05 leads to the fool route, with two lines before the key; input_03 leads to genius,
	/// with one. lines is the number of taps those lines take.
	/// </summary>
	[Theory]
	[InlineData("input_05", "fool", 2)]
	[InlineData("input_03", "genius", 1)]
	public void TheKeypadCodeOpensTheBoxForItsRoute(string digit, string route, int lines) {
		using (Play p = Start()) {
			p.Do("tap RightBtn", "tap St01_Box", "tap St01_Input", "tap " + digit, "tap InputEnter");
			p.Do(Enumerable.Repeat("tap BtnTap", lines).ToArray());
			p.Do("tap St01_Key");
			p.Do("tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn");
			Assert.True(p.Printed("item got: Item2"));
			Clear(p, route);
		}
	}

	[Fact]
	public void TheWrenchSmashesTheBoxesForTheEvilRoute() {
		using (Play p = Start()) {
			p.Do("tap LeftBtn", "tap LeftBtn", "tap St01_Wrench", "tap BtnTap", "tap UpscreenCloseBtn");
			// Btn_Yes accepts smashing the boxes, and the wrench is used up, as the item used:
			// Item1 line then shows.
			p.Do("tap St01_Box", "tap BtnTap", "tap Btn_Yes", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
			p.Do("tap St01_Break", "tap St01_KeyDummy", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap LeftBtn");
			Assert.True(p.Printed("item used: Item1"));
			Assert.True(p.Printed("item got: Item2"));
			Clear(p, "evil");
		}
	}

	[Fact]
	public void AWrongCodeShowsTheErrorLineAndLocksTheKeypadForAWhile() {
		using (Play p = Start()) {
			p.Do("tap RightBtn", "tap St01_Box", "tap St01_Input", "tap input_04", "tap InputEnter", "tap input_05");
			Assert.True(p.Printed("say kii_confuse: Wrong code. Nothing happened."));
			// A digit tapped right after a wrong code prints that it is not tappable. After 2 s, a
			// delete and input_05 open the box.
			Assert.True(p.Printed("tap input_05: not tappable now"));
			p.Do("wait 2", "tap InputDelete", "tap input_05", "tap InputEnter");
			Assert.True(p.Printed("say kii_happy: A red light! The box opened!"));
		}
	}
}
