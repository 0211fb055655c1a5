// st05: the lockers with a keypad (fool 121, genius 857), the fogged mirror that is wiped or smashed
// with the wrench (evil), the rack shut by a handle that the scissors or a mirror shard cut, and the
// key that opens the door.
public class St05 : Stage {
	public St05() : base("st05", typeof(ManagerSt05)) {
	}

	protected override void StageTable() {
		Asset("serifu", "ManagerSt05.tsv");
		// The menu button is switched on when the opening is closed.
		Bind("BtnMenu", "MenuBtn");
		Untappable("MenuBtn");

		// The stage's own close-ups: the keypad and the items got.
		Panel("St05_Input", "item_st05_scissors", "item_st01_wrench", "item_st05_mirror", "item_st01_key");

		// Bg01: the open door, shown once the key is used.
		Under("Bg01", "Bg01_DoorOpen");
		Hidden("Bg01_DoorOpen");

		// Bg02: the rack is held shut by a handle; the key lies inside.
		Under("Bg02", "St05_Handle_Dummy");
		Under("Bg02_Rack", "St05_Handle", "St05_Key");
		Untappable("Up_Bg02_Rack", "St05_Handle_Dummy");
		Hidden("St05_Key");

		// Bg03: the person-shaped locker 05 and the locked locker 03 cover their doors until a code
		// lights their sign; the keypad sits on the lockers; scissors lie in both lockers.
		Under("Bg03_Locker", "St05_Locker_03", "St05_Locker_05", "St05_Input", "St05_Sign", "St05_Sign2");
		Under("Bg03_Locker_03", "St05_Scissors");
		Under("Bg03_Locker_05", "St05_Scissors");
		Bind("input.st05_input", "Bg03_Locker/St05_Input");
		Bind("fool.bg03_locker_05", "Bg03_Locker/Bg03_Locker_05");
		Bind("genius.bg03_locker_03", "Bg03_Locker/Bg03_Locker_03");
		Bind("fool.St05_Scissors", "Bg03_Locker_05/St05_Scissors");
		Bind("St05_Scissors2", "Bg03_Locker_03/St05_Scissors");
		Hidden("St05_Sign", "St05_Sign2");
		Untappable("Bg03_Locker/Bg03_Locker_03", "Bg03_Locker/Bg03_Locker_05", "Bg03_Locker_05/St05_Scissors");
		// The lamp's own sprites blink while it flashes.
		Bind("bg03_light", "Up_Bg03_Light");
		Bind("bg03_light_dummy", "Bg03_Light_Glow");

		// The keypad: ten digit keys, enter, delete, six digits shown, the open and error texts.
		Under("St05_Input", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07", "input_08",
			"input_09", "input_00", "InputEnter", "InputDelete", "Tenkey_Num01", "Tenkey_Num02", "Tenkey_Num03",
			"Tenkey_Num04", "Tenkey_Num05", "Tenkey_Num06", "Open_Text", "Error_Text");
		Array("input_obj", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07", "input_08",
			"input_09", "input_00");
		Array("num_sprt", "Tenkey_Num01", "Tenkey_Num02", "Tenkey_Num03", "Tenkey_Num04", "Tenkey_Num05", "Tenkey_Num06");
		Hidden("Tenkey_Num01", "Tenkey_Num02", "Tenkey_Num03", "Tenkey_Num04", "Tenkey_Num05", "Tenkey_Num06", "Open_Text",
			"Error_Text");

		// Bg04: the wrench, the fog on mirror 02 (wiped on its Touch area, or smashed), the number
		// seen in the flashes, and the shard that falls when the mirror breaks.
		Under("Bg04", "St05_Wrench", "St05_Mirror", "St05_Hint_Crash01_Dummy", "St05_Crash_Dummy", "St05_736_Dummy");
		Under("Bg04_Mirror_02", "Up_St05_Hint_Crash01", "Up_St05_Touch", "St05_Crash", "St05_736");
		Bind("st05_wrench_dummy", "St05_Wrench");
		Bind("item3", "St05_Mirror");
		Bind("hint_crash01", "Up_St05_Hint_Crash01");
		Bind("hint_crash01_dummy", "St05_Hint_Crash01_Dummy");
		Tag("Touch", "Up_St05_Touch");
		Hidden("St05_Mirror", "St05_Crash", "St05_Crash_Dummy", "St05_736", "St05_736_Dummy");
		Untappable("St05_Hint_Crash01_Dummy");

		// The yes/no choice on the text panel.
		Under("TextUp", "Btn_Yes", "Btn_No", "Text_Bg");
		Hidden("Btn_Yes", "Btn_No");
		Untappable("Text_Bg");
	}
}
