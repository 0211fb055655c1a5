// StageSelect: the StageSelect script, 25 stage buttons (each with its clear mark), locked (clear
// and untappable) until Start unlocks them, the fade sprite that blocks taps while fading out, and
// the home button.
public class StageSelectScene : SceneTable {
	public StageSelectScene() : base("StageSelect") {
	}

	protected override void Table() {
		Obj("StageSelect", typeof(StageSelect));
		Obj("NGUI Root/Fade_SS", typeof(UISprite));
		Under("NGUI Root", "HomeBtn");
		string[] stages = new string[25];
		string[] clears = new string[25];
		for (int i = 0; i < 25; i++) {
			string nn = (i + 1).ToString("00");
			stages[i] = "Stage" + nn;
			clears[i] = "StageClear" + nn;
			Obj("NGUI Root/" + stages[i], typeof(UISprite));
			Obj("NGUI Root/" + stages[i] + "/" + clears[i], typeof(UISprite));
			Button(stages[i], "StageSelect.GoStage" + nn);
		}
		Array("StageObj", stages);
		Array("StageActive", stages);
		Array("StageActiveClear", clears);
		Alpha(0, stages);
		Alpha(0, clears);
		Untappable(stages);
		Alpha(0, "Fade_SS");
		Untappable("Fade_SS");
		Blocker("Fade_SS");
		Button("HomeBtn", "StageSelect.GoHome");

		// BarManager places the bottom bar and the ad views from the nend banner (on the bottom edge);
		// here it does not send the banner's height to the tool area.
		BarManagerParts();
		Obj("NGUI Root/BottomBar");
	}
}
