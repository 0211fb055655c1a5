// st09: the door's five-digit keypad (74259 -> fool and its spider, 12859 -> evil, 61459 ->
// genius), the magazine in the mirror cabinet, the umbrella's paper with the yes/no choice, the
// third locker's three-digit keypad (593) and its note, and the lamp, curtain and mirror in the dark.
public class St09 : Stage {
	public St09() : base("st09", typeof(ManagerSt09)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St09.tsv");

		// The room: the keypad door (it opens the panel of its name), the open door behind it and the
		// curtain's hint.
		Under("Bg01", "St09_Door", "Bg01_DoorOpen");
		Under("Bg03", "St09_Hint_03");

		// Close-ups: the door with its spider, the two keypads, the magazine, the umbrella, the paper,
		// the note got and the opened note. The locker holds the second keypad, the mirror cabinet the
		// magazine, the third locker the note.
		Panel("St09_Door", "St09_Input_01", "St09_Input_02", "St09_Magazine", "St09_Umbrella", "St09_Paper_Open", "item_st09_note",
			"St09_Open_Note");
		Under("St09_Door", "St09_Input_01", "St09_Spider");
		Under("St09_Input_01", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter", "St09_Num_1", "St09_Num_2", "St09_Num_3", "St09_Num_4",
			"St09_Num_5", "St09_Num_6", "Open_Text", "Error_Text");
		Under("Bg03_Locker", "St09_Input_02", "St09_ClearSign");
		Under("St09_Input_02", "lock_00", "lock_01", "lock_02", "lock_03", "lock_04", "lock_05", "lock_06", "lock_07", "lock_08",
			"lock_09", "lockdelete", "lockenter", "St09_LockNum_1", "St09_LockNum_2", "St09_LockNum_3", "St09_LockNum_4",
			"St09_LockNum_5", "St09_LockNum_6", "Lock_Open_Text", "Lock_Error_Text");
		Under("Bg03_Locker_03", "St09_Note");
		Under("item_st09_note", "Up_St09_Note");
		Under("Bg04_Mirror_02", "St09_Magazine");
		Under("St09_Magazine", "magazine_01", "magazine_01/Up_St09_Magazine", "magazine_02");
		Under("St09_Umbrella", "St09_Paper");
		Under("St09_Paper_Open", "Up_St09_Paper");
		Under("TextUp", "Text_Bg", "Btn_Yes", "Btn_No");

		Array("input_01.num_sprt", "St09_Num_1", "St09_Num_2", "St09_Num_3", "St09_Num_4", "St09_Num_5", "St09_Num_6");
		Array("input_01.input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Array("input_02.num_sprt", "St09_LockNum_1", "St09_LockNum_2", "St09_LockNum_3", "St09_LockNum_4", "St09_LockNum_5",
			"St09_LockNum_6");
		Array("input_02.input_obj", "lock_00", "lock_01", "lock_02", "lock_03", "lock_04", "lock_05", "lock_06", "lock_07", "lock_08",
			"lock_09", "lockdelete", "lockenter");
		Bind("input_01.st09_input", "St09_Door/St09_Input_01");
		Bind("input_01.open_text", "Open_Text");
		Bind("input_01.error_text", "Error_Text");
		Bind("input_02.st09_input", "Bg03_Locker/St09_Input_02");
		Bind("input_02.open_text", "Lock_Open_Text");
		Bind("input_02.error_text", "Lock_Error_Text");
		Bind("door.St09_Door", "Bg01/St09_Door");
		Bind("com.Bg03_Locker_03", "Bg03_Locker/Bg03_Locker_03");
		Bind("com.bg03_curtain_Left", "Bg03_Curtain_Left_Close");
		Bind("BtnMenu", "MenuBtn");

		Sprite("Up_St09_Paper", "st09_paper_01");
		Alpha(0, "Text_Bg");
		Inactive("magazine_02");
		Hidden("Bg01_DoorOpen", "St09_Hint_03", "St09_ClearSign", "Btn_Yes", "Btn_No", "St09_Num_1", "St09_Num_2", "St09_Num_3",
			"St09_Num_4", "St09_Num_5", "St09_Num_6", "Open_Text", "Error_Text", "St09_LockNum_1", "St09_LockNum_2", "St09_LockNum_3",
			"St09_LockNum_4", "St09_LockNum_5", "St09_LockNum_6", "Lock_Open_Text", "Lock_Error_Text");
		// The third locker opens only with the code; the menu waits for the intro's end.
		Untappable("Bg03_Locker/Bg03_Locker_03", "Text_Bg", "MenuBtn");
	}
}
