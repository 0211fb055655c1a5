/*
 * Runs one stage's puzzle logic. Clicks arrive in GimmicAction as object names and go to handlers
 * that set flags in the serialized structs, switch close-up screens through GM and queue dialogue
 * through TM. Dialogue lines also return action codes: SerifuChange passes them to TextActction,
 * so some story steps fire from text rather than clicks. Two keypads collect digits into input_01
 * and input_02, and matching codes set Sub.route or open the locker. BackBtnAction reads the *_up
 * flags to know which close-up to restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyExtentions;

public class ManagerSt09 : MonoBehaviour {
	//各スクリプトのコンポーネント先
	public GameManager GM;
	public CharacterManager CM;
	public ItemManager IM;
	public BtnManager BM;
	public TextManager TM;
	public SubManager Sub;

	public GameObject BtnTap;
	public GameObject UpscreenCloseBtn;

    /// <summary>
    /// Two UI buttons that stay hidden during the intro and are shown again by BackBtnAction once
    /// start_timer is set.
    /// </summary>
    public GameObject[] uibtn = new GameObject[2];

    private bool clear_flg;
	public GameObject BottomToolbar;

    /// <summary>
    /// Set by dialogue action 200. The next BackBtnAction starts the main music, re-enables the
    /// menu and clears this flag.
    /// </summary>
    private bool start_timer;
    public UISprite BtnMenu;

	//Inspector上
	[System.Serializable]
	struct CommonData
	{
		/// <summary>
		/// Unity does not serialize auto-properties, so these flags always start false and hold
		/// runtime state only. The plain fields below are the Inspector references.
		/// </summary>
		public bool input01_up { get; set; }
		public bool input02_up { get; set; }
		public bool magazine_up { get; set; }
		public bool magazine_end { get; set; }
		public bool magazine_see { get; set; }
		public bool note_see { get; set; }
		public bool item1_get { get; set; }
		public bool note_get { get; set; }
		public tk2dSprite up_st09_note;
		public GameObject magazine_01;
		public GameObject magazine_02;
		public GameObject Bg03_Locker_03;
		public tk2dSprite St09_ClearSign;
		public tk2dSprite st09_note;
        public tk2dSprite bg03_curtain_Left;
        public tk2dSprite st09_hint_03;


		}

	[System.Serializable]
	struct InputData
	{
		public tk2dSprite[] num_sprt;
		public GameObject[] input_obj;
        public bool up_flg { get; set; }
		public string num;
		/// <summary>
		/// cnt counts the entered digits and indexes num_sprt; num holds the same digits as a
		/// string.
		/// </summary>
		public int cnt { get; set; }
		public GameObject st09_input;

		public tk2dSprite open_text;
		public tk2dSprite error_text;


		}

	[System.Serializable]
	struct Select
	{
		public tk2dSprite btn_yes;
		public tk2dSprite btn_no;
		public tk2dSprite text_bg;
		public string mode { get; set; }
		}

	[System.Serializable]
	struct DoorData
	{
		public GameObject Bg01_Door01;
		public tk2dSprite Bg01_DoorOpen;
		public GameObject St09_Door;
		}

	[System.Serializable]
	struct EvilData
	{

		public tk2dSprite Up_St09_Paper;
		}

	[System.Serializable]
	struct FoolData
	{
		public tk2dSprite st09_spider;
		}

	[SerializeField]
	private DoorData door;
	[SerializeField]
	private CommonData com;
	[SerializeField]
	private InputData input_01;
	[SerializeField]
	private InputData input_02;
	[SerializeField]
	private FoolData fool;
	[SerializeField]
	private EvilData evil;
	[SerializeField]
	private Select select;
	IEnumerator tenkeytext; //テンキーT
	IEnumerator tenkeytext2;

	void Start ()
	{
		Sub.TimerInit ();
		Sub.LightSwitch ();
		StartCoroutine ("_Start");

		}

	IEnumerator _Start ()
	{
        // The side UI stays hidden through the 3.5 second intro.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds (3.5f);
        Sub.TimerStart();
        door.Bg01_DoorOpen.renderer.enabled = false;
		Sub.LightSwitch ();
		Textup();
		GimmicText ("Intro");
		}

	public void SerifuChange ()
	{
		AudioController.Play ("pi");
		// The current line's action code runs before TM advances, so its effect happens as the
		// line is dismissed.
		TextActction (TM.SetAction ());
		TM.TextChange ();
		}

	/// <summary>
	/// Maps dialogue action codes to effects. Codes not listed here, including 0, do nothing, and 5
	/// and 6 both show the altered paper.
	/// </summary>
	void TextActction (int num) //セリフの行動
	{
		switch (num) {
			case 1:
				com.magazine_end = true;
				break;
			case 2:
				StartCoroutine ("FoolSub");
				break;
			case 3:
				GimmicNote();
				break;
			case 4:
				ShowSelect();
				break;
			case 5:
				EvilSub();
				break;
			case 6:
				EvilSub();
				break;

			case 7:
				DoorOpen();
				break;

			// The dialogue-side note pickup. Unlike case 3, it sets note_get, which GimmicLocker
			// and BackBtnAction check.
			case 50:
				com.note_get = true;
				AudioController.Play ("item_get");
				IM.ItemGet (1, "item_st09_note");
				Tk2dFalse (com.st09_note);
				break;
            case 200:
                start_timer = true;
                break;
		}
	}

	/// <summary>
	/// The switch and the keypad checks after it both run on every call, so a name that fits both
	/// is handled twice.
	/// </summary>
	void GimmicAction (string GimmicName)
	{
		switch (GimmicName) { //クリックしたオブジェクトによって行動
			case "Bg01_DoorOpen":
				Sub.GoResult ();
				AudioController.Stop ("main");
				break;
			case "Bg01_Switch":
				GimmicLight ();
				break;
			case "Bg03_Curtain_Left_Close":
				GimmicCurtain ();
				break;
			case "Bg03_Curtain_Left_Open":
				GimmicCurtain ();
				break;
			case "Bg01_Umbrella":
				GimmicUmbrella ();
				break;
			case "Bg03_Mirror":
					if (!Sub.common.light_flg) {
						GimmicText ("GimmicMirror", 0);
				} else {
					if (Sub.common.bg03_Light_flg && !Sub.common.bg03_curtain01_flg) {
						GimmicText ("GimmicMirror", 2);
					} else {
						GM.LightOffAction ();
						}
				}
				break;
			case "St09_Door":
				GimmicText ("GimmicSt09Door");
				break;
			case "St09_Input_01":
				GimmicInput ();
				break;
			case "St09_Input_02":
				GimmicInput02 ();
				break;
			case "Bg03_Locker_03":
				GimmicLocker ();
				break;
			case "St09_Magazine":
				GimmicMagazine ();
				break;
			case "Up_St09_Magazine":
				GimmicPage ();
				break;
			case "St09_Note":
				Sub.common.bg03_locker01_flg = false;
				ItemGet ("item_st09_note");
				break;
			case "Up_St09_Note":
				GimmicNoteOpen ();
				break;
			case "St09_Paper":
				GimmicPaper ();
				break;

			case "Btn_Yes":
				GimmicAnswer ("yes");
				break;
			case "Btn_No":
				GimmicAnswer ("no");
				break;
            }

		// Key names end in their digit: input_07 becomes "7" and parses to 7, and a non-numeric
		// suffix leaves num at 0. Contains is case-sensitive, so St09_Input_01 does not match
		// here.
		if (GimmicName.Contains ("input_0")) //テンキー
		{
			AudioController.Play ("tenkey");
			int num; int.TryParse (GimmicName.Replace ("input_0", string.Empty), out num);
			TenkeyChange (num);
		} else if (GimmicName == "InputEnter")
		{
			AudioController.Play ("tenkey");
			TenkeyCheck ();
		} else if (GimmicName == "InputDelete")
		{
			AudioController.Play ("tenkey");
			TenkeyReset ();
			}

		if (GimmicName.Contains ("lock_0")) //テンキー
		{
			int num; int.TryParse (GimmicName.Replace ("lock_0", string.Empty), out num);
			TenkeyChange2 (num);
		} else if (GimmicName == "lockenter")
		{
			TenkeyCheck2 ();
		} else if (GimmicName == "lockdelete")
		{
			TenkeyReset2 ();
			}
	}

	public void TapBtnAction ()
	{

		}

	public void BackBtnAction ()
	{
        // Each branch below clears its own flag, so it runs only once per close-up. note_get is
        // never cleared, so the note collider is re-enabled on every later Back.
        if (start_timer)
        {
            AudioController.PlayMusic("main");
            BtnMenu.collider2D.enabled = true;
            uibtn[0].SetActive(true);
            uibtn[1].SetActive(true);
            start_timer = false;
        }

		if (com.input01_up) //TENKEY
		{
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			Textup ("St09_Door");
			GimmicText ("GimmicSt09Door");
			com.input01_up = false;
			}

		if (com.input02_up) //TENKEY
		{
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			Textup ("Bg03_Locker");
			GimmicText ("GimmicInput02", 2);
			com.input02_up = false;
			}

		if (com.magazine_up) //MAGAZINE
		{
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			Textup ("Bg04_Mirror_02");
			GimmicText ("GimmicMagazine", 8);
			com.magazine_up = false;
			}

		if (com.magazine_end) //雑誌見終了
		{
			com.magazine_01.SetActive (true);
			com.magazine_02.SetActive (false);
			com.magazine_end = false;
			}

		if (com.note_get) //ノート
		{
			com.up_st09_note.collider.enabled = true;
			}
	}

	public void RedirectedOnTriggerEnter (Collider collider) //Trigger使った時
	{
		if (collider.gameObject.name == string.Empty) { }
		}

	public void RedirectedOnCollisionEnter (Collision collision) //普通のColliderの時
	{
		if (collision.gameObject.name.Contains (string.Empty)) { }
		}

	void GimmicInput02 ()
	{
		com.input02_up = true;
		ScreenChange ("St09_Input_02");
		GimmicText ("GimmicInput02");
		}

	void GimmicMagazine ()
	{
		com.magazine_up = true;
		ScreenChange ("St09_Magazine");
		GimmicText ("GimmicMagazine");
		}

	void GimmicPage ()
	{
		com.magazine_see = true;
		com.magazine_01.SetActive (false);
		com.magazine_02.SetActive (true);
		GimmicText ("GimmicMagazine", 2);
		}

	void GimmicInput ()
	{
		com.input01_up = true;
		GM.BackBtnOnMouseDown (GM.BackBtnStr);
		Textup ("St09_Input_01");
		}

	void GimmicUmbrella ()
	{
		// The umbrella reacts only after GimmicPage has shown the second magazine page.
		if (com.magazine_see)
		{
			AudioController.Play ("hirameki");
			ScreenChange ("St09_Umbrella");
			GimmicText ("St09_Umbrella");
			 }
		}

	/// <summary>
	/// Called only for the correct locker code. It makes Bg03_Locker_03 clickable, and GimmicLocker
	/// then shows its text while the note has not been taken.
	/// </summary>
	void OpenLocker () //ロッカー解放
	{
		com.Bg03_Locker_03.collider.enabled = true;
		GM.BackBtnOnMouseDown (GM.BackBtnStr);
		Textup ("Bg03_Locker_03");
		GimmicText ("GimmicInput02", 6);
		}

	void GimmicLocker ()
	{
		if (!com.note_get) {
			GimmicText ("GimmicLocker");
			}
		}

	/// <summary>
	/// Dialogue action 3. It gives item 1 and hides the note, setting item1_get but not note_get.
	/// </summary>
	void GimmicNote ()
	{
		com.item1_get = true;
		Tk2dFalse (com.st09_note);
		AudioController.Play ("item_get");
		IM.ItemGet (1, "item_st09_note");
		}

	void GimmicNoteOpen ()
	{
		com.note_see = true;
		GM.BackBtnOnMouseDown (GM.BackBtnStr);
		Textup ("St09_Open_Note");
		GimmicText ("GimmicNote", 8);
		}

	void GimmicPaper ()
	{
		if (Sub.route == "evil")
		{
			AudioController.Play ("kasa");
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			Textup ("St09_Paper_Open");
			GimmicText ("EvilRoute", 4);
		} else
		{
			AudioController.Play ("kasa");
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			Textup ("St09_Paper_Open");
			GimmicText ("GimmicNote", 5);
			}
		}

	void GimmicCurtain()
	{
		// Acts only when both lights are on. The hint is shown while bg03_curtain01_flg is false
		// and hidden when it is true.
		if (Sub.common.light_flg && Sub.common.bg03_Light_flg) {
            if (!Sub.common.bg03_curtain01_flg)
            {
                com.st09_hint_03.renderer.enabled = true;
            }
            else if (Sub.common.bg03_curtain01_flg)
            {
                com.st09_hint_03.renderer.enabled = false;
            }
        }
    }

	void GimmicLight ()
	{
		// With both lights on, this swaps the curtain sprite and shows the hint unless the curtain
		// flag is set. Turning the light off always hides the hint.
		if (Sub.common.light_flg)
		{
            Debug.Log("dfhjo@jh^@phk");
            if (Sub.common.bg03_Light_flg) {
                com.bg03_curtain_Left.SetSprite("st09_curtain");
				if (!Sub.common.bg03_curtain01_flg) {
                    com.st09_hint_03.renderer.enabled = true;
				}
			}
		} else if(!Sub.common.light_flg) {
            com.st09_hint_03.renderer.enabled = false;
            }	
	}

	void FoolRoute ()
	{
		// An existing evil route is kept; otherwise the route becomes fool.
		if (Sub.route != "evil") { Sub.route = "fool"; }
		GimmicText ("FoolRoute");
		}

	/// <summary>
	/// Dialogue action 2. The spider's local y drops by the elapsed seconds for 2 seconds, so a
	/// start y of 5 ends near 3. The door-open sprite enabled afterwards is the one GimmicAction
	/// sends to GoResult.
	/// </summary>
	IEnumerator FoolSub ()
	{
		AudioController.Play ("kya");
		float a_time = 0f;
		com.input01_up = false;
		ScreenChange ("St09_Door");
		GimmicText ("FoolRoute", 1);
        // Hides the close and tap buttons 0.01 s later; BtnTap is shown again once the spider
        // stops.
        Invoke("InvokeHide", 0.01f);

		float x = fool.st09_spider.transform.localPosition.x;
		float y = fool.st09_spider.transform.localPosition.y;
		float z = fool.st09_spider.transform.localPosition.z;

		while (a_time < 2)
		{
			a_time = a_time + Time.deltaTime;
			fool.st09_spider.transform.localPosition = new Vector3 (x, y - a_time, z);
			yield return 0;
			}

		BtnTap.SetActive (true);
		door.St09_Door.SetActive (false);
		Tk2dTrue (door.Bg01_DoorOpen);
		}

	void EvilRoute ()
	{
		Sub.route = "evil";
		GimmicText ("EvilRoute");
		}

	void EvilSub ()
	{
		evil.Up_St09_Paper.SetSprite ("st09_paper_03");
		ScreenChange ("St09_Paper_Open");
		}

	void GeniusRoute ()
	{
		if (Sub.route != "evil") { Sub.route = "genius"; }
		GimmicText ("GeniusRoute");
		}

	/// <summary>
	/// Dialogue action 7. It reaches the same door state as FoolSub, without the spider.
	/// </summary>
	void DoorOpen ()
	{
		AudioController.Play ("gacha");
		com.input01_up = false;
		GM.UpScreenChange (GM.BackBtnStr, "TextUp");
		door.St09_Door.SetActive (false);
		Tk2dTrue (door.Bg01_DoorOpen);
		}

	//Tweenのやつ
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec)
	{
		// Alpha is sec minus elapsed, and elapsed grows at half speed, so with sec 1 the alpha
		// falls from 1 to 0 over about 2 seconds.
		float a_time = 0f;

		while (a_time < sec)
		{
			a_time += Time.deltaTime / 2;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - a_time);
			yield return 0;
			}

		yield return 0;

		}

	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec)
	{
		// Alpha is elapsed divided by sec, also at half speed, so with sec 1 it reaches full alpha
		// after about 2 seconds.
		float a_time = 0f;

		while (a_time < sec)
		{
			a_time += Time.deltaTime / 2;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, a_time / sec);
			yield return 0;
			}

		yield return 0;

		}

	//セリフ
	void GimmicText (string gimmic, int num = 0)
	{
		TM.SelectEvent (gimmic);
		TM.TextChange (num);
		}

	//ライトOffの時はセリフ変える等
	void StageText (string gimmic, int num = 0)
	{
		if (!Sub.common.light_flg) {
			GimmicText (gimmic, num);
		} else {
			GM.LightOffAction ();
			}
		}

	//アップ画面用
	void Textup (string gimmic = "TextUp")
	{
		GM.UpScreen (gimmic, "Upscreen");
		}

	//画面遷移用
	void ScreenChange (string screen)
	{
		GM.UpScreenChange (GM.BackBtnStr, screen);
		}

	//Inspectorで指定できないtk2d用
	void Tk2dTrue (tk2dSprite sprite)
	{
		// Collider and renderer are toggled together, so a hidden sprite cannot be clicked.
		sprite.collider.enabled = true;
		sprite.renderer.enabled = true;
		}

	void Tk2dFalse (tk2dSprite sprite)
	{
		sprite.collider.enabled = false;
		sprite.renderer.enabled = false;
		}

	//アイテムセリフ等くっつける
	void ItemGet (string sprite, int num = 0)
	{
		// Handles Back first, then shows the item's up screen and the dialogue event of the same
		// name.
		GM.BackBtnOnMouseDown (GM.BackBtnStr);
		GM.UpScreen (sprite, "Upscreen");
		GimmicText (sprite, num);
		}

	void InvokeHide ()
	{
		UpscreenCloseBtn.SetActive (false);
		BtnTap.SetActive (false);
	}

	void TenkeyChange (int num){ //テンキー変化
		// After 7 then 4, num is "74" and cnt is 2. Presses after six digits are ignored, so
		// num_sprt needs at least six entries.
		if (input_01.cnt == 6)
		{
			return;
		}
		input_01.num_sprt [input_01.cnt].SetSprite ("tenkey_n_" + num);
		input_01.num_sprt [input_01.cnt].renderer.enabled = true;
		input_01.num = input_01.num + num;
		input_01.cnt++;
		}

	void TenkeyCheck (){ //テンキー
		// Three codes are accepted, and each picks a route: fool, evil or genius. A match removes
		// the colliders from every key and from the keypad object. A miss shows the error feedback
		// but keeps the entry, so the player must press Delete.
		if (input_01.num == "74259") {
			AudioController.Play ("good_red");
			tenkeytext = TenkeyText ("red");
			StartCoroutine (tenkeytext);
			for (int i = 0; i < input_01.input_obj.Length; i++) {
				input_01.input_obj [i].collider.enabled = false;
			}
			input_01.st09_input.collider.enabled = false;
			FoolRoute ();
		} else if (input_01.num == "12859") {
			AudioController.Play ("good_green");
			tenkeytext = TenkeyText ("green");
			StartCoroutine (tenkeytext);
			for (int i = 0; i < input_01.input_obj.Length; i++) {
				input_01.input_obj [i].collider.enabled = false;
			}
			input_01.st09_input.collider.enabled = false;
			Sub.route = "evil";
			GimmicText ("EvilRoute", 6);
		} else if (input_01.num == "61459") {
			AudioController.Play ("good_green");
			tenkeytext = TenkeyText ("green");
			StartCoroutine (tenkeytext);
			for (int i = 0; i < input_01.input_obj.Length; i++) {
				input_01.input_obj [i].collider.enabled = false;
			}
			input_01.st09_input.collider.enabled = false;
			GeniusRoute ();
		} else {
			AudioController.Play ("bad");
			GimmicText ("GimmicInput01", 0);
			tenkeytext = TenkeyText ("error");
			StartCoroutine (tenkeytext);
			}
		}

	void TenkeyReset (){ //Deleteボタン
		// Hides every digit slot, not only the ones in use.
		input_01.num = string.Empty;
		input_01.cnt = 0;
		for (int i = 0; i < input_01.num_sprt.Length; i++) {
			input_01.num_sprt [i].renderer.enabled = false;
			}
		}

	/// <summary>
	/// Every mode hides the entered digits, and red and green then show the open text in that
	/// colour. Error also disables the keys for 1.5 seconds, then restores the keys and digits,
	/// since num and cnt are unchanged.
	/// </summary>
	IEnumerator TenkeyText (string mode) {
		//数字オフ
		for(int i = 0; i < input_01.cnt; i++) {
			input_01.num_sprt[i].renderer.enabled = false;
		}

		if(mode == "red"){ //red
			input_01.open_text.color = new Color(1f, 0, 0);
			input_01.open_text.renderer.enabled = true;
		}else if(mode == "green"){ //green
			input_01.open_text.color = new Color(0, 1f, 0);
			input_01.open_text.renderer.enabled = true;	
		}else if(mode == "error"){ //error
			for(int i = 0; i < input_01.cnt; i++) {
				input_01.num_sprt[i].renderer.enabled = false;
			}
			for(int i = 0; i < input_01.input_obj.Length; i++) {
				input_01.input_obj[i].collider.enabled = false;
			}
			input_01.error_text.renderer.enabled = true;
			yield return new WaitForSeconds(1.5f);
			for(int i = 0; i < input_01.cnt; i++) {
				input_01.num_sprt[i].renderer.enabled = true;
			}
			for(int i = 0; i < input_01.input_obj.Length; i++) {
				input_01.input_obj[i].collider.enabled = true;
			}
			input_01.error_text.renderer.enabled = false;
		}

		StopCoroutine ("tenkeytext");
		}

	void TenkeyChange2 (int num){ //テンキー変化
		if (input_02.cnt == 6)
		{
			return;
		}
		input_02.num_sprt [input_02.cnt].SetSprite ("tenkey_n_" + num);
		input_02.num_sprt [input_02.cnt].renderer.enabled = true;
		input_02.num = input_02.num + num;
		input_02.cnt++;
		}

	void TenkeyCheck2 (){ //テンキー
		// Only 593 is accepted; it locks this keypad, opens the locker and shows the clear sign.
		// Any other entry shows the error feedback and keeps the digits.
		if (input_02.num == "593") {
			AudioController.Play ("good_green");
			tenkeytext2 = TenkeyText2 ("green");
			StartCoroutine (tenkeytext2);
			for (int i = 0; i < input_02.input_obj.Length; i++) {
				input_02.input_obj [i].collider.enabled = false;
				}
			input_02.st09_input.collider.enabled = false;
			OpenLocker ();
			com.St09_ClearSign.renderer.enabled = true;
		} else {
			GimmicText ("GimmicInput01", 0);
			tenkeytext2 = TenkeyText2 ("error");
			StartCoroutine (tenkeytext2);
			}
		}

	void TenkeyReset2 (){ //Deleteボタン
		input_02.num = string.Empty;
		input_02.cnt = 0;
		for (int i = 0; i < input_02.num_sprt.Length; i++) {
			input_02.num_sprt [i].renderer.enabled = false;
			}
		}

	/// <summary>
	/// Same feedback as TenkeyText but for input_02; TenkeyCheck2 only asks for green or error.
	/// </summary>
	IEnumerator TenkeyText2 (string mode) {
		//数字オフ
		for(int i = 0; i < input_02.cnt; i++) {
			input_02.num_sprt[i].renderer.enabled = false;
		}

		if(mode == "red"){ //red
			input_02.open_text.color = new Color(1f, 0, 0);
			input_02.open_text.renderer.enabled = true;
		}else if(mode == "green"){ //green
			input_02.open_text.color = new Color(0, 1f, 0);
			input_02.open_text.renderer.enabled = true;	
		}else if(mode == "error"){ //error
			for(int i = 0; i < input_02.cnt; i++) {
				input_02.num_sprt[i].renderer.enabled = false;
			}
			for(int i = 0; i < input_02.input_obj.Length; i++) {
				input_02.input_obj[i].collider.enabled = false;
			}
			input_02.error_text.renderer.enabled = true;
			yield return new WaitForSeconds(1.5f);
			for(int i = 0; i < input_02.cnt; i++) {
				input_02.num_sprt[i].renderer.enabled = true;
			}
			for(int i = 0; i < input_02.input_obj.Length; i++) {
				input_02.input_obj[i].collider.enabled = true;
			}
			input_02.error_text.renderer.enabled = false;
		}

		StopCoroutine ("tenkeytext");
		}

	void ShowSelect () //2択?
	{
		// Dialogue action 4. It dims the text background, shows Yes and No, and hides the close
		// and tap buttons just after the screen change.
		select.text_bg.SetColor (0.5019608f);
		ScreenChange ("TextUp");

		Tk2dTrue (select.btn_yes);
		Tk2dTrue (select.btn_no);
		Invoke ("InvokeHide", 0.001f);
		}

	void GimmicAnswer (string ans) //yesボタン
	{
		// Both buttons and the background are cleared whatever the choice. Yes sets the evil
		// route; No resets TM's line counter and closes the screen through the back handler.
		Tk2dFalse (select.btn_yes);
		Tk2dFalse (select.btn_no);
		select.text_bg.SetColor (0);

		if (ans == "yes")
		{
			EvilRoute ();
		} else if (ans == "no") {
			TM.text_cnt = 0;
			GM.BackBtnOnMouseDown (GM.BackBtnStr);
			}
		}


	//**********************  辞書  ************************

	static Dictionary<string, int> jp;
}
