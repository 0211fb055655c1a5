// Ending: three scripts share the scene. EndingManager on "Manager" (GameManager sends its
// GimmicAction there) plays the saved rank's ending with the GameManager's dialogue UI; its close
// button shows the review guide (review, report, restart) or goes home in EndingMode. Ending fades
// in from black, then shows its toolbar (close, home, review); close fades in the end logo and
// shows the result buttons, which are ResultManager's (home, review, report). Ending's own text
// window holds its name label and the cast, whose buttons pass their names to CharaNameChange as
// NGUI's On Click passes a parameter.
public class EndingScene : SceneTable {
	public EndingScene() : base("Ending") {
	}

	protected override void Table() {
		Obj("Manager", typeof(EndingManager));
		Obj("Ending", typeof(Ending));
		Obj("ResultManager", typeof(ResultManager));
		GameManagerParts();
		Asset("EndingManager.serifu", "EndingManager.tsv");

		// GameManager's part: one view and the scene blocker (no room to tap here).
		Names("Bg01", "Tk2d_Collider");
		Array("ScreenSet", "Bg01");

		// EndingManager: the rank's picture, the dialogue with its tap and close buttons, the
		// review guide.
		Obj("NGUI Root/FadeBlack", typeof(UISprite));
		Obj("NGUI Root/End_Logo", typeof(UI2DSprite));
		Under("NGUI Root", "EndingText", "ed_route");
		Under("NGUI Root/ReviewGuide", "GuideReviewBtn", "GuideReportBtn", "RestartBtn");
		Array("uibtn", "LeftBtn", "RightBtn");
		Bind("Review_obj", "ReviewGuide");

		// Ending's toolbar, its text window with the cast, and the result buttons.
		Under("NGUI Root/BottomToolbarAnchor", "CloseBtn", "HomeBtn", "ReviewBtn");
		Under("NGUI Root/ResultBottunAnchor", "ResultHomeBtn", "ResultReviewBtn", "ResultReportBtn");
		Under("NGUI Root/EndWindow", "TextLabel", "NameLabel", "EndBtnTap", "EndCloseBtn");
		Bind("Ending.BtnTap", "EndBtnTap");
		Bind("Ending.UpScreenCloseBtn", "EndCloseBtn");
		foreach (string c in new[] { "Fooko_Base", "Heeko_Base", "Hoochan_Base", "Witch_Base", "Devil_Base", "DevilSt01_Base",
			"PumpkinMan_Base", "Kii_Base" }) {
			Under("NGUI Root/EndWindow/Cast", c);
			Button(c, "Ending.CharaNameChange(" + c + ")");
		}

		Inactive("EndingText", "ReviewGuide", "BottomToolbarAnchor", "ResultBottunAnchor");
		// RouteSelect switches the dialogue buttons' widgets on.
		Disabled("BtnTap", "UpscreenCloseBtn");
		Alpha(0, "End_Logo");

		Button("BtnTap", "Manager.SerifuChange");
		Button("UpscreenCloseBtn", "Manager.BackBtnAction");
		Button("GuideReviewBtn", "Manager.GoReview");
		Button("GuideReportBtn", "Manager.GoReport");
		Button("RestartBtn", "Manager.PreStartBtn");
		Button("EndBtnTap", "Ending.TapAction");
		Button("CloseBtn", "Ending.CloseAction");
		Button("HomeBtn", "Ending.GoHome");
		Button("ReviewBtn", "Ending.GoReview");
		Button("ResultHomeBtn", "ResultManager.GoHome");
		Button("ResultReviewBtn", "ResultManager.GoReview");
		Button("ResultReportBtn", "ResultManager.GoReport");
	}
}
