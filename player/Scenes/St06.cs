// st06: the dressing room. A keypad on the lockers (531246, the note on the rack -> fool, locker 4;
// 216453, under the paint of the costume's badge -> genius, locker 3), smashing the lock with the
// costume's helmet (evil, locker 3), the magazine and the cotton and remover that clean the helmet
// and its badge, and the key in the opened locker for the door.
public class St06 : Stage {
	public St06() : base("st06", typeof(ManagerSt06)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St06.tsv");

		// The room: the open door of the intro, the rack's note and the dressing table's cotton and
		// remover as seen from afar.
		Under("Bg01", "Bg01_DoorOpen");
		Under("Bg02", "St06_Hint01_Dummy");
		Under("Bg04", "St06_Cotton_Rev_Dummy");

		// Close-ups: the keypad, the magazine and the item screens. The lockers panel holds the
		// keypad (St06_Input, which opens the keypad panel of its name), the lock and the signs;
		// locker 3 and locker 4 each hold a key named St06_Key.
		Panel("St06_Input", "St06_Magazine", "item_st06_met01", "item_st06_batch_01", "item_st06_remover", "item_st06_cotton",
			"item_st06_met02", "item_st06_batch_02", "item_st01_key");
		Under("TextUp", "TextBg", "Btn_Yes", "Btn_No");
		Under("Bg02_Rack", "St06_Hint01", "St06_Costume");
		Under("Bg03_Locker", "St06_Input", "St06_Lock", "St06_Break", "St06_Sign_Fool", "St06_Sign2", "St06_Sign_Genius");
		Under("Bg03_Locker_03", "St06_Key");
		Under("Bg03_Locker_04", "St06_Key", "St06_Filter");
		Under("Bg04_Mirror_01", "St06_Magazine");
		Under("Bg04_Mirror_02", "St06_Cotton_Rev");
		Under("St06_Magazine", "Up_St06_Magazine");
		Under("St06_Input", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter", "St06_Num_1", "St06_Num_2", "St06_Num_3", "St06_Num_4",
			"St06_Num_5", "St06_Num_6", "Open_Text", "Error_Text");
		// The items' close-ups: the cotton soaks up the remover, which cleans the helmet and the badge.
		Under("item_st06_cotton", "Up_St06_Cotton", "St06_Mask");
		Under("item_st06_met01", "Up_St06_Met01");
		Under("item_st06_batch_01", "Up_St06_Batch01");

		Array("pass.display", "St06_Num_1", "St06_Num_2", "St06_Num_3", "St06_Num_4", "St06_Num_5", "St06_Num_6");
		Array("pass.tenkey", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Array("input.num_sprt", "St06_Num_1", "St06_Num_2", "St06_Num_3", "St06_Num_4", "St06_Num_5", "St06_Num_6");
		Array("input.input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Bind("pass.sprt", "Bg03_Locker/St06_Input");
		Bind("input.st06_input", "Bg03_Locker/St06_Input");
		Bind("com.bg03_locker_03", "Bg03_Locker/Bg03_Locker_03");
		Bind("fool.bg03_locker_04", "Bg03_Locker/Bg03_Locker_04");
		Bind("com.St06_Key", "Bg03_Locker_04/St06_Key");
		Bind("com.St06_Key2", "Bg03_Locker_03/St06_Key");
		Bind("fool.st06_sign", "St06_Sign_Fool");
		Bind("genius.st06_sign", "St06_Sign_Genius");
		Bind("select.text_bg", "TextBg");
		Bind("BtnMenu", "MenuBtn");

		Sprite("Up_St06_Magazine", "st06_up_magazine01");
		Hidden("St06_Costume", "St06_Break", "St06_Sign_Fool", "St06_Sign2", "St06_Sign_Genius", "St06_Filter", "Btn_Yes", "Btn_No",
			"St06_Num_1", "St06_Num_2", "St06_Num_3", "St06_Num_4", "St06_Num_5", "St06_Num_6", "Open_Text", "Error_Text", "St06_Mask");
		Untappable("Bg01_DoorOpen", "Bg03_Locker/Bg03_Locker_03", "Bg03_Locker/Bg03_Locker_04", "Bg03_Locker_04/St06_Key",
			"St06_Hint01_Dummy", "St06_Cotton_Rev_Dummy", "MenuBtn");
	}
}
