using UnityEngine;
using Xunit;

public class St02Tests {
	// The opening played through to its close, with the countdown running.
	private static Play Opened() {
		Play p = new Play("st02");
		p.Do("wait 4", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
		return p;
	}

	// Out of the open door: the result with the time left, the clear (a tap while it slides only
	// skips), the saves, then the next stage.
	private static void Cleared(Play p, string rank) {
		p.Do("tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "tap BtnClear", "wait 7", "tap BtnClear");
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		Play.Cleared(2, rank);
		p.Do("tap NextBtn", "wait 1");
		Assert.True(p.Printed("scene: st03"));
	}

	[Fact]
	public void RedCodeAfterAWrongOneSmokesTheBoxAndTheKeyOpensTheDoor() {
		using (Play p = Opened()) {
			p.Do("tap RightBtn", "tap St02_Box", "tap St02_Input", "tap input_01", "tap input_01", "tap input_01", "tap input_01", "tap InputEnter");
			Assert.True(p.Printed("say kii_confuse: Wrong code. The box stays shut."));
			p.Do("wait 2", "tap InputDelete", "tap input_01", "tap input_02", "tap input_01", "tap input_08", "tap InputEnter", "tap BtnTap",
				"wait 2", "tap BtnTap", "tap St02_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg01_Door02");
			Cleared(p, "fool");
		}
	}

	[Fact]
	public void GreenCodeShowsTheKeyThatOpensTheDoor() {
		using (Play p = Opened()) {
			p.Do("tap RightBtn", "tap St02_Box", "tap St02_Input", "tap input_08", "tap input_04", "tap input_02", "tap input_00", "tap InputEnter",
				"tap St02_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg01_Door02");
			Cleared(p, "genius");
		}
	}

	[Fact]
	public void TheResultCoversTheMenuTheArrowsAndTheRoom() {
		using (Play p = Opened()) {
			p.Do("tap RightBtn", "tap St02_Box", "tap St02_Input", "tap input_08", "tap input_04", "tap input_02", "tap input_00", "tap InputEnter",
				"tap St02_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg01_Door02", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen",
				"wait 0.5", "tap MenuBtn", "tap LeftBtn", "tap Bg01_Switch", "wait 1.5");
			Assert.True(p.Printed("tap MenuBtn: blocked by ResultBg"));
			Assert.True(p.Printed("tap LeftBtn: blocked by ResultBg"));
			Assert.True(p.Printed("tap Bg01_Switch: blocked by ResultBg"));
			Assert.Null(GameObject.Find("Menu"));
			Assert.Equal("59:57", GameObject.Find("TimerLabel").GetComponent<UILabel>().text);
		}
	}

	// The hairpin taken after the cup is filled is bent from its own close-up, which must close.
	// The whiteboard scrubbed clear finishes its fade by itself and uses up the eraser.
	[Fact]
	public void HairpinBentInHotWaterPicksTheLockOnYes() {
		using (Play p = Opened()) {
			p.Do("tap RightBtn", "tap RightBtn", "tap St02_WhiteBoard", "tap Item2", "tap UpscreenCloseBtn", "swipe Up_St02_WhiteBoard 2000 0", "swipe Up_St02_WhiteBoard 10 0",
				"wait 0.1");
			Assert.True(p.Printed("item used: Item2"));
			p.Do("tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg02_Drink", "tap Item4", "tap UpscreenCloseBtn", "tap St02_Pot", "tap UpscreenCloseBtn",
				"tap UpscreenCloseBtn", "tap RightBtn", "tap RightBtn", "tap Bg04_Mirror_02", "tap St02_Hairpin", "tap BtnTap", "tap Up_St02_Hairpin", "tap BtnTap",
				"tap BtnTap", "tap UpscreenCloseBtn", "tap RightBtn", "tap Bg01_Door02", "tap Btn_No", "tap Bg01_Door02", "tap Btn_Yes", "tap BtnTap");
			Cleared(p, "evil");
		}
	}
}
