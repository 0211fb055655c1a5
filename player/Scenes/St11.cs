// st11: the all-clear finale. A black screen, the door that opens at 3.5 s, the white that fades in
// and the closing dialogue; closing it fades to the all-clear summary: the time left, one bar per
// stage's route in three rows, the rank and the button to the ending.
public class St11 : Stage {
	public St11() : base("st11", typeof(ManagerSt11)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St11.tsv");

		// The closing sequence: the door with its animation, the white over it and the black
		// that hides the room until the door opens; the room is never played, so the black's
		// collider keeps its objects from being tapped for the whole stage.
		Obj("EP", typeof(UnityEngine.Animation));
		Obj("EP/EP_White", typeof(tk2dSprite));
		Obj("Black", typeof(tk2dSprite));
		Bind("EP_Anim", "EP");
		Inactive("EP");
		Alpha(0f, "EP_White");
		Untappable("EP", "EP_White");
		Blocker("Black");

		// The all-clear summary: the time left, the rank, the ending button and a bar per route.
		Under("NGUI Root/AllClear", "All_ClearTime", "Ending_Rank", "EndingBtn");
		Obj("NGUI Root/AllClear/All_ClearTime", typeof(UILabel));
		Obj("NGUI Root/AllClear/Ending_Rank", typeof(UISprite));
		Obj("NGUI Root/AllClear/EndingBtn", typeof(UISprite));
		string[] rows = { "Fool", "Evil", "Genius" };
		foreach (string row in rows) {
			string[] bars = new string[10];
			for (int i = 0; i < 10; i++) {
				bars[i] = row + "_Bar_" + (i + 1).ToString("00");
				Obj("NGUI Root/AllClear/" + bars[i], typeof(UISprite));
			}
			Array(row + "_Bar", bars);
			Disabled(bars);
		}
		Button("EndingBtn", "BtnManager.GoEnding");
	}
}
