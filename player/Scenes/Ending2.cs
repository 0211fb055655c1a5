// Ending2 (no code loads it; it is started by name): the Ending2 script, its two characters with
// their faces (each body starts hidden and is shown or hidden by each step) and a tap button over
// the screen that runs the next step.
public class Ending2Scene : SceneTable {
	public Ending2Scene() : base("Ending2") {
	}

	protected override void Table() {
		Obj("Ending2", typeof(Ending2));
		Under("NGUI Root/Characters", "Fooko_Base", "Fooko_Base/Fooko_Face", "HooChan_Base", "HooChan_Base/HooChan_Face");
		Under("NGUI Root", "BtnTap");
		Inactive("Fooko_Base", "HooChan_Base");
		Button("BtnTap", "Ending2.tapaction2");
	}
}
