// st04: the dressing room. A six-digit lock box (fool, evil and genius codes), a balloon that
// carries the fool's key off, a costume stand with a memo, a steamer and a hair iron, wigs on the
// mirrors, a poster, and the door that the key opens.
public class St04 : Stage {
	public St04() : base("st04", typeof(ManagerSt04)) {
	}

	protected override void StageTable() {
		Asset("ManagerSt04.serifu", "ManagerSt04.tsv");
		Bind("BtnMenu", "MenuBtn");
		Obj("NGUI Root/Flash", typeof(UISprite));
		Disabled("Flash");

		// The room: the door that opens, the costume stand, the poster, the box and the balloons.
		Under("Bg01", "Bg01_DoorOpen", "St04_Costume", "St04_Steam_Dummy", "St04_Hair_Dummy");
		Under("Bg02", "Bg02_Poster");
		Under("Bg03", "St04_Box", "St04_Balloon", "St04_Balloon_01", "St04_Balloon_02", "St04_Balloon_03");
		Under("Bg04", "St04_Wig_02");
		Obj("Bg03/St04_Balloon", typeof(UnityEngine.Animation));
		Bind("balloon_anim", "Bg03/St04_Balloon");
		Bind("steam_dummy", "St04_Steam_Dummy");
		Bind("hair_dummy", "St04_Hair_Dummy");
		Bind("dummy_wid", "St04_Wig_02");
		Array("st04_box", "Bg03/St04_Box");
		Array("st04_balloon2", "St04_Balloon_01", "St04_Balloon_02", "St04_Balloon_03");

		// Close-ups: the box with its keypad, the costume stand and its memo, the poster, the items.
		Panel("St04_Box", "St04_Input", "St04_Costume", "St04_Memo", "Bg02_Poster", "item_st01_key", "item_st04_steam", "item_st04_hair");
		Under("St04_Box", "Up_St04_Box", "St04_Input", "St04_Key");
		Under("St04_Input", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07", "input_08",
			"input_09", "InputEnter", "InputDelete", "Up_St04_Num_01", "Up_St04_Num_02", "Up_St04_Num_03", "Up_St04_Num_04",
			"Up_St04_Num_05", "Up_St04_Num_06", "Up_St04_Open", "Up_St04_Error");
		Under("St04_Costume", "Up_St04_Costume", "St04_Memo", "St04_Steam", "St04_Hair", "St04_Melt");
		Under("TextUp", "Btn_Yes", "Btn_No", "Up_St04_Select");
		Under("Bg04_Mirror_01", "Up_St04_Wig_01");
		Under("Bg04_Mirror_02", "Up_St04_Wig_02", "St04_Middle");
		Under("Bg04_Mirror_03", "Up_St04_Wig_03");
		Bind("box.st04_input", "St04_Box/St04_Input");
		Bind("box.st01_key", "St04_Key");
		Bind("open_text", "Up_St04_Open");
		Bind("error_text", "Up_St04_Error");
		Bind("text_bg", "Up_St04_Select");
		Array("num_sprt", "Up_St04_Num_01", "Up_St04_Num_02", "Up_St04_Num_03", "Up_St04_Num_04", "Up_St04_Num_05", "Up_St04_Num_06");
		Array("input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07", "input_08",
			"input_09", "InputEnter", "InputDelete");
		Array("w_sprt", "Up_St04_Wig_01", "Up_St04_Wig_02", "Up_St04_Wig_03");

		// Starting looks and states: what the code shows or makes tappable later starts hidden.
		Sprite("Up_St04_Box", "st01_up_box_01");
		Sprite("St04_Key", "item_st01_key");
		Sprite("Up_St04_Wig_01", "st04_up_wig_01_front");
		Sprite("Up_St04_Wig_02", "st04_up_wig_02_01_front");
		Sprite("Up_St04_Wig_03", "st04_up_wig_03_front");
		Sprite("St04_Wig_02", "st04_wig_02_01");
		Hidden("Bg01_DoorOpen", "St04_Key", "Btn_Yes", "Btn_No", "Up_St04_Num_01", "Up_St04_Num_02", "Up_St04_Num_03", "Up_St04_Num_04",
			"Up_St04_Num_05", "Up_St04_Num_06", "Up_St04_Open", "Up_St04_Error");
		Untappable("MenuBtn", "St04_Middle", "St04_Melt", "Up_St04_Select", "St04_Steam_Dummy", "St04_Hair_Dummy", "St04_Wig_02", "Up_St04_Box");
	}
}
