/*
 * Checks the all-clear stage st11, which starts from saved preferences. The theory covers the rank
 * and bar counts derived from the ten saved routes. The fact covers the timed door, dialogue and
 * summary that lead to the Ending scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class St11Tests {
	/// <summary>Routes of stages 1-10 as letters: g genius, f fool, e evil, - not saved (counts as fool).</summary>
	[Theory]
	[InlineData("ggggggffee", "S", 6, 2, 2)]
	[InlineData("ggggg-----", "A", 5, 5, 0)]
	[InlineData("ggfffffffe", "B", 2, 7, 1)]
	[InlineData("ggggeeeeff", "C", 4, 2, 4)]
	[InlineData("ggffffeeee", "D", 2, 4, 4)]
	[InlineData("eeeeeeeeee", "E", 0, 0, 10)]
	public void TheRankAndTheBarsFollowTheSavedRoutes(string routes, string rank, int genius, int fool, int evil) {
		List<string> saved = new List<string>();
		for (int i = 0; i < 10; i++) {
			// A '-' saves nothing, so "ggggg-----" stores only rank1 to rank5, and the five
			// unsaved stages count toward the fool bar.
			if (routes[i] != '-') {
				saved.Add("rank" + (i + 1) + "=" + (routes[i] == 'g' ? "genius" : routes[i] == 'f' ? "fool" : "evil"));
			}
		}
		using (Play p = new Play("st11", saved.ToArray())) {
			ManagerSt11 m = Session.Find<ManagerSt11>();
			Assert.Equal(rank, PlayerPrefs.GetString("AllClearRank"));
			Assert.True(p.Printed("sprite Ending_Rank: all_rank_" + rank.ToLower()));
			// Counts the lit sprites of each bar, in the order genius, fool, evil.
			Assert.Equal(new[] { genius, fool, evil }, new[] { Lit(m.Genius_Bar), Lit(m.Fool_Bar), Lit(m.Evil_Bar) });
		}
	}

	private static int Lit(UISprite[] bars) {
		return System.Array.FindAll(bars, b => b.enabled).Length;
	}

	[Fact]
	public void TheDoorOpensTheDialoguePlaysAndItsLastLineLeadsToTheSummaryAndTheEnding() {
		using (Play p = new Play("st11", "rank1=fool", "rank2=evil", "timer=1234.5")) {
			// 1234.5 seconds is 20 minutes 34.5 seconds, shown with the fraction dropped as 20:34.
			Assert.True(p.Printed("label All_ClearTime: 20:34"));
			Assert.Equal("yes", PlayerPrefs.GetString("AllClear"));
			// EP must appear between 3.4 and 3.5 seconds after the scene starts.
			p.Do("wait 3.4");
			Assert.False(p.Printed("shown: EP"));
			p.Do("wait 0.1");
			Assert.True(p.Printed("shown: EP") && p.Printed("hidden: Black"));
			Assert.Equal("Door_Animation", GameObject.Find("EP").GetComponent<Animation>().playing);
			// After 5.9 more seconds the white overlay is fully opaque, but the text panel only
			// opens 0.1 seconds later.
			p.Do("wait 5.9");
			Assert.True(GameObject.Find("EP_White").GetComponent<tk2dSprite>().color.a >= 1f);
			Assert.False(p.Printed("panel opened: TextUp"));
			p.Do("wait 0.1", "tap UpscreenCloseBtn");
			Assert.True(p.Printed("say kii_surprise: The last door is open. White light is pouring in!"));
			Assert.True(p.Printed("tap UpscreenCloseBtn: not shown"));
			p.Do("tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn", "wait 0.4");
			Assert.True(p.Printed("say kii_decision: That's the end of it. Let's look back on how I got out."));
			// The summary must not be up 0.4 seconds after the last line; 0.1 seconds later the
			// ending button works.
			Assert.Null(GameObject.Find("AllClear"));
			p.Do("wait 0.1", "tap EndingBtn", "wait 0.5");
			Assert.True(p.Printed("scene: Ending"));
		}
	}
}
