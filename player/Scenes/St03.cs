// st03: the gum in the snacks, the rubber hand in the sink, the tape on the mirror and the door
// with its mail slot; the yes/no choices on the text panel.
public class St03 : Stage {
	public St03() : base("st03", typeof(ManagerSt03)) {
	}

	protected override void StageTable() {
		Asset("ManagerSt03.serifu", "ManagerSt03.tsv");

		// The room: the open door, and the pictures of the gum, the hand and the tape seen from afar.
		Under("Bg01", "Bg01_DoorOpen");
		Under("Bg02", "gum_dummy");
		Under("Bg03", "tape_dummy");
		Under("Bg04", "hand_dummy");

		// The things in the common close-ups, and the item close-ups they lead to.
		Under("Bg02_Snack", "St03_Gum");
		Under("Bg03_Mirror", "St03_Tape");
		Under("Bg04_Wash", "St03_Hand");
		Panel("item_st03_gum", "item_st03_hand", "item_st03_hand2", "item_st03_hand3", "item_st03_tape");
		Under("item_st03_hand", "Up_St03_Hand");
		Under("TextUp", "TextBg", "Btn_Yes", "Btn_No");
		Under("NGUI Root", "Flash");

		Hidden("Bg01_DoorOpen", "Btn_Yes", "Btn_No");
		Untappable("TextBg");
		Disabled("Flash");
		// The menu button takes taps only once the opening dialogue is closed.
		Bind("BtnMenu", "MenuBtn");
		Untappable("MenuBtn");
	}
}
