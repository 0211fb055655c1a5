// st08: the TV room. The TV rack's keypad (259 -> fool, or evil once the TV is smashed; 250 ->
// genius) and its other side with the key, the reflector behind the TV with its screws, power
// button, lamp, hint and ghost, the TV's close-up with the yes/no choice, the remote, the locker's
// screwdriver, the water bottle, the tablet with its camera and memo apps, and the locker's pin.
public class St08 : Stage {
	public St08() : base("st08", typeof(ManagerSt08)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St08.tsv");

		// The room: the door opened by the key, the reflector (it opens the panel of its name), the
		// smashed TV, the bottles set as a lens, the hint and the dummies of the water and tablet.
		Under("Bg01", "Bg01_DoorOpen");
		Under("Bg02", "St08_Reflector", "St08_Tv", "St08_Bottle01", "St08_Bottle02", "St08_Hint_Dummy", "St08_Water_Dummy");
		Under("Bg03", "St08_Pin");
		Under("Bg04", "St08_Tablet_Dummy");

		// Close-ups: the keypad, the reflector, the TV, the memo app, the camera's view and the
		// items got. The rack holds the keypad (St08_Input, which opens the keypad panel of its name),
		// the remote and, on its other side, the key.
		Panel("St08_Input", "St08_Reflector", "Bg02_TV", "St08_App_Memo", "camera", "item_st07_water", "item_st08_driver",
			"item_st08_tablet", "item_st01_key");
		Under("TextUp", "Text_Bg", "Btn_Yes", "Btn_No");
		Under("Bg02_Rack", "St08_Input", "St08_Controller", "St08_Key", "St10_Line_Dummy");
		Under("Bg02_Drink", "St08_Water");
		Under("Bg03_Locker_03", "St08_Driver");
		Under("Bg04_Mirror_02", "St08_Tablet");
		Under("Bg02_TV", "Up_St08_Tv");
		Under("St08_Reflector", "Up_St08_Reflector", "St08_Screw_01", "St08_Screw_02", "St08_Screw_03", "St08_Power", "St08_Lamp",
			"St08_Hint", "St08_Ghost");
		Under("item_st08_tablet", "Up_St08_Tablet", "St08_App_Camera", "St08_App_Memo");
		Under("St08_Input", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter", "St08_Num_1", "St08_Num_2", "St08_Num_3", "St08_Num_4",
			"St08_Num_5", "St08_Num_6", "Open_Text", "Error_Text");

		Array("fool.st08_screw", "St08_Screw_01", "St08_Screw_02", "St08_Screw_03");
		Array("genius.st08_water_dummy", "St08_Bottle01", "St08_Bottle02");
		Array("input.num_sprt", "St08_Num_1", "St08_Num_2", "St08_Num_3", "St08_Num_4", "St08_Num_5", "St08_Num_6");
		Array("input.input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Bind("input.st08_input", "Bg02_Rack/St08_Input");
		Bind("fool.st08_reflector", "Bg02/St08_Reflector");
		Bind("evil.Bg02_TV", "Bg02/Bg02_TV");
		Bind("com.item4", "St08_Key");
		Bind("BtnMenu", "MenuBtn");

		Sprite("St08_Lamp", "st08_off");
		Hidden("Bg01_DoorOpen", "St08_Tv", "St08_Bottle01", "St08_Bottle02", "St08_Hint_Dummy", "St08_Key", "St08_Hint", "St08_Ghost",
			"Btn_Yes", "Btn_No", "St08_Num_1", "St08_Num_2", "St08_Num_3", "St08_Num_4", "St08_Num_5", "St08_Num_6", "Open_Text",
			"Error_Text");
		// The rack turns only once a code is right; the menu waits for the intro's end.
		Untappable("Up_Bg02_Rack", "St10_Line_Dummy", "Text_Bg", "St08_Water_Dummy", "St08_Tablet_Dummy", "MenuBtn");
	}
}
