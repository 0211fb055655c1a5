using UnityEngine;
using Xunit;

public class St00Tests {
	[Fact]
	public void LightGoesOffAndOnAndTheCountdownStartsAfterTheIntro() {
		using (Play p = new Play("st00")) {
			Assert.True(p.Printed("shown: Bg_Filter"));
			p.Do("wait 3");
			Assert.False(p.Printed("hidden: Bg_Filter"));
			p.Do("tap RightBtn");
			Assert.True(p.Printed("tap RightBtn: not shown"));
			p.Do("wait 1");
			Assert.True(p.Printed("hidden: Bg_Filter"));
			Assert.True(p.Printed("label TimerLabel: 59:59"));
			p.Do("wait 2");
			Assert.True(p.Printed("label TimerLabel: 59:57"));
		}
	}
}
