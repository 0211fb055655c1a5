// st07: the phone and its number pad, the three-symbol lock, the cans and the water, the steamer
// and the poster, the stage's own light switch, the blower and the yes/no choice.
public class St07 : Stage {
	public St07() : base("st07", typeof(ManagerSt07)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St07.tsv");

		// The room: the stage's switch stands in for the common one, which would skip Item3.
		Under("Bg01", "St07_Switch", "St07_Input", "Bg01_DoorOpen");
		Under("Bg02", "St07_Steamer", "St07_Steam", "Bg02_Poster", "St07_Poster");
		Under("Bg03", "St07_Light", "St07_Light_Dummy");
		Under("Bg04", "St07_Blower", "St07_Hint", "St07_Light_Dumian");
		Hidden("Bg01_Switch", "Bg01_DoorOpen", "Bg02/St07_Poster", "St07_Steam", "St07_Hint", "St07_Light_Dumian");
		Untappable("St07_Light_Dummy");

		// Close-ups: the number pad, the lock, the blower, the posters and the items got.
		Panel("St07_Number", "St07_Input", "St07_Blower", "Bg02_Poster", "St07_Poster", "item_st07_water", "item_st07_poster",
			"item_st07_light");
		Under("Bg01_Phone", "St07_Number");
		Under("St07_Number", "InputNum_01", "InputNum_02", "InputNum_03", "InputNum_04", "InputNum_05", "InputNum_06", "InputNum_07",
			"InputNum_08", "InputNum_09", "InputStar", "InputSharp", "InputCall");
		Array("sprt", "InputNum_01", "InputNum_02", "InputNum_03", "InputNum_04", "InputNum_05", "InputNum_06", "InputNum_07",
			"InputNum_08", "InputNum_09", "InputStar", "InputSharp", "InputCall");
		Unseen("InputNum_01", "InputNum_02", "InputNum_03", "InputNum_04", "InputNum_05", "InputNum_06", "InputNum_07", "InputNum_08",
			"InputNum_09", "InputStar", "InputSharp", "InputCall");
		Under("St07_Input", "Up_St07_Input", "St07_Seald", "St07_Mark01", "St07_Mark02", "St07_Mark03", "St07_OpenText", "St07_ErrorText");
		Array("st07_mark", "St07_Mark01", "St07_Mark02", "St07_Mark03");
		Array("input.obj", "St07_Mark01", "St07_Mark02", "St07_Mark03");
		Length("input.num", 3);
		Sprite("St07_Mark01", "st07_mark_01");
		Sprite("St07_Mark02", "st07_mark_01");
		Sprite("St07_Mark03", "st07_mark_01");
		Inactive("St07_Mark01", "St07_Mark02", "St07_Mark03");
		Hidden("St07_OpenText", "St07_ErrorText");
		Under("St07_Blower", "Up_St07_Blower");
		Under("St07_Poster", "St07_Corner");
		Under("Bg02_Drink", "St07_Swiap", "St07_Can01", "St07_Can02", "St07_Can03", "St07_CanDummy01", "St07_CanDummy02",
			"St07_CanDummy03", "St07_Water");
		Array("swipe.can", "St07_Can01", "St07_Can02", "St07_Can03");
		Array("swipe.can_dummy", "St07_CanDummy01", "St07_CanDummy02", "St07_CanDummy03");
		Untappable("St07_Can01", "St07_Can02", "St07_Can03", "St07_Water");
		Hidden("St07_CanDummy01", "St07_CanDummy02", "St07_CanDummy03");
		Under("TextUp", "Btn_Yes", "Btn_No", "Text_Bg");
		Hidden("Btn_Yes", "Btn_No");
		Untappable("Text_Bg");
		Obj("NGUI Root/Flash", typeof(UISprite));
		Disabled("Flash");

		// Fields whose object is the room's one, or is not named like the field.
		Bind("com.st07_Input", "Bg01/St07_Input");
		Bind("com.St07_Blower", "Bg04/St07_Blower");
		Bind("genius.bg02_poster", "Bg02/Bg02_Poster");
		Bind("genius.st07_poster", "Bg02/St07_Poster");
		Bind("number.st07_number", "Bg01_Phone/St07_Number");
		Bind("swipe.obj", "St07_Swiap");
		Bind("open_text", "St07_OpenText");
		Bind("error_text", "St07_ErrorText");
		Bind("BtnMenu", "MenuBtn");
	}
}
