// st10: the dark room. The hand light in the umbrella (it jumps to a touch under its mask and is
// dragged by LightSt10), the eyes and the kamaitachi of the intro, the fire in its wire cage, the
// rope behind the rack, the mop in locker 6, the cuckoo clock (short hand 6, long hand 9) and its
// box with the nipper, the whiteboard and its clip, the rolled-up screen, and the curtain over the
// mirror: the mop pulls it down (fool), the fire burns it and breaks the mirror (evil), or the
// freed fire, the rope and the mop light the room (genius); a right swipe slides the mirror away.
using UnityEngine;

public class St10 : Stage {
	public St10() : base("st10", typeof(ManagerSt10)) {
	}

	protected override void StageTable() {
		Obj("TextManager", typeof(TextManager));
		Asset("TextManager.Text", "St10.tsv");

		// The room: the eyes (one in each view), the whiteboard and the screen, the fire, and in front
		// of the mirror the stage's curtain (it stands in for the common closed curtains), with the
		// kamaitachi, the goal behind the mirror, the broken mirror, the burning curtain and the hint.
		Under("Bg01", "St10_Eye_01", "Bg01_DoorOpen", "St10_WhiteBoard", "St10_Screen_Top", "St10_Screen", "St10_Hint_03");
		Under("Bg02", "St10_Eye_02");
		Under("Bg03", "St10_Eye_03", "St10_Curtain", "St10_Kamaitachi", "St10_Goal", "St10_Break", "St10_Fire_Dummy", "St10_Hint_Genius");
		Under("Bg04", "St10_Eye_04", "St10_Fire");
		// The hand light: the beam under its mask, seen from the background camera.
		Obj("St10_Light", typeof(LightSt10));
		Obj("St10_Light/St10_Light_Mask", typeof(tk2dUIMask));
		Obj("St10_Light/St10_Light_Sprite", typeof(tk2dSprite));
		Obj("BgCam", typeof(Camera));

		// Close-ups: the umbrella, the hand light, the whiteboard, the top of the screen and the items
		// got. The clock holds its hands, its box and the nipper; the rack hides the rope; locker 6
		// holds the mop; the mirror holds the area that a swipe slides.
		Panel("St10_Umbrella", "St10_HandLight", "St10_WhiteBoard", "St10_Screen_Ue", "item_st10_fire", "item_st10_rope",
			"item_st10_mop", "item_st10_clip", "st10_nipper");
		Under("TextUp", "Text_Bg", "Btn_Yes", "Btn_No");
		Under("St10_Umbrella", "Up_Bg01_Umbrella", "St10_Light_Dummy");
		Under("St10_WhiteBoard", "St10_Clip", "St10_Clip_Dummy");
		Under("Bg02_Clock", "Up_Bg02_Clock_01", "Up_Bg02_Clock_02", "Up_St10_Box", "Up_St10_Box2", "St10_Box", "St10_Nipper");
		Under("Bg02_Rack", "St10_Rope");
		Under("Bg03_Locker_06", "St10_Mop");
		Under("Bg03_Mirror", "St10_Swipe");
		Under("item_st10_fire", "Up_St10_Fire", "St10_Wire");
		Under("item_st10_mop", "Up_St10_Mop", "St10_Clip_Top");
		Obj("NGUI Root/Flash", typeof(UISprite));

		Array("com.st10_eye", "St10_Eye_01", "St10_Eye_02", "St10_Eye_03", "St10_Eye_04");
		Array("com.curtain", "Bg03_Curtain_Left_Close", "Bg03_Curtain_Right_Close");
		Array("com.curtain_sprt", "Bg03_Curtain_Left_Open", "Bg03_Curtain_Right_Open", "Bg03_Curtain_Left_Close", "Bg03_Curtain_Right_Close");
		Array("com.st10_box", "Bg02_Clock/St10_Box");
		Array("clock.sprt", "Up_Bg02_Clock_01", "Up_Bg02_Clock_02");
		Bind("com.bg03_mirror", "Bg03/Bg03_Mirror");
		Bind("com.bg02_clock", "Bg02/Bg02_Clock");
		Bind("com.st10_up_fire", "Up_St10_Fire");
		Bind("light.obj", "St10_Light");
		Bind("light.mask", "St10_Light_Mask");
		Bind("light.sprt", "St10_Light_Sprite");
		Bind("swipe.obj", "St10_Swipe");
		Bind("BtnMenu", "MenuBtn");

		Tag("Touch", "St10_Swipe");
		Alpha(0, "St10_Kamaitachi");
		Disabled("Flash");
		Inactive("St10_Rope");
		Hidden("St10_Eye_01", "St10_Eye_02", "St10_Eye_03", "St10_Eye_04", "Bg01_DoorOpen", "St10_Screen", "St10_Hint_03", "St10_Goal",
			"St10_Break", "St10_Fire_Dummy", "St10_Hint_Genius", "St10_Light_Mask", "St10_Light_Sprite", "Btn_Yes", "Btn_No",
			"Up_St10_Box2", "St10_Nipper", "St10_Clip_Top");
		// The mirror and its swipe area wait for the curtain and the mirror's tap; the menu waits for
		// the intro's end; the fire's cage waits until its close-up is first closed.
		Untappable("Bg03/Bg03_Mirror", "Up_St10_Fire", "St10_Swipe", "Bg03_Curtain_Left_Close", "Bg03_Curtain_Right_Close", "St10_Kamaitachi",
			"Text_Bg", "St10_Light_Dummy", "St10_Clip_Dummy", "Up_St10_Box", "St10_Wire", "MenuBtn");
	}
}
