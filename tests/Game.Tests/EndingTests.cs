/*
 * Tests that drive the Ending and Ending2 scenes through Play. Each starts a fresh session with
 * its saved values, sends wait and tap commands, and then checks saved prefs, scene objects, the
 * loaded level and the lines the session printed. Four tests begin with PlayThrough, which takes
 * the saved rank's ending to its close button. The other four work from the scene's start and time
 * their taps with waits. ReportSubject is the shared tail of both expected mail subjects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests {
	/// <summary>
	/// Already percent-escaped; the mail tests append it to their own escaped prefix and compare
	/// the whole printed URL line.
	/// </summary>
	private const string ReportSubject = "%ef%bc%9a%e4%b8%8d%e5%85%b7%e5%90%88%e5%a0%b1%e5%91%8aver101";

	/// <summary>Plays the saved rank's ending past its last line and taps its close button.</summary>
	private static void PlayThrough(Play p) {
		p.Do("wait 0.1");
		p.Do(Enumerable.Repeat("tap BtnTap", 10).ToArray());
		p.Do("tap UpscreenCloseBtn");
	}

	[Theory]
	[InlineData("S", 0, 10)]
	[InlineData("A", 11, 20)]
	[InlineData("B", 21, 30)]
	[InlineData("C", 31, 40)]
	[InlineData("D", 41, 50)]
	[InlineData("E", 51, 60)]
	public void TheSavedRankPicksItsEndingWhoseCloseShowsTheReviewGuide(string rank, int first, int end) {
		using (Play p = new Play("Ending", "AllClearRank=" + rank)) {
			PlayThrough(p);
			Assert.Equal("yes", PlayerPrefs.GetString("Rank" + rank));
			// The string is read as its characters, so exactly one of RankS to RankE may exist
			// after the ending.
			Assert.Single("SABCDE", r => PlayerPrefs.HasKey("Rank" + r));
			Assert.Equal("Ending_" + rank, GameObject.Find("ed_route").GetComponent<UISprite>().spriteName);
			TextList s = Session.Find<EndingManager>().serifu;
			Assert.Equal("End", s.data[end].character);
			// Every "say " line is counted, not only these, so an extra or a missing line fails
			// the test.
			Assert.Equal(end - first, p.Lines.Count(l => l.StartsWith("say ")));
			for (int i = first; i < end; i++) {
				Assert.True(p.Printed("say " + s.data[i].character + ": " + s.data[i].Text));
			}
			Assert.NotNull(GameObject.Find("ReviewGuide"));
		}
	}

	[Fact]
	public void InEndingModeTheCloseButtonGoesHome() {
		// With EndingMode on, the close skips the review guide and returns to Title half a second
		// later.
		using (Play p = new Play("Ending", "AllClearRank=A", "EndingMode=on")) {
			PlayThrough(p);
			Assert.Null(GameObject.Find("ReviewGuide"));
			p.Do("wait 0.5");
			Assert.Equal("Title", p.Level);
		}
	}

	[Fact]
	public void TheGuideOpensTheStoreAndTheMailWithTheEscapedSubject() {
		using (Play p = new Play("Ending", "AllClearRank=B")) {
			PlayThrough(p);
			p.Do("tap GuideReviewBtn", "tap GuideReportBtn");
			Assert.True(p.Printed("open url: http://store.example/review"));
			// ReviewFin is 1 once the review button is tapped; the report button then opens the
			// mail.
			Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
			Assert.True(p.Printed("open url: mailto:bugreport@mail.example?subject=%e3%82%a2%e3%82%a4%e3%83%89%e3%83%ab" + ReportSubject));
		}
	}

	[Fact]
	public void RestartDeletesTheRanksAndTheSaveAndLoadsSt01() {
		// Play saves 100.5 as a float because it contains a dot, 10 as an int, and genius and evil
		// as strings. Restart must delete all four keys and keep RankE.
		using (Play p = new Play("Ending", "AllClearRank=E", "rank1=genius", "rank10=evil", "save=10", "timer=100.5")) {
			PlayThrough(p);
			p.Do("tap RestartBtn");
			Assert.Equal("st01", p.Level);
			Assert.False(PlayerPrefs.HasKey("rank1") || PlayerPrefs.HasKey("rank10") || PlayerPrefs.HasKey("save") || PlayerPrefs.HasKey("timer"));
			Assert.Equal("yes", PlayerPrefs.GetString("RankE"));
		}
	}

	[Fact]
	public void EndingFadesInThenItsToolbarsCloseFadesInTheLogoAndTheResultButtons() {
		using (Play p = new Play("Ending")) {
			Assert.True(p.Printed("ad: nend banner hidden") && p.Printed("ad: icon hidden"));
			// At 2.9 s the close button is not shown yet and its tap is ignored. By 3.0 s the fade
			// has cleared, while the logo is still transparent.
			p.Do("wait 2.9", "tap CloseBtn", "wait 0.1");
			Assert.True(p.Printed("tap CloseBtn: not shown"));
			Assert.True(GameObject.Find("FadeBlack").GetComponent<UISprite>().color.a <= 0f);
			UI2DSprite logo = GameObject.Find("End_Logo").GetComponent<UI2DSprite>();
			Assert.Equal(0f, logo.color.a);
			// The close tap at 3.0 s works. 2.8 s later both bars are gone but the result buttons
			// are not there yet; by 3.0 s the logo is opaque and the result buttons appear.
			p.Do("tap CloseBtn", "wait 2.8");
			Assert.Null(GameObject.Find("BottomToolbarAnchor"));
			Assert.Null(GameObject.Find("ResultBottunAnchor"));
			p.Do("wait 0.2");
			Assert.True(logo.color.a >= 1f);
			Assert.NotNull(GameObject.Find("ResultBottunAnchor"));
		}
	}

	[Theory]
	[InlineData("HomeBtn", null)]
	[InlineData("ReviewBtn", "open url: http://review.example/app")]
	[InlineData("ResultHomeBtn", null)]
	[InlineData("ResultReviewBtn", "open url: http://review.example/app")]
	[InlineData("ResultReportBtn", "open url: mailto:support@mail.example?subject=Room%20West" + ReportSubject)]
	public void ToolbarAndResultButtonsGoHomeOrOpenTheStoreOrTheMail(string button, string line) {
		using (Play p = new Play("Ending")) {
			// At 3.1 s the close button answers, as it does at 3.0 s above. The result buttons
			// also need the close tap and a further 3.1 s.
			p.Do("wait 3.1");
			if (button.StartsWith("Result")) {
				p.Do("tap CloseBtn", "wait 3.1");
			}
			p.Do("tap " + button);
			// A null line marks a home button, which loads Title; the other buttons stay in Ending
			// and must print their URL.
			Assert.Equal(line == null ? "Title" : "Ending", p.Level);
			Assert.True(line == null || p.Printed(line));
			// Only the Review buttons set ReviewFin, and only the Result buttons play the tap
			// sound.
			Assert.Equal(button.Contains("Review"), PlayerPrefs.GetInt("ReviewFin") == 1);
			Assert.Equal(button.StartsWith("Result"), p.Printed("sound: btn_tap"));
		}
	}

	[Theory]
	[InlineData("Fooko_Base", "ふー子")]
	[InlineData("Heeko_Base", "へー子")]
	[InlineData("Hoochan_Base", "ほーちゃん")]
	[InlineData("Devil_Base", "ファミー")]
	[InlineData("DevilSt01_Base", "ぬいぐるみ?")]
	[InlineData("PumpkinMan_Base", "ジャック")]
	[InlineData("Kii_Base", "魔女")]
	public void CharaNameChangeNamesTheKnownCastAndLeavesTheLabelForOthers(string cast, string name) {
		using (Play p = new Play("Ending")) {
			// In every case Witch_Base is tapped first, then the cast member whose name the label
			// must show.
			p.Do("tap Witch_Base", "tap " + cast);
			Assert.Equal(name, GameObject.Find("NameLabel").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void Ending2ShowsAStepAfterTwoSecondsThenOneATapAndTheNinthHidesBoth() {
		using (Play p = new Play("Ending2")) {
			Ending2 e = Session.Find<Ending2>();
			// Step i shows Fooko on even i and HooChan on odd i, with faces[i] on that character's
			// face. For i = 3, HooChan alone shows face_hoochan_surprise.
			string[] faces = { "fooko_surprise", "hoochan_surprise", "fooko_trouble", "hoochan_surprise", "fooko_trouble",
				"hoochan_surprise", "fooko_happy", "hoochan_smile" };
			p.Do("wait 1.9");
			Assert.False(e.Fooko_Base.gameObject.activeSelf || e.HooChan_Base.gameObject.activeSelf);
			p.Do("wait 0.2");
			for (int i = 0; i < 8; i++) {
				// Step 0 appears on its own, between 1.9 s and 2.1 s, so it takes the show command
				// instead of a tap.
				p.Do(i == 0 ? "show" : "tap BtnTap");
				Assert.Equal(i % 2 == 0, e.Fooko_Base.gameObject.activeSelf);
				Assert.Equal(i % 2 == 1, e.HooChan_Base.gameObject.activeSelf);
				Assert.Equal("face_" + faces[i], (i % 2 == 0 ? e.Fooko_Face : e.HooChan_Face).spriteName);
			}
			// The tap after step 7 hides both characters. Later taps print nothing, so the line
			// count stays the same.
			p.Do("tap BtnTap");
			Assert.False(e.Fooko_Base.gameObject.activeSelf || e.HooChan_Base.gameObject.activeSelf);
			int n = p.Lines.Count;
			p.Do("tap BtnTap", "tap BtnTap");
			Assert.Equal(n, p.Lines.Count);
		}
	}
}
