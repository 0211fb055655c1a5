// Title: TitleManager and TitleManager2 on "Manager" (GameManager sends its GimmicAction there), the
// GameManager with the managers and UI objects it reads, the title's buttons, the overwrite
// question, the opening dialogue, the collection of endings with its six doors and the memo. The
// fade sprite FadeBg blocks the title's buttons while its collider is on (from the start while the
// cross-promotion panel shows, and while the collection is open); the panels' buttons lie above it,
// and the open collection, the memo and the overwrite question cover the title.
public class Title : SceneTable {
	public Title() : base("Title") {
	}

	protected override void Table() {
		Obj("Manager", typeof(TitleManager), typeof(TitleManager2));
		GameManagerParts();
		Obj("ActPackage", typeof(ActPackage));
		Obj("NGUI Root/FadeBg", typeof(UISprite));
		Asset("serifu", "TitleManager.tsv");

		// GameManager's part: one view, the text panel of the opening, the scene blocker.
		Names("Bg01", "Tk2d_Collider");
		Array("ScreenSet", "Bg01");
		Panel("TextUp");
		Array("upscreen_obj", "TextUp");
		Blocker("Tk2d_Collider");

		// The title and its panels.
		Under("NGUI Root/Title", "StartBtn", "SelectBtn", "ReviewBtn", "CollectionBtn", "NewGameBtn", "ContinueBtn", "MemoBtn");
		Under("NGUI Root/Overwrite", "YesBtn", "NoBtn");
		Under("NGUI Root/Memo", "MemoCloseBtn");
		Under("NGUI Root", "Opening", "Title/CloseBtn", "Collection/CollectionCloseBtn");
		string[] ranks = { "S", "A", "B", "C", "D", "E" };
		string[] doors = new string[6];
		for (int i = 0; i < 6; i++) {
			doors[i] = "RankDoor" + ranks[i];
			Obj("NGUI Root/Collection/" + doors[i], typeof(UISprite));
			Sprite(doors[i], "edlist_lock");
			Button(doors[i], "Manager.GoEnding" + ranks[i]);
		}
		Array("RankDoor", doors);
		for (int i = 1; i <= 10; i++) {
			Under("NGUI Root/Title", "Test" + i);
			Button("Test" + i, "Manager.test" + i);
		}
		Bind("closeButton", "CloseBtn");
		Inactive("Overwrite", "Collection", "Memo", "Opening", "MemoBtn", "CloseBtn");
		Untappable(doors);
		Alpha(0, "FadeBg");
		Blocker("FadeBg", "Overwrite", "Memo", "Collection");
		Depth(10, "FadeBg");
		Depth(15, "Collection");
		Depth(5, "Overwrite", "Memo");
		Depth(6, "YesBtn", "NoBtn", "MemoCloseBtn");
		Depth(20, "CloseBtn", "CollectionCloseBtn");
		Depth(20, doors);

		Inactive("BottomToolbar");

		Button("StartBtn", "Manager.GoStart");
		Button("SelectBtn", "Manager.GoSelect");
		Button("ReviewBtn", "Manager.GoReview");
		Button("CollectionBtn", "Manager.GoCollection", "Manager.PreCollectionBtn");
		Button("CloseBtn", "Manager.OnCloseBtn", "Manager.PreCloseBtn");
		Button("NewGameBtn", "Manager.PreStartBtn");
		Button("ContinueBtn", "Manager.PreContinue");
		Button("YesBtn", "Manager.PreYesBtn");
		Button("NoBtn", "Manager.PreNoBtn");
		Button("MemoBtn", "Manager.PreMemoBtn");
		Button("MemoCloseBtn", "Manager.PreMemoCloseBtn");
		Button("CollectionCloseBtn", "Manager.PreCollectionCloseBtn", "Manager.OnCloseBtn");
		Button("BtnTap", "Manager.SerifuChange");
		Button("UpscreenCloseBtn", "Manager.BackBtnAction");

		// StartBtn's script on the start button (its StartGame, which asks for the scene "1st", is sent
		// by name only), CapTest, and the title's effect that DestroyMyself leaves after 0.2 s.
		Obj("NGUI Root/Title/StartBtn", typeof(StartBtn));
		Obj("CapTest", typeof(CapTest));
		Obj("TitleEfect", typeof(TitleEfect), typeof(DestroyMyself));
	}
}
