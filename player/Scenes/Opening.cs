// Opening: the Opening script, its bottom toolbar (shown one frame after the start) with the close
// button that goes on to st01, and the dialogue objects it holds.
public class OpeningScene : SceneTable {
	public OpeningScene() : base("Opening") {
	}

	protected override void Table() {
		Obj("Opening", typeof(Opening));
		Under("NGUI Root", "BtnTap", "UpScreenCloseBtn", "BottomToolbarAnchor/CloseBtn");
		Obj("NGUI Root/TextLabel", typeof(UILabel));
		Inactive("BottomToolbarAnchor");
		Button("BtnTap", "Opening.TapAction");
		Button("CloseBtn", "Opening.CloseAction");
	}
}
