/*
 * Plays stage st04 through scripted taps, with one test per route and one for a wrong keypad code.
 * Start plays the opening, and Code turns a digit string into keypad taps. The fool, evil and
 * genius tests each reach the box and enter their code, then run the shared Exit sequence; after
 * that, Cleared checks the result screen and the saved route. Do returns a Play, so steps are
 * chained, and each session is disposed by its using block.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class St04Tests {
	/// <summary>The key in the open box, the door by the entrance (from Bg03), the result and the clear.</summary>
	private static readonly string[] Exit = { "tap St04_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap RightBtn", "tap RightBtn",
		"tap Bg01_Door02", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "wait 7", "tap BtnClear" };

	/// <summary>A fresh st04 with its opening played through.</summary>
	private static Play Start() {
		return new Play("st04").Do("wait 4", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
	}

	/// <summary>Enters the code on the box's open keypad.</summary>
	private static string[] Code(string digits) {
		List<string> taps = new List<string>();
		// One tap per character, so "403957" becomes input_04, input_00, input_03, input_09,
		// input_05, input_07.
		foreach (char d in digits) {
			taps.Add("tap input_0" + d);
		}
		// Enter comes after every digit, so the whole code is submitted at once.
		taps.Add("tap InputEnter");
		return taps.ToArray();
	}

	private static void Cleared(Play p, string route) {
		Assert.Contains(p.Lines, l => l.StartsWith("label TimerResultLabel: 59:"));
		// The rank sprite's name is the route with its first letter raised, so "evil" gives
		// ResultRankEvil; an empty route would throw on route[0].
		Assert.True(GameObject.Find("ResultRank" + char.ToUpper(route[0]) + route.Substring(1)).GetComponent<UISprite>().enabled);
		Play.Cleared(4, route);
	}

	[Fact]
	public void FoolCodeSendsTheKeyUpOnTheBalloonAndThenOut() {
		using (Play p = Start()) {
			p.Do("tap LeftBtn", "tap LeftBtn", "tap St04_Box", "tap St04_Input").Do(Code("403957"))
				.Do("tap BtnTap", "tap BtnTap", "wait 3", "tap BtnTap", "tap UpscreenCloseBtn", "tap St04_Box");
			// The second tap on the box, made after its close-up is shut, is expected to start
			// st04 Animation and hide the balloon.
			Assert.Equal("st04 Animation", Session.Find<Animation>().playing);
			Assert.True(p.Printed("hidden: St04_Balloon"));
			p.Do(Exit);
			Cleared(p, "fool");
			p.Do("tap NextBtn", "wait 1");
			Assert.True(p.Printed("scene: st05"));
		}
	}

	[Fact]
	public void MeltingTheCostumeGivesTheEvilCode() {
		using (Play p = Start()) {
			p.Do("tap St04_Costume", "tap BtnTap", "tap BtnTap", "tap St04_Memo", "tap UpscreenCloseBtn", "tap BtnTap", "tap BtnTap",
				"tap St04_Steam", "tap BtnTap", "tap UpscreenCloseBtn", "tap St04_Costume", "tap BtnTap", "tap BtnTap", "tap Up_St04_Costume", "tap BtnTap", "wait 0.1", "tap Btn_Yes", "wait 1.5", "tap BtnTap", "tap BtnTap",
				"tap UpscreenCloseBtn", "tap LeftBtn", "tap LeftBtn", "tap St04_Box", "tap St04_Input")
				.Do(Code("403342")).Do("tap BtnTap").Do(Exit);
			Assert.True(p.Printed("item used: Item2"));
			Cleared(p, "evil");
		}
	}

	[Fact]
	public void IroningTheMiddleWigGivesTheGeniusCode() {
		using (Play p = Start()) {
			// The genius code 483957 differs from the fool code 403957 only in its second digit.
			p.Do("tap St04_Costume", "tap BtnTap", "tap BtnTap", "tap St04_Memo", "tap UpscreenCloseBtn", "tap BtnTap", "tap BtnTap",
				"tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg04_Mirror_02", "tap St04_Middle", "tap UpscreenCloseBtn", "tap RightBtn",
				"tap St04_Costume", "tap BtnTap", "tap BtnTap", "tap St04_Hair", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg04_Mirror_02", "tap Up_St04_Wig_02",
				"tap Up_St04_Wig_02", "tap UpscreenCloseBtn", "tap LeftBtn", "tap St04_Box", "tap St04_Input")
				.Do(Code("483957")).Do("tap BtnTap").Do(Exit);
			Assert.True(p.Printed("sprite Up_St04_Wig_02: st04_up_wig_02_02_back"));
			Cleared(p, "genius");
		}
	}

	[Fact]
	public void AWrongCodeShowsItsLineAndTheKeypadComesBack() {
		using (Play p = Start()) {
			// Delete tapped right after the wrong code is refused; once 1.5 seconds have passed it
			// is accepted, and the fool code then opens the lock.
			p.Do("tap LeftBtn", "tap LeftBtn", "tap St04_Box", "tap St04_Input").Do(Code("123456")).Do("tap InputDelete");
			Assert.True(p.Printed("say kii_cry: Wrong code. The lock stays shut."));
			Assert.True(p.Printed("tap InputDelete: not tappable now"));
			p.Do("wait 1.5", "tap InputDelete").Do(Code("403957"));
			Assert.True(p.Printed("say kii_happy: The lock opened!"));
		}
	}
}
