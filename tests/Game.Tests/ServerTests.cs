/*
 * Tests of what the game sends to the server process that Server starts once for the whole run,
 * and of what it shows from the replies. Count reads Server.Lines under the lock because a
 * background thread appends the server's output to it.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests {
	private static int Count(string line) {
		lock (Server.Lines) {
			return Server.Lines.Count(l => l == line);
		}
	}

	[Fact]
	public void ClearingAStageLogsItsNumberToTheServer() {
		using (Play p = new Play("st01")) {
			// Lines lasts for the whole run, so the test compares counts before and after instead
			// of just looking for the line.
			int before = Count("log clearstage=1");
			p.Do("wait 1");
			p.Do(Enumerable.Repeat("tap BtnTap", 23).ToArray());
			p.Do("tap UpscreenCloseBtn", "tap Tute_Close", "wait 1", "tap RightBtn", "tap St01_Box", "tap St01_Input", "tap input_03",
				"tap InputEnter", "tap BtnTap", "tap St01_Key", "tap BtnTap", "tap UpscreenCloseBtn", "tap LeftBtn", "tap Bg01_Door01",
				"tap BtnTap", "tap BtnTap", "tap UpscreenCloseBtn", "tap Bg01_DoorOpen", "wait 7", "tap BtnClear");
			// The server's output arrives on another thread, so the count is polled for up to a
			// second.
			Assert.True(SpinWait.SpinUntil(() => Count("log clearstage=1") > before, 1000));
		}
	}

	[Fact]
	public void TheShareButtonPostsTheScoreAndOpensTheServersTextEscaped() {
		using (Play p = new Play("st00", "MyScore=7")) {
			p.Do("wait 4", "tap MenuBtn", "tap MenuTwitter");
			Assert.True(Server.Printed("twitter point=7"));
			// Spaces are expected as "+", the form-style escape.
			Assert.True(p.Printed("open url: https://twitter.com/intent/tweet?&text=I+escaped+from+room+7+of+10!"));
		}
	}

	[Fact]
	public void TheHintButtonLoadsTheStagesHintAndClosingHidesItAndBringsTheRectangleBack() {
		using (Play p = new Play("st07")) {
			p.Do("wait 4", "tap BtnTap", "tap UpscreenCloseBtn", "tap MenuBtn", "tap MenuHint");
			WebViewObject web = Session.Find<WebViewObject>();
			Assert.Equal("http://game-server.example/prison/hint.php?os=android&stage=7&adenable=adon&answer=on", web.url);
			Assert.Contains("Hint for stage 7", web.page);
			// margins[1] is the top margin, since SetMargins takes left, top, right, bottom. It
			// must match HintWebView's private top.
			Assert.Equal(100, web.margins[1]);
			Assert.Equal(100, typeof(HintWebView).GetField("top", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Session.Find<HintWebView>()));
			Assert.True(web.visible && GameObject.Find("HintWebView/frame") != null);
			Assert.False(Singleton<AdManager>.Instance.Rectangle);
			p.Do("tap HintClose");
			Assert.False(web.visible || GameObject.Find("HintWebView/frame") != null);
			Assert.True(Singleton<AdManager>.Instance.Rectangle);
		}
	}
}
