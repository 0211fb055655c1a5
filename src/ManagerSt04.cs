/*
 * Runs one escape-room stage. After an intro delay it starts the timer and walks a dialogue list.
 * Every tap on a named object goes through GimmicAction, which picks a dialogue index, swaps
 * sprites, toggles colliders or gives items. SerifuChange shows the entry at SerifuCnt, and an
 * entry's num field fires side effects in TextActction. Puzzle progress lives in the serialized
 * select, fool, wig, evil, box and com groups and in Sub.route, which the keypad checks and the
 * yes/no choice set, while BackBtnAction unwinds whichever sub-screen flags are set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ManagerSt04のクラス
/// </summary>
public class ManagerSt04 : MonoBehaviour {
	
	public GameManager		GM;
	public CharacterManager	CM;
	public ItemManager		IM;
	public BtnManager		BM;
	public SubManager		Sub;
	
	public GameObject	BtnTap;
	public GameObject	UpscreenCloseBtn;
	
	public UILabel		SerifuLabel;
	public TextList		serifu;
	/// <summary>
	/// Index of the dialogue entry to show next: SerifuProcessing increments it after each display,
	/// and GimmicAction jumps it to fixed indices before calling SerifuChange.
	/// </summary>
	private int			SerifuCnt;
	/// <summary>
	/// When true, BackBtnAction ends the stage through Sub.GoResult.
	/// </summary>
	private bool		clear_flg;
	/// <summary>
	/// Hidden for the intro and shown again by the first back press after dialogue action 1.
	/// </summary>
	public GameObject[]	uibtn = new GameObject[2];
	
	/*【コメント】st04独自のパラメータを解釈して変更処理を行います*/
	
	/* 座標とスプライトの座標の違いに注意。 */
	public GameObject	BottomToolbar;
	/// <summary>
	/// Set by dialogue action 1; the next back press then plays the main music, re-enables BtnMenu
	/// and uibtn, clears this flag and resets SerifuCnt to 0.
	/// </summary>
	private bool		start_timer;
	public UISprite		BtnMenu;
	
	/* タイマーをスタートさせます。 */
	private void Start () {
		// The timer is initialised here but only started in _Start after the 3.5 second wait.
		Sub.TimerInit();
		Sub.LightSwitch();
		StartCoroutine("_Start");
	}
	
	IEnumerator _Start () {
		uibtn[0].SetActive(false);
		uibtn[1].SetActive(false);
		yield return new WaitForSeconds(3.5f);
		Sub.TimerStart();
		AudioController.Play("gacha");
		// Hides the open-door sprite; DoorOpen shows it again together with its collider.
		com.Bg01_DoorOpen.renderer.enabled = false;
		Sub.LightSwitch();
		GM.UpScreen("TextUp", "TextUp");
		BtnTap.SetActive(true);
		UpscreenCloseBtn.SetActive(false);
		// Starting from 0 makes the intro open with the first entry of serifu.
		SerifuCnt = 0;
		SerifuChange();
	}
	
	/// <summary>
	/// Looks one entry ahead: if the entry after SerifuCnt has character "End", the current line
	/// closes its block, so the tap button is hidden and the close button shown. An entry must
	/// exist at SerifuCnt+1. Example: SerifuCnt 4 with entry 5 marked "End" shows entry 4 with the
	/// close button and leaves SerifuCnt at 5.
	/// </summary>
	public void SerifuChange () {
		AudioController.Play("pi");
		if (serifu.data[SerifuCnt+1].character.ToString() == "End") {
			SerifuProcessing(SerifuCnt, serifu);
			BtnTap.SetActive(false);
			UpscreenCloseBtn.SetActive(true);
		}
		else {
			BtnTap.SetActive(true);
			UpscreenCloseBtn.SetActive(false);
			SerifuProcessing(SerifuCnt, serifu);
		}
	}
	
	/* ここで表情を取る。 */
	private void SerifuProcessing (int num, TextList text) {
		var pos = text.data[num].position.ToString();
		var chr = text.data[num].character.ToString();
		
		/* ここで具体的に、表情のPosを取得し、それから何処に移動させるか調べます。 */
		if (pos == "Left") {
			SerifuLabel.leftAnchor.absolute 	= 152;
			SerifuLabel.rightAnchor.absolute	= 0;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		else if (pos == "Right") {
			SerifuLabel.leftAnchor.absolute 	= 11;
			SerifuLabel.rightAnchor.absolute	= -141;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		else if (pos == "Center") {
			SerifuLabel.leftAnchor.absolute 	= 76;
			SerifuLabel.rightAnchor.absolute	= -76;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.Top;
		}
		CM.CharaOn(chr, pos);
		
		SerifuLabel.text = text.data[num].Text;
		
		// A num of 0 means the line has no attached action.
		if (text.data[num].num != 0) {
			TextActction( text.data[num].num );
		}
		
		// Advancing after the action means an action that sets SerifuCnt itself is still followed
		// by this increment.
		SerifuCnt ++;
	}
	
	/* numに応じて、セリフに付随する処理を行います。 */
	private void TextActction (int num) {
		switch (num) {
		case 1:
			start_timer = true;
			break;
		case 2:
			FoolKeyShow();
			break;
		case 3:
			StartCoroutine("Balloon_Anim");
			break;
		case 4:
			AudioController.Play("item_get");
			IM.ItemGet(2, "item_st04_steam");
			com.st04_steam.renderer.enabled = false;
			com.st04_steam.collider.enabled = false;
			break;
		case 5:
			// Mode is set before the buttons appear so GimmicAnswer knows which question is being
			// answered.
			select.mode = "evil";
			GM.UpScreenChange(GM.BackBtnStr, "TextUp");
			ShowSelect();
			break;
		case 6:
			AudioController.Play("item_get");
			IM.ItemGet(3, "item_st04_hair");
			com.st04_hair.renderer.enabled = false;
			com.st04_hair.collider.enabled = false;
			break;
		case 7:
			ShowKey();
			break;
		case 8:
			ShowKey();
			break;
		case 9:
			AudioController.Play("item_get");
			IM.ItemGet(1, "item_st01_key");
			box.st01_key.renderer.enabled = false;
			box.st01_key.collider.enabled = false;
			break;
		case 11:
			DoorOpen();
			break;
		}
	}
	
	/* ギミックの名前ごとに細かい処理をしていきます。 */
	private void GimmicAction (string GimmicName) {
		if (GimmicName == "Bg01_DoorOpen") {
			Sub.GoResult();
			AudioController.Stop("main");
		}
		
		if (GimmicName == "St04_Key") {
			// All box colliders are turned off before the key is given, so the box can't be tapped
			// again.
			for (int i=0; i<box.st04_box.Length; i++)
			{box.st04_box[i].collider.enabled = false;}
			KeyGet();
		}
		
		/* 左鏡 */
		if (GimmicName == "Bg04_Mirror_01") {
			// The light check runs after the dialogue, so with its light flag off the mirror still
			// shows entry 4 before GM.LightOffAction.
			SerifuCnt = 4;
			SerifuChange();
			if (!Sub.common.bg04_Light_flg[0]) {
				GM.LightOffAction();
			}
		}
		/* 中心の鏡 */
		if (GimmicName == "Bg04_Mirror_02") {
			if (wig.iron_flg) {
				SerifuCnt = 4;
				SerifuChange();
			}
			else {
				// The first look at the unironed middle mirror sets see_flg, which moves the
				// poster dialogue from 12 to 41.
				SerifuCnt = 61;
				SerifuChange();
				wig.see_flg = true;
			}
			// Enabling st04_Middle makes it tappable, and that tap sets com.middle_see, which the
			// hair needs.
			com.st04_Middle.collider.enabled = true;
			if (!Sub.common.bg04_Light_flg[1]) {
				GM.LightOffAction();
			}
		}
		/* 右鏡 */
		if (GimmicName == "Bg04_Mirror_03") {
			SerifuCnt = 4;
			SerifuChange();
			if (!Sub.common.bg04_Light_flg[2]) {
				GM.LightOffAction();
			}
		}
		
		/* 左ウィッグ */
		if (GimmicName == "Up_St04_Wig_01") {
			// Each tap flips the wig between back and front sprites; dialogue 22 plays only when
			// turning it to the back.
			if (!wig.up_tgl[0]) {
				SerifuCnt = 22;
				SerifuChange();
				wig.w_sprt[0].SetSprite("st04_up_wig_01_back");
				wig.up_tgl[0] = true;
			}
			else {
				wig.w_sprt[0].SetSprite("st04_up_wig_01_front");
				wig.up_tgl[0] = false;
			}
		}
		/* 中心ウィッグ */
		if (GimmicName == "Up_St04_Wig_02") {
			/* アイロン済みのウィッグだった場合、セリフ変更 */
			if (!wig.up_tgl[1]) {
				if (wig.iron_flg) {
					SerifuCnt = 4;
					SerifuChange();
				}
				else {
					SerifuCnt = 22;
					SerifuChange();
				}
				com.st04_Middle.collider.enabled = true;
			
				if (wig.iron_flg) {
					wig.w_sprt[1].SetSprite("st04_up_wig_02_02_back");
				}
				else {
					wig.w_sprt[1].SetSprite("st04_up_wig_02_01_back");
				}
				wig.up_tgl[1] = true;
			}
			/* アイロン持ってくると、ウィッグ外してからアイロン */
			else if (IM.item_state.Contains("Item3") && wig.up_tgl[1]) {
				IM.UseItemViewDisable(3);
				AudioController.Play("hirameki");
				wig.w_sprt[1].SetSprite("st04_up_wig_02_02_back");
				wig.dummy_wid.SetSprite("st04_wig_02_02");
				SerifuCnt = 48;
				SerifuChange();
				wig.iron_flg = true;
				com.st04_Middle.collider.enabled = false;
			}
			else {
				if (wig.iron_flg) {
					wig.w_sprt[1].SetSprite("st04_up_wig_02_02_front");
				}
				else {
					wig.w_sprt[1].SetSprite("st04_up_wig_02_01_front");
				}
				wig.up_tgl[1] = false;
			}
		}
		/* 右ウィッグ */
		if (GimmicName == "Up_St04_Wig_03") {
			if (!wig.up_tgl[2]) {
				SerifuCnt = 22;
				SerifuChange();
				wig.w_sprt[2].SetSprite("st04_up_wig_03_back");
				wig.up_tgl[2] = true;
			}
			else {
				wig.w_sprt[2].SetSprite("st04_up_wig_03_front");
				wig.up_tgl[2] = false;
			}
		}
		
		/* 箱拡張 */
		if (GimmicName == "St04_Box") {
			// With Sub.common.light_flg true, this and the similar branches below call
			// GM.LightOffAction instead of showing dialogue.
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else if (Sub.route == "fool" || Sub.route == "evil" || Sub.route == "genius") {
				SerifuCnt = 59;
				SerifuChange();
			}
			else {
				SerifuCnt = 6;
				SerifuChange();
			}
		}
		if (GimmicName == "St04_Input") {
			GM.UpScreenChange("St04_Box", "St04_Input");
			SerifuCnt = 8;
			SerifuChange();
			// input_tgl marks the keypad as open, so the next back press returns to the box with
			// dialogue 6.
			box.input_tgl = true;
		}
		if (GimmicName == "St04_Balloon_01") {
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else {
				GM.UpScreen("TextUp", "Upscreen");
				SerifuCnt = 10;
				SerifuChange();
			}
		}
		
		/* ポスター */
		if (GimmicName == "Bg02_Poster") {
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else if (wig.iron_flg) {
				SerifuCnt = 12;
				SerifuChange();
			}
			else if (wig.see_flg) {
				SerifuCnt = 41;
				SerifuChange();
			}
			else {
				SerifuCnt = 12;
				SerifuChange();
			}
		}
		
		/* 服台座 */
		if (GimmicName == "St04_Costume") {
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else {
				SerifuCnt = 14;
				SerifuChange();
			}
		}
		
		/* メモ */
		if (GimmicName == "St04_Memo") {
			GM.UpScreenChange("St04_Costume", "St04_Memo");
			SerifuCnt = 63;
			SerifuChange();
			com.memo_tgl = true;
			com.memo_see = true;
		}
		
		/* スチーム・ヘア */
		if (GimmicName == "St04_Steam") {
			// The steam can be taken only after the memo has been read; ItemGet then shows
			// dialogue 29.
			if (com.memo_see) {
				com.steam_dummy.renderer.enabled = false;
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				ItemGet("item_st04_steam", 29);
			}
			else {
				SerifuCnt = 18;
				SerifuChange();
			}
		}
		if (GimmicName == "St04_Hair") {
			// The hair needs both the memo and the middle mirror to have been viewed.
			if (com.memo_see && com.middle_see) {
				com.hair_dummy.renderer.enabled = false;
				ItemGet("item_st04_hair", 45);
			}
			else {
				SerifuCnt = 20;
				SerifuChange();
			}
		}
		
		/* ロッカー */
		if (GimmicName == "Up_St04_Costume") {
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else if (IM.item_state.Contains("Item2")) {
				AudioController.Play("hirameki");
				SerifuCnt = 32;
				SerifuChange();
			}
		}
		/* 真ん中ミラー */
		if (GimmicName == "St04_Middle") {
			SerifuCnt = 43;
			SerifuChange();
			com.middle_see = true;
		}
		/* 通路移動 */
		if (GimmicName == "Bg01_Door02") {
			if (Sub.common.light_flg) {
				GM.LightOffAction();
			}
			else if (IM.item_state.Contains("Item1")) {
				AudioController.Play("kacha");
				IM.UseItemViewDisable(1);
				GM.UpScreen("TextUp", "Textup");
				SerifuCnt = 55;
				SerifuChange();
			}
		}
		
		/* Input */
		if (GimmicName.Contains("input_0")) {
			AudioController.Play("tenkey");
			int num;
			// For "input_07", removing the prefix leaves "7", giving 7; if parsing fails, TryParse
			// leaves num at 0.
			int.TryParse(GimmicName.Replace("input_0", string.Empty), out num);
			TenkeyChange(num);
		}
		else if (GimmicName == "InputEnter") {
			AudioController.Play("tenkey");
			TenkeyCheck();
		}
		else if (GimmicName == "InputDelete") {
			AudioController.Play("tenkey");
			TenkeyReset();
		}
		
		/* Select */
		if (GimmicName == "Btn_Yes") {
			GimmicAnswer("yes");
		}
		else if (GimmicName == "Btn_No") {
			GimmicAnswer("no");
		}
	}
	
	/* UIBtnでなんか処理を入れたいとき。 */
	public void TapBtnAction () {
	}
	
	#region  //ここから支援関数
	/* 戻るボタンを押すと特殊イベント終了 */
	public void BackBtnAction () {
		if (start_timer) {
			AudioController.PlayMusic("main");
			BtnMenu.collider2D.enabled = true;
			uibtn[0].SetActive(true);
			uibtn[1].SetActive(true);
			start_timer = false;
			SerifuCnt = 0;
		}
		if (box.input_tgl) {
			GM.BackBtnOnMouseDown(GM.BackBtnStr);
			GM.UpScreen("St04_Box", "Upscreen");
			SerifuCnt = 6;
			SerifuChange();
			box.input_tgl = false;
		}
		if (com.memo_tgl) {
			GM.BackBtnOnMouseDown(GM.BackBtnStr);
			GM.UpScreen("St04_Costume", "Upscreen");
			SerifuCnt = 14;
			SerifuChange();
			com.memo_tgl = false;
		}
		if (clear_flg) {
			Sub.GoResult();
		}
	}
	
	public void RedirectedOnTriggerEnter (Collider collider) {
		if (collider.gameObject.name == string.Empty) {
		}
	}
	
	public void RedirectedOnCollisionEnter (Collision collision) {
		if (collision.gameObject.name.Contains(string.Empty)) {
		}
	}
	
	/* フェードアウトアニメーション */
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec) {
		// aTime grows at half the frame time, so the fade lasts about twice sec: with sec 0.5
		// alpha falls from 1 to 0 over roughly one second.
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += ((Time.deltaTime) / 2.0f); // 速さ調整
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, (1 - aTime / sec));
			yield return 0;
		}
		yield return 0;
	}
	
	/* フェードインアニメーション */
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec) {
		// Same timing as GoAlpha0 with alpha rising from 0 to 1.
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += ((Time.deltaTime) / 2.0f); // 速さ調整
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, (aTime / sec));
			yield return 0;
		}
		yield return 0;
	}
	
	/* 指定したGimmickでUpScreenを表示する。 */
	private void Textup (string gimmic="TextUp") {
		GM.UpScreen(gimmic, "Upscreen");
	}
	
	/* Upscreenから自分を挟んで欲しいスクリーンに移動する。 */
	private void ScreenChange (string screen) {
		GM.UpScreenChange(GM.BackBtnStr, screen);
	}
	
	/* TK2D True、表示と当たり判定を有効化 */
	private void Tk2dTrue (tk2dSprite sprite) {
		sprite.collider.enabled = true;
		sprite.renderer.enabled = true;
	}
	
	/* TK2D False、非存在 */
	private void Tk2dFalse (tk2dSprite sprite) {
		sprite.collider.enabled = false;
		sprite.renderer.enabled = false;
	}
	
	/* アイテム獲得処理 > 戻る > Upscreen変更 > スクリーン変更する。 */
	private void ItemGet(string sprite, int num=0) {
		GM.BackBtnOnMouseDown(GM.BackBtnStr);
		GM.UpScreen(sprite, "Upscreen");
		SerifuCnt = num;
		SerifuChange();
	}
	
	/* セリフ送りボタンと閉じるボタンを非表示 */
	private void InvokeHide () {
		UpscreenCloseBtn.SetActive(false);
		BtnTap.SetActive(false);
	}
	#endregion
	
	
	#region //Select
	[System.Serializable]
	private struct Select {
		public tk2dSprite btn_yes, btn_no, text_bg;
		public string mode;
	}
	[SerializeField] Select select;
	
	private void ShowSelect() {
		// text_bg gets 128/255 while the buttons are up and 0 again in GimmicAnswer.
		select.text_bg.SetColor (128f/255f);
		ScreenChange("TextUp");
		Tk2dTrue(select.btn_yes);
		Tk2dTrue(select.btn_no);
		Invoke("InvokeHide", 0.001f);
	}
	
	/// <summary>
	/// Either answer hides the buttons, but only the "evil" mode acts: "yes" commits Sub.route to
	/// "evil", calls IM.UseItemViewDisable(2), starts the melt and shows entry 35, while "no"
	/// simulates a back press and clears the mode.
	/// </summary>
	private void GimmicAnswer (string ans) {
		Tk2dFalse(select.btn_yes);
		Tk2dFalse(select.btn_no);
		select.text_bg.SetColor (0f);
		if (ans == "yes" && select.mode == "evil") {
			Sub.route = "evil";
			IM.UseItemViewDisable(2);
			StartCoroutine("CostumeMelt");
			SerifuCnt = 35;
			SerifuChange();
			// The tap button stays hidden until CostumeMelt re-enables it after its fade.
			BtnTap.SetActive(false);
		}
		else if (ans == "no" && select.mode == "evil") {
			GM.BackBtnOnMouseDown(GM.BackBtnStr);
			select.mode = string.Empty;
		}
	}
	#endregion
	
	#region //Fool
	[System.Serializable]
	private struct Fool {
		public tk2dSprite st04_balloon;
		public tk2dSprite[] st04_balloon2;
	}
	[SerializeField] Fool fool;
	
	//箱を開いた状態にして、鍵を表示します。
	private void FoolKeyShow () {
		box.up_st04_box.SetSprite("st01_up_box_03");
		box.st01_key.renderer.enabled = true;
		GM.UpScreenChange("St04_Input", "St04_Box");
	}
	
	//テンキーを閉じて箱を開き、鍵を表示します。
	private void ShowKey () {
		GM.UpScreenChange("St04_Input", "St04_Box");
		box.up_st04_box.SetSprite("st01_up_box_02");
		box.st01_key.transform.localPosition = new Vector3(0f, -0.4f, -0.02f);
		box.st01_key.renderer.enabled = true;
		box.st01_key.collider.enabled = true;
		SerifuCnt = 59;
		SerifuChange();
	}
	
	//脱出の類。
	private void KeyGet () {
		ItemGet("item_st01_key", 52);
	}
	
	private void KeyGetFool () {
		KeyGet();
		// Set after KeyGet, so the next dialogue step continues from entry 53.
		SerifuCnt = 53;
	}
	
	//バルーンに触れたときの動作
	IEnumerator Balloon_Anim () {
		com.balloon_anim.Play("st04 Animation");
		GM.UpScreenChange("St04_Box", "TextUp");
		Invoke("InvokeHide", 0.001f);
		yield return new WaitForSeconds(3f);
		AudioController.Play("st04_pan");
		for (int i=0; i<3; i++) {
			fool.st04_balloon2[i].collider.enabled = false;
			fool.st04_balloon2[i].renderer.enabled = false;
		}
		StartCoroutine("Flash");
		fool.st04_balloon.renderer.enabled = false;
		fool.st04_balloon.collider.enabled = false;
		box.st01_key.collider.enabled = true;
		BtnTap.SetActive(true);
		StopCoroutine("Balloon_Anim");
	}
	
	/* 衣装が溶ける演出 */
	IEnumerator CostumeMelt () {
		AudioController.Play("steamiron");
		GM.UpScreenChange("TextUp", "St04_Costume");
		yield return StartCoroutine(GoAlpha255(evil.St04_Melt, 0.5f));
		// With 0.5 seconds passed to GoAlpha255 the tap button returns after about one second.
		BtnTap.SetActive(true);
	}
	
	/* 画面フラッシュ */
	IEnumerator Flash () {
		com.flash.enabled = true;
		yield return new WaitForSeconds(.1f);
		com.flash.enabled = false;
		StopCoroutine("Flash");
	}
	#endregion
	
	#region //Wig
	[System.Serializable]
	private class Wig {
		public tk2dSprite[]	w_sprt;
		public bool[]		up_tgl = new bool[3];
		public tk2dSprite	dummy_wid;
		public bool			see_flg;
		public bool			iron_flg = false;
	}
	[SerializeField] Wig wig;
	#endregion
	
	#region //Evil
	[System.Serializable]
	private struct Evil {
		public tk2dSprite St04_Melt;
	}
	[SerializeField] Evil evil;
	#endregion
	
	/// <summary>
	/// An earlier "evil" choice is kept; only the dialogue differs.
	/// </summary>
	private void FoolRoute () {
		if (Sub.route != "evil") {
			Sub.route = "fool";
		}
		SerifuCnt = 24;
		SerifuChange();
	}
	
	private void EvilRoute () {
		SerifuCnt = 39;
		SerifuChange();
	}
	
	private void GeniusRoute () {
		if (Sub.route != "evil") {
			Sub.route = "genius";
		}
		SerifuCnt = 50;
		SerifuChange();
	}
	
	#region //Box系
	[System.Serializable]
	private struct Box {
		public bool input_tgl;
		
		public GameObject	st04_input;
		public tk2dSprite[]	st04_box;
		
		//Inputの内部処理に関するもの。
		public int			input_cnt { get; set; }
		public tk2dSprite[]	num_sprt;
		public GameObject[] input_obj;
		public string		input_num;
		public tk2dSprite	open_text, error_text;
		public string		text;
		
		//箱が開いた後に処理するものです。
		public tk2dSprite	up_st04_box;
		public tk2dSprite	st01_key;
	}
	[SerializeField] Box box;
	
	/// <summary>
	/// Input stops at six digits. Each digit fills the next num_sprt slot and is appended as text:
	/// pressing 4 then 0 gives input_num "40" and input_cnt 2.
	/// </summary>
	private void TenkeyChange (int num) {
		if (box.input_cnt == 6) { return; }
		box.num_sprt[box.input_cnt].SetSprite("tenkey_n_"+num);
		box.num_sprt[box.input_cnt].renderer.enabled = true;
		box.input_num = box.input_num + num;
		box.input_cnt++;
	}
	#endregion
	
	#region //Common
	[System.Serializable]
	private struct Common {
		public bool			memo_tgl, memo_see;
		public tk2dSprite	steam_dummy;
		public Animation	balloon_anim;
		public tk2dSprite	hair_dummy;
		public tk2dSprite	st04_steam;
		public tk2dSprite	st04_hair;
		
		public GameObject	St04_Memo;
		public GameObject	st04_Middle;
		public bool			middle_see;
		
		public tk2dSprite	Bg01_Door02;
		public tk2dSprite	Bg01_DoorOpen;
		public UISprite		flash;
	}
	[SerializeField] Common com;
	
	/* 服台下にある隠れ部屋の扉を開く。 */
	private void DoorOpen () {
		AudioController.Play("gacha");
		com.Bg01_DoorOpen.renderer.enabled = true;
		com.Bg01_DoorOpen.collider.enabled = true;
		com.Bg01_Door02.collider.enabled = true;
	}
	#endregion
	
	#region //Tenkey系 - Fool, Evil, Geniusを分岐させる処理。
	//正解判定と間違えた判定。ミスでSerifu変更とか。
	private void TenkeyCheck () {
		if (box.input_num == "403957") {
			AudioController.Play("good_red");
			box.text = "red";
			StartCoroutine("TenkeyText");
			for (int i=0; i<box.input_obj.Length; i++) {box.input_obj[i].collider.enabled = false;}
			box.st04_input.collider.enabled = false;
			box.input_tgl = false;
			FoolRoute();
		}
		else if (box.input_num == "403342") {
			AudioController.Play("good_red");
			box.text = "red";
			StartCoroutine("TenkeyText");
			for (int i=0; i<box.input_obj.Length; i++) {box.input_obj[i].collider.enabled = false;}
			box.st04_input.collider.enabled = false;
			box.input_tgl = false;
			Sub.route = "evil";
			EvilRoute();
		}
		else if (box.input_num == "483957") {
			AudioController.Play("good_green");
			box.text = "green";
			StartCoroutine("TenkeyText");
			for (int i=0; i<box.input_obj.Length; i++) {box.input_obj[i].collider.enabled = false;}
			box.st04_input.collider.enabled = false;
			box.input_tgl = false;
			GeniusRoute();
		}
		else {
			AudioController.Play("bad");
			box.text = "error";
			StartCoroutine("TenkeyText");
			// Called directly instead of through SerifuChange, so no "pi" sound plays and the
			// button states stay as they were; SerifuCnt becomes 58.
			SerifuProcessing(57, serifu);
		}
	}
	
	//Inputをリセットしてる。
	private void TenkeyReset () {
		// Hides every digit slot, not just the filled ones.
		box.input_num = string.Empty;
		box.input_cnt = 0;
		for (int i=0; i<box.num_sprt.Length; i++){ box.num_sprt[i].renderer.enabled = false; }
	}
	
	/* Tenkeyの切り替えのためのコルーチンとなります。 */
	IEnumerator TenkeyText () {
		//赤表示
		if (box.text == "red") {
			for (int i=0; i<box.input_cnt; i++) {
				box.num_sprt[i].renderer.enabled = false;
			}
			box.open_text.color = new Color(1f, 0f, 0f);
			box.open_text.renderer.enabled = true;
		}
		//緑表示
		else if (box.text == "green") {
			for (int i=0; i<box.input_cnt; i++) {
				box.num_sprt[i].renderer.enabled = false;
			}
			box.open_text.color = new Color(0f, 1f, 0f);
			box.open_text.renderer.enabled = true;
		}
		//不正解
		else if (box.text == "error") {
			for (int i=0; i<box.input_cnt; i++) {
				box.num_sprt[i].renderer.enabled = false;
			}
			for (int i=0; i<box.input_obj.Length; i++) {
				box.input_obj[i].collider.enabled = false;
			}
			box.error_text.renderer.enabled = true;
			yield return new WaitForSeconds(1.5f);
			// The same digits come back because input_num is not cleared; InputDelete clears them.
			for (int i=0; i<box.input_cnt; i++) {
				box.num_sprt[i].renderer.enabled = true;
			}
			for (int i=0; i<box.input_obj.Length; i++) {
				box.input_obj[i].collider.enabled = true;
			}
			box.error_text.renderer.enabled = false;
		}
		StopCoroutine("TenkeyText");
	}
	#endregion
}
