/*
 * Drives the Title, Opening and StageSelect scenes through scripted taps and timed waits. Loaded
 * accepts a scene line in any letter case, and it counts the load error for St12 as success
 * because the game has no such scene. Most title tests tap CloseBtn first; until then, a menu tap
 * is blocked by FadeBg.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleTests {
	/// <summary>The scene loaded, or, for a scene the game doesn't have, its load was asked for.</summary>
	private static bool Loaded(Play p, string level) {
		// Only St12 has the error fallback, so any other scene that never loaded returns false.
		return p.Lines.Exists(l => l.Equals("scene: " + level, StringComparison.OrdinalIgnoreCase)
			|| (level == "St12" && l.StartsWith("error: Level 'St12' (-1)")));
	}

	[Theory]
	[InlineData("StartBtn", "Opening")]
	[InlineData("SelectBtn", "StageSelect")]
	public void StartAndSelectFadeOutAndLoadTheirScene(string button, string scene) {
		using (Play p = new Play("Title")) {
			Assert.True(p.Printed("scene: Title"));
			Assert.True(p.Printed("ad: banner 下段バナー shown"));
			p.Do("tap " + button);
			Assert.True(p.Printed("tap " + button + ": blocked by FadeBg"));
			// Start and Select fade out first: the scene is still Title after 1.5 seconds and has
			// changed 0.6 seconds later.
			p.Do("tap CloseBtn", "tap " + button, "wait 1.5");
			Assert.Equal("Title", p.Level);
			p.Do("wait 0.6");
			Assert.Equal(scene, p.Level);
		}
	}

	[Theory]
	[InlineData("", "http://store.example/review")]
	[InlineData("http://store.example/app", "http://store.example/app")]
	public void ReviewOpensTheStoreAndSavesReviewFin(string saved, string url) {
		// With no saved reviewurl the built-in store address opens; a saved one is opened as
		// given.
		using (Play p = saved.Length == 0 ? new Play("Title") : new Play("Title", "reviewurl=" + saved)) {
			p.Do("tap CloseBtn", "tap ReviewBtn");
			Assert.True(p.Printed("open url: " + url));
			Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		}
	}

	[Fact]
	public void TheOpenCollectionCoversTheTitleAndTheClosedPanelsButtonIsGone() {
		using (Play p = new Play("Title")) {
			// While Collection is open, SelectBtn is blocked and the panel's CloseBtn is gone, so
			// the title stays loaded.
			p.Do("tap CloseBtn", "tap CollectionBtn", "tap CloseBtn", "tap SelectBtn", "wait 1.5");
			Assert.NotNull(GameObject.Find("Collection"));
			Assert.True(p.Printed("tap CloseBtn: not shown"));
			Assert.True(p.Printed("tap SelectBtn: blocked by Collection"));
			Assert.Equal("Title", p.Level);
			p.Do("tap CollectionCloseBtn", "tap ReviewBtn");
			Assert.Null(GameObject.Find("Collection"));
			Assert.Equal(3, p.Lines.FindAll(l => l == "ad: cross-promotion panel closed").Count);
			Assert.True(p.Printed("open url: http://store.example/review"));
		}
	}

	[Theory]
	[InlineData("no", "tap MemoBtn: not shown")]
	[InlineData("yes", "tap StartBtn: blocked by Memo")]
	public void MemoOpensOnlyAfterAllClear(string allClear, string line) {
		using (Play p = new Play("Title", "AllClear=" + allClear)) {
			p.Do("tap CloseBtn", "tap MemoBtn", "tap StartBtn");
			Assert.True(p.Printed(line));
			Assert.Equal(allClear == "yes", GameObject.Find("Memo") != null);
			p.Do("tap MemoCloseBtn");
			Assert.Null(GameObject.Find("Memo"));
		}
	}

	[Fact]
	public void NewGameAsksThenWipesProgressAndItsOpeningEndsInSt01() {
		// Choosing No leaves every saved key in place. Yes deletes rank1, rank10, save and timer,
		// keeps RankS and resets the timer to 3600 seconds.
		using (Play p = new Play("Title", "rank1=fool", "rank10=evil", "save=3", "timer=100.5", "RankS=yes")) {
			p.Do("tap CloseBtn", "tap NewGameBtn", "tap NoBtn");
			Assert.Null(GameObject.Find("Overwrite"));
			Assert.Equal(3, PlayerPrefs.GetInt("save"));
			p.Do("tap NewGameBtn", "tap YesBtn");
			Assert.True(p.Printed("panel opened: TextUp"));
			Assert.False(PlayerPrefs.HasKey("rank1") || PlayerPrefs.HasKey("rank10") || PlayerPrefs.HasKey("save") || PlayerPrefs.HasKey("timer"));
			Assert.Equal("yes", PlayerPrefs.GetString("RankS"));
			Assert.Equal(3600f, Session.Find<SubManager>().timer);
			// After six lines the close button is not shown yet; one more line is needed before it
			// works.
			p.Do("tap BtnTap", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn");
			Assert.True(p.Printed("tap UpscreenCloseBtn: not shown"));
			p.Do("tap BtnTap", "tap UpscreenCloseBtn", "wait 0.1");
			Assert.True(p.Printed("say kii_normal: So it starts with the first room."));
			Assert.True(Loaded(p, "St01"));
		}
	}

	[Theory]
	[InlineData(-1, "St01")]
	[InlineData(3, "St04")]
	[InlineData(10, "St10")]
	[InlineData(11, "St12")]
	public void ContinueLoadsTheStageAfterTheSave(int save, string level) {
		// No save starts St01 and save 3 starts St04. Save 10 starts St10, while save 11 asks for
		// St12, which fails and leaves Title loaded.
		using (Play p = save < 0 ? new Play("Title") : new Play("Title", "save=" + save)) {
			p.Do("tap CloseBtn", "tap ContinueBtn", "wait 0.1");
			Assert.True(Loaded(p, level));
			if (save == 11) {
				Assert.Equal("Title", p.Level);
			}
		}
	}

	[Theory]
	[InlineData("S", "A")]
	[InlineData("E", "S")]
	public void AnUnlockedDoorReplaysItsEnding(string rank, string locked) {
		// Tapping a locked door reports it as not tappable. The unlocked door stores its rank and
		// sets EndingMode to on before loading Ending.
		using (Play p = new Play("Title", "Rank" + rank + "=yes")) {
			p.Do("tap CloseBtn", "tap CollectionBtn", "tap RankDoor" + locked, "tap RankDoor" + rank, "wait 0.6");
			Assert.True(p.Printed("tap RankDoor" + locked + ": not tappable now"));
			Assert.Equal(rank, PlayerPrefs.GetString("AllClearRank"));
			Assert.Equal("on", PlayerPrefs.GetString("EndingMode"));
			Assert.True(Loaded(p, "Ending"));
		}
	}

	[Fact]
	public void BackFromAnEndingTheTitleReopensTheCollection() {
		// With EndingMode on, the title reopens Collection at once and resets the mode to off.
		using (Play p = new Play("Title", "EndingMode=on")) {
			Assert.NotNull(GameObject.Find("Collection"));
			Assert.Equal("off", PlayerPrefs.GetString("EndingMode"));
			Assert.True(p.Printed("music: title"));
		}
	}

	[Theory]
	[InlineData(1)]
	[InlineData(10)]
	public void TestButtonsLoadTheirStage(int n) {
		using (Play p = new Play("Title")) {
			p.Do("tap CloseBtn", "tap Test" + n, "wait 0.1");
			// n.ToString("00") gives st01 or st10, which Loaded matches to the scene name in any
			// case.
			Assert.True(Loaded(p, "st" + n.ToString("00")));
		}
	}

	[Fact]
	public void OpeningShowsItsToolbarAFrameLateAndItsCloseButtonGoesToSt01() {
		using (Play p = new Play("Opening")) {
			Assert.True(p.Printed("ad: nend banner hidden") && p.Printed("ad: icon hidden"));
			// CloseBtn is tapped twice and one of the taps finds it not shown. The scene is still
			// Opening at 2.9 seconds and loads St01 0.2 seconds later.
			p.Do("tap CloseBtn", "tap CloseBtn", "wait 2.9");
			Assert.True(p.Printed("tap CloseBtn: not shown"));
			Assert.Null(GameObject.Find("BottomToolbarAnchor"));
			Assert.Equal("Opening", p.Level);
			p.Do("wait 0.2");
			Assert.True(Loaded(p, "St01"));
		}
	}

	[Theory]
	[InlineData(1)]
	[InlineData(10)]
	public void StageSelectUnlocksTenStagesAndEachFadesIntoItsStage(int n) {
		// StageNo10=10 makes all ten stage icons fully opaque, while Stage11 is still refused.
		using (Play p = new Play("StageSelect", "StageNo10=10")) {
			for (int i = 1; i <= 10; i++) {
				Assert.Equal(1f, GameObject.Find("Stage" + i.ToString("00")).GetComponent<UISprite>().color.a);
			}
			// Once a stage is chosen, Fade_SS blocks further taps, and the stage loads between 0.8
			// and 1.0 seconds later.
			p.Do("tap Stage11", "tap Stage" + n.ToString("00"), "tap Stage02", "wait 0.8");
			Assert.True(p.Printed("tap Stage11: not tappable now"));
			Assert.True(p.Printed("tap Stage02: blocked by Fade_SS"));
			Assert.Equal("StageSelect", p.Level);
			p.Do("wait 0.2");
			Assert.True(Loaded(p, "St" + n.ToString("00")));
		}
	}

	[Fact]
	public void StageSelectHomeLoadsTheTitle() {
		using (Play p = new Play("StageSelect")) {
			// Home loads the Title with no wait.
			p.Do("tap HomeBtn");
			Assert.Equal("Title", p.Level);
		}
	}
}
