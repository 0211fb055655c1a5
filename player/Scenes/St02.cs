// st02: a box with a keypad (1218 red -> fool, smoke and the key; 8420 green -> genius, the key), the
// whiteboard hint scrubbed with the eraser, the cup filled at the pot, the hairpin bent in the hot
// water that picks the door's lock (evil), and the hanger steamed at the sink.
public class St02 : Stage {
	public St02() : base("st02", typeof(ManagerSt02)) {
	}

	protected override void StageTable() {
		Asset("ManagerSt02.serifu", "ManagerSt02.tsv");

		// The room: the open door, the box, the whiteboard with the eraser and the hint seen from
		// afar, the hanger, and the pictures of the cup and the hairpin.
		Under("Bg01", "Bg01_DoorOpen");
		Under("Bg02", "St02_Box", "St02_Cup_Dummy");
		Under("Bg03", "St02_WhiteBoard", "St02_HintDummy_01", "St02_Eraser_Dummy", "St02_Hunger");
		Under("Bg04", "St02_Hairpin_Dummy");
		Array("box.st02_box", "Bg02/St02_Box");

		// Close-ups: a tapped room object opens the panel of its name; the item close-ups the code opens.
		Panel("St02_Box", "St02_Input", "St02_WhiteBoard", "St02_Hunger", "item_st02_eraser", "item_st02_cup", "item_st02_cup2",
			"item_st02_hairpin", "item_st02_hairpin02", "item_st02_hunger", "item_st02_hunger2", "item_st01_key");
		Under("TextUp", "TextBg", "Btn_Yes", "Btn_No");
		Under("St02_Box", "Up_St02_Box", "St02_Input", "St02_Key", "St02_Gusout", "St02_Gus");
		Under("St02_Input", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter", "St02_Num_1", "St02_Num_2", "St02_Num_3", "St02_Num_4",
			"St02_Num_5", "St02_Num_6", "Open_Text", "Error_Text");
		Under("St02_WhiteBoard", "Up_St02_WhiteBoard", "St02_Hint_01");
		Obj("St02_WhiteBoard/Item2", typeof(tk2dSprite));
		Under("St02_Hunger", "Up_St02_Hunger");
		Under("Bg02_Drink", "Item4", "St02_Pot");
		Under("Bg04_Mirror_02", "St02_Hairpin");
		Under("Bg04_Wash", "Bg04_Faucet", "St02_HungerDummy", "Yuge_Sprt");
		Under("item_st02_hairpin", "Up_St02_Hairpin");
		Under("item_st02_cup", "Up_St02_Cup");
		Under("item_st02_cup2", "Up_St02_Cup2");
		Array("box.num_sprt", "St02_Num_1", "St02_Num_2", "St02_Num_3", "St02_Num_4", "St02_Num_5", "St02_Num_6");
		Array("box.input_obj", "input_00", "input_01", "input_02", "input_03", "input_04", "input_05", "input_06", "input_07",
			"input_08", "input_09", "InputDelete", "InputEnter");
		Bind("obj.st02_input", "St02_Box/St02_Input");
		Bind("obj.St02_Hunger", "Bg03/St02_Hunger");
		Bind("St02_Gus_anim", "St02_Gus");
		Bind("BtnMenu", "MenuBtn");
		// The hint is scrubbed by a touch that stays on the whiteboard's close-up.
		Tag("Touch", "Up_St02_WhiteBoard");

		Sprite("Up_St02_Box", "st01_up_box_01");
		Sprite("Item2", "item_st02_eraser");
		Sprite("Item4", "item_st02_cup");
		// The hint starts clear: scrubbing fades it in.
		Alpha(0, "St02_Hint_01", "St02_HintDummy_01");
		Hidden("Btn_Yes", "Btn_No", "St02_Key", "St02_Gusout", "St02_Gus", "St02_Num_1", "St02_Num_2", "St02_Num_3", "St02_Num_4",
			"St02_Num_5", "St02_Num_6", "Open_Text", "Error_Text", "St02_HungerDummy", "Yuge_Sprt");
		// The cup can be taken once the hint is scrubbed; the hanger's close-up once it is taken.
		Untappable("Bg01_DoorOpen", "Item4", "Up_St02_Hunger", "TextBg", "Up_St02_Box", "St02_Hint_01", "St02_HintDummy_01",
			"St02_Eraser_Dummy", "St02_Cup_Dummy", "St02_Hairpin_Dummy", "MenuBtn");
		// The hairpin's close-up shows it only once it is taken.
		Unseen("Up_St02_Hairpin");
	}
}
