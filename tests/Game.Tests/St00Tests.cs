/*
 * Tests of stage st00 played through Play: the intro and the timer, turning through the room's
 * four views, the common objects, the menu's pause, running out of time, and the fade with the
 * item bar. Checks look for printed lines, and a few read objects directly. FindLast is used where
 * only the latest line of a repeated kind counts.
 */
using UnityEngine;
using Xunit;

public class St00Tests {
	[Fact]
	public void LightGoesOffAndOnAndTheCountdownStartsAfterTheIntro() {
		using (Play p = new Play("st00")) {
			Assert.True(p.Printed("shown: Bg_Filter"));
			// A tap within the first 3 s prints that the button is not shown, and the filter stays
			// until 4 s in.
			p.Do("wait 3", "tap RightBtn");
			Assert.False(p.Printed("hidden: Bg_Filter"));
			Assert.True(p.Printed("tap RightBtn: not shown"));
			p.Do("wait 1");
			Assert.True(p.Printed("hidden: Bg_Filter"));
			// The timer label reads 59:59 once the filter is gone and 59:57 two seconds later.
			Assert.True(p.Printed("label TimerLabel: 59:59"));
			p.Do("wait 2");
			Assert.True(p.Printed("label TimerLabel: 59:57"));
		}
	}

	[Fact]
	public void LeftAndRightTurnTheRoomThroughItsFourViews() {
		using (Play p = new Play("st00")) {
			p.Do("wait 4", "tap RightBtn", "tap RightBtn", "tap RightBtn");
			Assert.True(p.Printed("view: Bg04"));
			p.Do("tap RightBtn");
			// FindLast is needed because earlier view lines would also match Printed. Four right
			// taps wrap from Bg04 back to Bg01, and a left tap wraps back to Bg04.
			Assert.Equal("view: Bg01", p.Lines.FindLast(l => l.StartsWith("view: ")));
			p.Do("tap LeftBtn");
			Assert.Equal("view: Bg04", p.Lines.FindLast(l => l.StartsWith("view: ")));
		}
	}

	[Fact]
	public void CommonObjectsPlayTheirLinesOpenTheirPanelsAndSwitchTheLights() {
		using (Play p = new Play("st00")) {
			p.Do("wait 4", "tap Bg01_Phone");
			Assert.True(p.Printed("say kii_normal: The phone has no dial tone. Nobody is on the line."));
			Assert.True(p.Printed("panel opened: Bg01_Phone"));
			p.Do("tap UpscreenCloseBtn", "tap Bg01_Switch", "tap Bg01_Chair");
			Assert.True(p.Printed("panel closed: Bg01_Phone"));
			// After one switch tap the chair gives the too-dark line; the switch is tapped again
			// before the rack.
			Assert.True(p.Printed("say kii_confuse: It's too dark to see anything. I should turn the light on first."));
			p.Do("tap UpscreenCloseBtn", "tap Bg01_Switch", "tap RightBtn", "tap Bg02_Rack", "tap Up_Bg02_Rack");
			Assert.True(p.Printed("sprite Up_Bg02_Rack: bg02_up_rack_02"));
			p.Do("tap UpscreenCloseBtn", "tap RightBtn", "tap Bg03_Locker", "tap Bg03_Locker_05", "tap UpscreenCloseBtn");
			// Closing the inner locker view leaves the locker's opening as the last panel line, so
			// that close prints no panel close for the locker.
			Assert.Equal("panel opened: Bg03_Locker", p.Lines.FindLast(l => l.StartsWith("panel ")));
			p.Do("tap UpscreenCloseBtn", "tap Bg03_Curtain_Right_Close", "tap Bg03_Light", "tap Up_Bg03_Light");
			Assert.True(p.Printed("shown: Bg03_Curtain_Right_Open"));
			Assert.True(p.Printed("shown: Bg03_Light_Glow"));
			// Two taps on the same switch first show the glow, then hide it.
			p.Do("tap UpscreenCloseBtn", "tap RightBtn", "tap Bg04_Mirror_03", "tap Up_Bg04_Switch_03", "tap Up_Bg04_Switch_03");
			Assert.True(p.Printed("shown: Bg04_LightGlow03"));
			Assert.True(p.Printed("hidden: Bg04_LightGlow03"));
		}
	}

	[Fact]
	public void TheMenuPausesTheTimerAndShowsItAndClosingResumes() {
		using (Play p = new Play("st00")) {
			p.Do("wait 4", "tap MenuBtn", "wait 3");
			Assert.True(p.Printed("label TimerMenuLabel: 59:59"));
			// The open menu holds the main timer: it does not reach 59:58 within three seconds,
			// while the menu's own label shows 59:59.
			Assert.False(p.Printed("label TimerLabel: 59:58"));
			// Do returns the Play, so this checks the line the tap printed: with the menu open,
			// Tk2d_Collider blocks the room.
			Assert.True(p.Do("tap Bg01_Switch").Printed("tap Bg01_Switch: blocked by Tk2d_Collider"));
			p.Do("tap MenuClose", "wait 1");
			Assert.True(p.Printed("label TimerLabel: 59:58"));
		}
	}

	[Fact]
	public void TimeRunningOutShowsTheGameOverLineAndThenTheTimeOverObject() {
		// Play saves 3.5 as a float because it contains a dot. Eight seconds cover the intro and
		// the rest of the countdown.
		using (Play p = new Play("st00", "timer=3.5")) {
			p.Do("wait 8");
			Assert.True(p.Printed("say kii_despair: Time is up. I couldn't escape in time..."));
			Assert.Equal("00:00", GameObject.Find("TimerLabel").GetComponent<UILabel>().text);
			p.Do("tap UpscreenCloseBtn");
			Assert.True(p.Printed("shown: TimeOver"));
		}
	}

	[Fact]
	public void TheStageFadesInBehindTheBlockerAndTheItemBarKeepsTheOrderGot() {
		using (Play p = new Play("st00")) {
			// At 0.5 s the fade still covers the stage, and Tk2d_Collider takes the tap.
			p.Do("wait 0.5", "tap Bg01_Switch");
			Assert.True(p.Printed("tap Bg01_Switch: blocked by Tk2d_Collider"));
			UISprite fade = GameObject.Find("Fade").GetComponent<UISprite>();
			Assert.True(fade.enabled && fade.color.a > 0.5f);
			p.Do("wait 1.5");
			Assert.False(fade.enabled);
			Assert.Equal(0f, fade.color.a);
			ItemManager im = Session.Find<ItemManager>();
			im.ItemGet(2, "item_b");
			im.ItemGet(5, "item_e");
			// Getting item 2 twice and then using it once leaves only Item5 and item_e, so a
			// repeated get leaves no second entry behind.
			im.ItemGet(2, "item_b");
			im.UseItemViewDisable(2);
			Assert.Equal(new[] { "Item5" }, im.item_state.ToArray());
			Assert.Equal(new[] { "item_e" }, im.ItemBar());
		}
	}
}
