// st01: the first stage. A box with a keypad (5 -> fool, 3 -> genius), a wrench that smashes the
// boxes (evil), the prologue with the door and the memo, and the tutorial pages.
public class St01 : Stage {
	public St01() : base("st01", typeof(ManagerSt01)) {
	}

	protected override void StageTable() {
		Asset("serifu", "ManagerSt01.tsv");

		// The room: the open door and the memo of the prologue, a box in each of views 2-4 (whole,
		// broken, with a dummy key), the poster, the wrench and the hint.
		Under("Bg01", "Bg01_DoorOpen", "St01_DoorOpen", "St01_Memo");
		Under("Bg02", "St01_Box", "St01_Break", "St01_KeyDummy", "Bg02_Poster");
		Under("Bg03", "St01_Box", "St01_Break", "St01_KeyDummy", "St01_Wrench");
		Under("Bg04", "St01_Box", "St01_Break", "St01_KeyDummy", "St01_Hint");
		Array("box.st01_box", "Bg02/St01_Box", "Bg03/St01_Box", "Bg04/St01_Box");
		Array("box.st01_break", "Bg02/St01_Break", "Bg03/St01_Break", "Bg04/St01_Break");
		Array("evil.st01_key_dummy", "Bg02/St01_KeyDummy", "Bg03/St01_KeyDummy", "Bg04/St01_KeyDummy");
		Bind("prolo.St01_Memo", "Bg01/St01_Memo");

		// Close-ups: a tapped room object opens the panel of its name.
		Panel("St01_Box", "St01_Input", "St01_Memo", "St01_Hint", "Bg02_Poster", "St01_Break", "Tute", "item_st01_wrench", "item_st01_key");
		Under("TextUp", "TextBg", "Btn_Yes", "Btn_No");
		Under("St01_Box", "Up_St01_Box", "St01_Input", "St01_Key", "St01_Scorpion");
		Under("St01_Input", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter", "St01_Num_1", "St01_Num_2", "St01_Num_3", "St01_Num_4",
			"St01_Num_5", "St01_Num_6", "Open_Text", "Error_Text");
		Under("St01_Hint", "Up_St01_Wrench");
		Under("St01_Break", "St01_KeyDummy");
		Under("Tute", "Tuterial", "Tute_Next", "Tute_Close");
		Array("box.num_sprt", "St01_Num_1", "St01_Num_2", "St01_Num_3", "St01_Num_4", "St01_Num_5", "St01_Num_6");
		Array("box.input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Bind("obj.st01_input", "St01_Box/St01_Input");
		Bind("evil.St01_KeyDummy", "St01_Break/St01_KeyDummy");
		Bind("BtnMenu", "MenuBtn");

		Sprite("Up_St01_Box", "st01_up_box_01");
		Sprite("Tuterial", "tute_01");
		Hidden("Bg01/St01_Memo", "Bg02/St01_Break", "Bg03/St01_Break", "Bg04/St01_Break", "Bg02/St01_KeyDummy", "Bg03/St01_KeyDummy",
			"Bg04/St01_KeyDummy", "Btn_Yes", "Btn_No", "St01_Key", "St01_Scorpion", "St01_Num_1", "St01_Num_2", "St01_Num_3",
			"St01_Num_4", "St01_Num_5", "St01_Num_6", "Open_Text", "Error_Text");
		Untappable("Bg01_DoorOpen", "St01_DoorOpen", "Up_St01_Wrench", "MenuBtn");
	}
}
