using System.Linq;
using UnityEngine;
using Xunit;

public class St03Tests {
	/// <summary>The opening, the rubber hand from the sink, then the door's yes/no choice (a moment passes before it is answered).</summary>
	private static Play Start() {
		Play p = new Play("st03");
		p.Do("wait 4");
		p.Do(Enumerable.Repeat("tap BtnTap", 11).ToArray());
		p.Do("tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg04_Wash", "tap St03_Hand", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
		p.Do("tap RightBtn", "tap Bg01_Door01", "tap BtnTap", "tap BtnTap", "wait 0.5");
		Assert.True(p.Printed("item got: Item2"));
		return p;
	}

	/// <summary>Yes: the hand may be fixed up; then the hand's close-up again, for the combination.</summary>
	private static void Yes(Play p, params string[] find) {
		p.Do("tap Btn_Yes", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
		p.Do(find);
		p.Do("tap RightBtn", "tap Bg04_Wash", "tap St03_Hand", "tap BtnTap", "tap BtnTap", "tap Up_St03_Hand");
	}

	/// <summary>With the door open: the result, the clear button and the next button.</summary>
	private static void Clear(Play p, string route) {
		p.Do("tap Bg01_DoorOpen", "wait 7", "tap BtnClear", "tap NextBtn", "wait 1");
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		Play.Cleared(3, route);
		Assert.True(p.Printed("scene: st04"));
	}

	/// <summary>The gum hand, or the taped hand, reaches the key through the mail slot.</summary>
	private static void Door(Play p) {
		p.Do("tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn", "tap RightBtn", "tap Bg01_Door01", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
		Assert.True(p.Printed("item got: Item4"));
	}

	[Fact]
	public void NoToFixingTheHandBuzzesAyaIntoOpeningTheDoorForTheFoolRoute() {
		using (Play p = Start()) {
			p.Do("tap Btn_No", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
			Clear(p, "fool");
		}
	}

	[Fact]
	public void ThePrankGumOnTheHandIsTheEvilRoute() {
		using (Play p = Start()) {
			Yes(p, "tap RightBtn", "tap Bg02_Snack", "tap St03_Gum", "tap BtnTap", "tap UpscreenCloseBtn", "tap RightBtn");
			p.Do("tap BtnTap", "tap BtnTap", "wait 0.5", "tap Btn_Yes");
			Assert.True(p.Printed("item used: Item1"));
			Door(p);
			Clear(p, "evil");
		}
	}

	[Fact]
	public void TheTapeFromTheMirrorOnTheHandIsTheGeniusRoute() {
		using (Play p = Start()) {
			Yes(p, "tap LeftBtn", "tap LeftBtn", "tap Bg03_Mirror", "tap St03_Tape", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
			Assert.True(p.Printed("item used: Item3"));
			Door(p);
			Clear(p, "genius");
		}
	}
}
