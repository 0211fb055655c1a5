// What every stage scene (st00-st11) holds: the managers, the four views of the room with their
// common objects and close-up panels, the UI (tool bars, dialogue, menu, result and joint screens)
// and its buttons. A stage's own table adds its manager on "Manager", its objects and its dialogue.
using System;

public abstract class Stage : SceneTable {
	private readonly Type manager;

	protected Stage(string name, Type manager) : base(name) {
		this.manager = manager;
	}

	/// <summary>The stage's own part of the table.</summary>
	protected abstract void StageTable();

	protected override void Table() {
		Obj("Manager", manager);
		GameManagerParts();
		Obj("ClearObj", typeof(ClearObj));
		Asset("SerifuBase", "SerifuBase.tsv");

		// The room: four views and their common objects.
		View("Bg01", "Bg02", "Bg03", "Bg04");
		Array("ScreenSet", "Bg01", "Bg02", "Bg03", "Bg04");
		Under("Bg01", "Bg01_Switch", "Bg01_Door01", "Bg01_Door02", "Bg01_Phone", "Bg01_Umbrella", "Bg01_DustBox", "Bg01_Chair");
		Under("Bg02", "Bg02_Drink", "Bg02_Snack", "Bg02_Clock", "Bg02_TV", "Bg02_Rack");
		Under("Bg03", "Bg03_Locker", "Bg03_Curtain_Left_Open", "Bg03_Curtain_Right_Open", "Bg03_Curtain_Left_Close",
			"Bg03_Curtain_Right_Close", "Bg03_Mirror", "Bg03_Hunger", "Bg03_Light", "Bg03_Light_Glow");
		Under("Bg04", "Bg04_Mirror_01", "Bg04_Mirror_02", "Bg04_Mirror_03", "Bg04_Chair", "Bg04_Wash", "Bg04_Faucet",
			"Bg04_LightGlow01", "Bg04_LightGlow02", "Bg04_LightGlow03");
		Obj("Bg_Filter", typeof(UnityEngine.SpriteRenderer));
		Names("UpScreen_Filter", "TimeOver", "Tk2d_Collider");

		// Close-ups: the text panel, and one panel for each room object that has its own close-up.
		Panel("TextUp", "Bg01_Phone", "Bg01_DustBox", "Bg02_Drink", "Bg02_Snack", "Bg02_Clock", "Bg02_Rack", "Bg03_Locker",
			"Bg03_Locker_01", "Bg03_Locker_02", "Bg03_Locker_03", "Bg03_Locker_04", "Bg03_Locker_05", "Bg03_Locker_06",
			"Bg03_Mirror", "Bg03_Light", "Bg04_Mirror_01", "Bg04_Mirror_02", "Bg04_Mirror_03", "Bg04_Wash", "Bg04_Faucet");
		Under("Bg02_Rack", "Up_Bg02_Rack");
		Under("Bg03_Locker", "Bg03_Locker_01", "Bg03_Locker_02", "Bg03_Locker_03", "Bg03_Locker_04", "Bg03_Locker_05", "Bg03_Locker_06");
		Under("Bg03_Light", "Up_Bg03_Light");
		Under("Bg04_Mirror_01", "Up_Bg04_Switch_01");
		Under("Bg04_Mirror_02", "Up_Bg04_Switch_02");
		Under("Bg04_Mirror_03", "Up_Bg04_Switch_03");

		// SubManager's common room parts, as its CommonFind names them.
		Array("Bg03_Curtain", "Bg03_Curtain_Left_Open", "Bg03_Curtain_Right_Open", "Bg03_Curtain_Left_Close", "Bg03_Curtain_Right_Close");
		Array("Up_Bg04_Switch", "Up_Bg04_Switch_01", "Up_Bg04_Switch_02", "Up_Bg04_Switch_03");
		Array("Bg04_LightGlow", "Bg04_LightGlow01", "Bg04_LightGlow02", "Bg04_LightGlow03");
		Length("bg04_Light_flg", 3);
		Bind("TimeOver_Obj", "TimeOver");
		Hidden("Bg_Filter", "UpScreen_Filter", "Bg03_Light_Glow", "Bg03_Curtain_Right_Open", "Bg03_Curtain_Left_Open",
			"Bg04_LightGlow01", "Bg04_LightGlow02", "Bg04_LightGlow03");
		// The lamp and the switches show their lit sprite only when on, but stay tappable.
		Unseen("Up_Bg03_Light", "Up_Bg04_Switch_01", "Up_Bg04_Switch_02", "Up_Bg04_Switch_03");
		Sprite("Up_Bg02_Rack", "bg02_up_rack_01");
		Inactive("TimeOver");
		Blocker("Tk2d_Collider");
		Untappable("ClearObj");

		// The UI: tool bars, dialogue, character, menu, joint and result screens.
		Under("NGUI Root/TopToolbar", "TimerLabel");
		Under("NGUI Root/Menu", "TimerMenuLabel", "MenuHome", "MenuRetry");
		Under("NGUI Root/Joint", "TimerJointLabel", "NextBtn", "JointRetry", "JointHome");
		Under("NGUI Root/Result", "ResultBg", "ResultStageBase", "ResultStage", "ResultStage/StageNumResult", "ResultCutInBase", "ResultCutIn",
			"ResultRankBase", "ResultRank", "ResultRank/ResultRankFool", "ResultRank/ResultRankEvil", "ResultRank/ResultRankGenius",
			"ResultTimeBase", "ResultTime", "ResultTime/TimerResultLabel", "BtnClear");
		Array("uibtn", "LeftBtn", "RightBtn");
		// SubManager's timers and result screen, as its Init names them.
		Bind("main_timer", "TimerLabel");
		Bind("menu_timer", "TimerMenuLabel");
		Bind("joint_timer", "TimerJointLabel");
		Bind("result_timer", "TimerResultLabel");
		Bind("result.obj", "Result");
		Bind("result_bg", "ResultBg");
		Bind("stage_obj", "ResultStage");
		Bind("cutin_obj", "ResultCutIn");
		Bind("rank_obj", "ResultRank");
		Bind("time_obj", "ResultTime");
		Bind("btn_clear", "BtnClear");
		Bind("rank_evil", "ResultRankEvil");
		Bind("rank_genius", "ResultRankGenius");
		Bind("rank_fool", "ResultRankFool");
		Bind("ResultStNum", "StageNumResult");
		Bind("stage_base", "ResultStageBase");
		Bind("cutin_base", "ResultCutInBase");
		Bind("time_base", "ResultTimeBase");
		Bind("rank_base", "ResultRankBase");
		Set("width_size", 640);
		Disabled("ResultBg", "ResultStageBase", "ResultCutInBase", "ResultRankBase", "ResultTimeBase", "BtnClear", "ResultRankFool",
			"ResultRankEvil", "ResultRankGenius");
		Untappable("ResultBg", "BtnClear");
		// While a line waits, BtnTap covers the room and the buttons; at the result, ResultBg does,
		// under the clear button and the joint screen's buttons.
		Blocker("BtnTap", "ResultBg");
		Depth(110, "BtnClear", "NextBtn", "JointRetry", "JointHome");

		// The item bar: eight slots in the bottom tool bar, shown as items fill them; a tap on one
		// opens its item's close-up.
		string[] slots = new string[8];
		for (int i = 0; i < slots.Length; i++) {
			slots[i] = "ItemSlot" + (i + 1);
			Button(slots[i], "ItemManager.ItemTap(" + i + ")");
		}
		Under("NGUI Root/BottomToolbar", slots);
		Array("item_view", slots);
		Disabled(slots);
		Unprint(slots);

		Button("LeftBtn", "BtnManager.PreLeftMove");
		Button("RightBtn", "BtnManager.PreRightMove");
		Button("BtnTap", "Manager.SerifuChange");
		Button("UpscreenCloseBtn", "BtnManager.PreBackBtn", "Manager.BackBtnAction");
		Button("MenuBtn", "BtnManager.PreMenuOpen");
		Button("MenuClose", "BtnManager.PreMenuClose");
		Button("MenuHome", "BtnManager.GoHome");
		Button("MenuRetry", "BtnManager.GoRetry");
		// The menu's share and hint buttons; the hint web view sits 100 pixels below the screen's top,
		// its frame holding the close button, and reads its top from the "UICamera" camera.
		Obj("NGUI Root/Menu/MenuTwitter", typeof(TwitterBtn));
		Obj("NGUI Root/HintWebView", typeof(HintWebView));
		Under("NGUI Root", "Menu/MenuHint", "HintWebView/frame/HintClose");
		Obj("NGUI Root/Camera", typeof(UnityEngine.Camera));
		Tag("UICamera", "NGUI Root/Camera");
		Pos("HintWebView", 0, 468);
		Button("MenuTwitter", "MenuTwitter.SendTwitterBtn");
		Button("MenuHint", "BtnManager.PreHintOpen", "HintWebView.Init(" + int.Parse(Name.Substring(2)) + ")", "HintWebView.Show");
		Button("HintClose", "BtnManager.PreHintClose", "HintWebView.Hide");
		Button("BtnClear", "BtnManager.GoJoint");
		Button("NextBtn", "BtnManager.GoNext");
		Button("JointRetry", "BtnManager.GoRetry");
		Button("JointHome", "BtnManager.GoHome");

		// The layout: UiToolBarManager and ToolBarManager put the footer banner (640x100) at the bottom,
		// the header banner and the top bar at the top and lift the two bottom anchors; BarManager
		// places the tool bar and the ad views from the nend banner (on the bottom edge) and sends the
		// banner's height to the ad kit's tool area.
		Obj("UiToolBarManager", typeof(UiToolBarManager));
		Obj("ToolBarManager", typeof(ToolBarManager));
		Obj("FooterBannerBase", typeof(tk2dSprite));
		Size("FooterBannerBase", 640, 100);
		Names("HeaderBannerBase");
		Obj("NGUI Root/BottomToolbarAnchor", typeof(UIAnchor));
		Obj("NGUI Root/BottomCursorbarAnchor", typeof(UIAnchor));
		BarManagerParts();
		Obj("Toolarea", typeof(AdView));
		Bind("BottomBar", "NGUI Root/BottomToolbar");

		StageTable();
		Array("upscreen_obj", Panels.ToArray());
	}
}
