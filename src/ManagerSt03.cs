/*
 * Runs the dialogue and puzzle logic for one stage: it shows scripted lines from a text list,
 * reacts to taps on scene objects, and hands out and combines items. Scene taps go through
 * GimmicAction, which either acts directly or moves SerifuCnt to the start of a block of lines and
 * calls SerifuChange. Each shown line can carry an action number that TextActction runs, such as
 * giving an item, opening the door or showing a yes/no choice. Answers to that choice set
 * Sub.route to "fool", "evil" or "genius", and each route plays its own closing lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System;

public class ManagerSt03 : MonoBehaviour {
	
	public GameManager	GM;			//ゲームマネージャー
	public CharacterManager CM;		//キャラクターマネージャー
	public ItemManager IM;			//アイテムマネージャー
	public BtnManager BM;			//ボタンマネージャー
	public SubManager Sub;			//サブマネージャー
	
	public GameObject BtnTap;		//セリフ進行用画面全体ボタン
	public GameObject UpscreenCloseBtn;		//セリフ進行用画面全体ボタン
	public UILabel SerifuLabel;		//セリフ記述用ラベル
	public TextList serifu;			//セリフリスト
	/// <summary>
	/// Index of the next line to show; SerifuProcessing moves it forward by one after each line.
	/// </summary>
	private int SerifuCnt;			//セリフ進行用
	private bool clear_flg;			//クリア判定
	/// <summary>
	/// Set by line action 1 and used once by BackBtnAction to start play after the opening text.
	/// </summary>
	private bool start_timer;			//タイマー開始判定

	public UISprite BtnMenu;

	[SerializeField]
	private Obj obj;			//固有ギミック登録用：ゲームオブジェクト

	public GameObject[] uibtn = new GameObject[2];

	[SerializeField]
	private Select select;			//固有ギミック登録用：ゲームオブジェクト

	[System.Serializable]
	private struct Obj
	{
		public tk2dSprite gum_dummy;
		public tk2dSprite hand_dummy;
		public tk2dSprite tape_dummy;
		public tk2dSprite st03_gum;

		/// <summary>
		/// These flags are properties, so the Inspector cannot set them; they start as false or
		/// null on each run.
		/// </summary>
		public bool gum_up_flg{get;set;}			// フラグ処理
		public bool handuse_flg{get;set;}			// フラグ処理
		public string select_mode{get;set;}			// フラグ処理
		public string route_ab{get;set;}			// フラグ処理

		public GameObject Bg01_Door01;
		public tk2dSprite Bg01_DoorOpen;
		public bool gum_get{get;set;}			// フラグ処理
		public tk2dSprite Up_St03_Hand;
		public UISprite flash;
		public tk2dSprite TextBg;

	}
	[System.Serializable]
	private struct Select
	{
		public tk2dSprite btn_yes;
		public tk2dSprite btn_no;

	}

	// Use this for initialization
	void Start () {

		Sub.TimerInit ();
		Sub.LightSwitch ();
		StartCoroutine ("_Start");

	}

	IEnumerator _Start(){
		uibtn [0].SetActive (false);
		uibtn [1].SetActive (false);
		yield return new WaitForSeconds (3.5f);
		Sub.TimerStart ();

		obj.Bg01_DoorOpen.renderer.enabled = false;

		Sub.LightSwitch();

		GM.UpScreen("TextUp","TextUp");

		BtnTap.SetActive (true);
		UpscreenCloseBtn.SetActive(false);

		SerifuCnt=0;
		SerifuChange();

	}
	/// <summary>
	/// Looks one line ahead: if the next entry's character is "End", the current line closes its
	/// block, so the tap-to-advance button is swapped for the close button. The list must hold an
	/// entry at SerifuCnt+1, or the index fails.
	/// </summary>
	public void SerifuChange(){
		AudioController.Play("pi");
		if(serifu.data[SerifuCnt+1].character.ToString()=="End"){
			SerifuProcessing(SerifuCnt,serifu);
			BtnTap.SetActive(false);
			UpscreenCloseBtn.SetActive(true);
		}else{
			BtnTap.SetActive(true);
			UpscreenCloseBtn.SetActive(false);
			SerifuProcessing(SerifuCnt,serifu);
		}
	}
	/// <summary>
	/// Lays out the label for the speaker's side, shows the character and text, runs the line's
	/// action if it has one, then moves to the next line.
	/// </summary>
	private void SerifuProcessing(int num,TextList text){
		
		string position;
		string character;

		position = text.data [num].position.ToString ();
		character = text.data [num].character.ToString ();
		//設定
		if (position == "Left") {
			// For "Left" the label's left edge is inset by 152; "Right" insets the right edge by
			// 141; "Center" insets both sides by 76. Any other value keeps the last layout.
			SerifuLabel.leftAnchor.absolute = 152+0;
			SerifuLabel.rightAnchor.absolute = 0+0;
			SerifuLabel.ResetAndUpdateAnchors();

			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;

		} else if (position == "Right") {
			SerifuLabel.leftAnchor.absolute = 11+0;
			SerifuLabel.rightAnchor.absolute = -141+0;
			SerifuLabel.ResetAndUpdateAnchors();

			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;

		} else if (position == "Center") {
			SerifuLabel.leftAnchor.absolute = 76;
			SerifuLabel.rightAnchor.absolute = -76;
			SerifuLabel.ResetAndUpdateAnchors();

			SerifuLabel.pivot = UIWidget.Pivot.Top;
		}
		
		CM.CharaOn(character,position);
		
		SerifuLabel.text = text.data[num].Text;

		// Action 0 means no action.
		if(text.data[num].num!=0){
			TextActction(text.data[num].num);
		}

		SerifuCnt++;
	}

	/// <summary>
	/// Runs the action number attached to a line; numbers with no case, and case 5, do nothing.
	/// </summary>
	private void TextActction(int num){
		switch(num){

			case 1://セリフアクション1
				start_timer=true;
				//スタート
			break;
			
			case 2://セリフアクション2
				
				obj.st03_gum.renderer.enabled=false;
				obj.st03_gum.collider.enabled =false;
				AudioController.Play("item_get");
				// Keeps the snack shelf from replaying the gum lines after the gum is taken.
				obj.gum_get=true;
				IM.ItemGet (1, "item_st03_gum");
				break;

			case 3://セリフアクション3
				AudioController.Play("item_get");
				IM.ItemGet (2, "item_st03_hand");
				break;

			case 4://セリフアクション4
				ShowSelect();
				break;

			case 5://セリフアクション5
				
				break;

			case 6://セリフアクション6
				DoorOpen();
				break;

			case 7://セリフアクション7
				GumHand();
				break;

			case 8://セリフアクション8
				AudioController.Play("item_get");
				IM.ItemGet (3, "item_st03_tape");
				break;

			case 9://セリフアクション9
				GumSelect();
				break;

			case 10://セリフアクション10
				AudioController.Play("st03_pachi");
				StartCoroutine("Flash");
				break;

			case 11://テープ通常
				GM.UpScreenChange(GM.BackBtnStr, "item_st03_tape");
				break;


			
		}
	}
	//ギミック登録用関数
	private void GimmicAction(string GimmicName){
		if (GimmicName == "Bg01_DoorOpen") {
			Sub.GoResult ();
			AudioController.Stop("main");
		}
		// The light check comes first, and after it the first item found wins. For example, with
		// both Item1 and Item2 held, only the Item1 lines (from 20) play.
		if (GimmicName == "Bg01_Door01") {
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else if (IM.item_state.Contains("Item1")) {
				AudioController.Play("st03_pachi");
				SerifuCnt = 20;
				SerifuChange();
			} else if (IM.item_state.Contains("Item4")) {
				DoorOpen(); 
				SerifuCnt = 47;
				SerifuChange();
			} else if (IM.item_state.Contains("Item5")) {
				DoorOpen();
				SerifuCnt = 52;
				SerifuChange();
			} else if (IM.item_state.Contains("Item2")) {
				AudioController.Play("bubububu");
				// Marks that the next yes/no answer belongs to the "fool" choice.
				obj.select_mode="fool";
				SerifuCnt = 27;
				SerifuChange();
			} else {
				SerifuCnt = 13;
				SerifuChange();
			}
		}
		if (GimmicName == "Bg02_Snack") {
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else if(!obj.gum_get){
				SerifuCnt = 15;
				SerifuChange();
			}
		}

		if (GimmicName == "St03_Gum") {
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
			AudioController.Play("hirameki");
				GM.UpScreenChange(GM.BackBtnStr, "item_st03_gum");
				SerifuCnt = 17;
				SerifuChange();
				obj.gum_dummy.renderer.enabled=false;
			}
		}
		if (GimmicName == "St03_Hand") {
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("item_st03_hand","Upscreen");
				SerifuCnt = 23;
				SerifuChange();
				obj.hand_dummy.renderer.enabled=false;
				obj.hand_dummy.collider.enabled=false;
			}
		}
		if (GimmicName == "St03_Tape") {
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				SerifuCnt = 56;
				SerifuChange();
			}
		}
		// Only responds once the player has answered yes to the "fool" choice, which sets
		// handuse_flg.
		if (GimmicName == "Up_St03_Hand" && obj.handuse_flg == true) {//geniusのアイテム組み合わせ

			if (IM.item_state.Contains("Item1")) {
				
				obj.select_mode="evil";
				AudioController.Play("hirameki");
				SerifuCnt = 39;
				SerifuChange();
					
			}else if(IM.item_state.Contains("Item3")){
				IM.UseItemViewDisable(3);
				IM.UseItemViewDisable(2);
				GeniusRoute();
			} else{
				SerifuCnt = 31;
				SerifuChange();
			}
		}
		
		if (GimmicName == "Btn_Yes") {
			// Both answers restore the text background's alpha, which ShowSelect raised, and hide
			// the two buttons before the chosen route runs.
			obj.TextBg.SetColor(0f); 
			select.btn_yes.renderer.enabled = false;
			select.btn_yes.collider.enabled = false;
			select.btn_no.renderer.enabled = false;
			select.btn_no.collider.enabled = false;
			if(obj.select_mode == "fool"){
				SerifuCnt = 31;
				SerifuChange();
				obj.handuse_flg = true;
				// Clearing the mode means a later Yes or No press does nothing until a new choice
				// is set.
				obj.select_mode=string.Empty;
			}else if(obj.select_mode == "evil") {
				EvilRoute();
			}
		} else if (GimmicName == "Btn_No") { 
			obj.TextBg.SetColor(0f); 
			select.btn_yes.renderer.enabled = false;
			select.btn_yes.collider.enabled = false;
			select.btn_no.renderer.enabled = false;
			select.btn_no.collider.enabled = false;
			if(obj.select_mode == "fool"){
				FoolRoute();
			}else if(obj.select_mode == "evil") {
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
			}
		}
	}

	//ボタンアクション登録用関数
	public void TapBtnAction()
	{

	}
	public void BackBtnAction()
	{
		// After the opening lines, closing the text screen starts the music, turns on the menu and
		// UI buttons and resets the line index.
		if(start_timer){
			AudioController.PlayMusic("main");
			BtnMenu.collider2D.enabled = true;
			uibtn [0].SetActive (true);
			uibtn [1].SetActive (true);
			start_timer = false;
			SerifuCnt =0;
		}
		if(clear_flg){
			Sub.GoResult ();
		}
	}
	
	//トリガー(呼び出しが必要）
	public void RedirectedOnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name == string.Empty)
		{
		}

	}
	//コリジョン(呼び出しが必要）
	public void RedirectedOnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Contains(string.Empty))		//流用可能
		{

		}
	}
	
	/// <summary>
	/// Time is halved, so the fade lasts 2×sec seconds; with sec = 1, alpha runs from 1 down to 0
	/// over two seconds. The last step can leave alpha a little below 0.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
	{	
		float aTime = 0;								
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Same pace as GoAlpha0; alpha rises as aTime/sec, reaching 1 after 2×sec seconds.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
	{	
		float aTime = 0;								
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
			yield return 0;
		}
		yield return 0;
	}

	/// <summary>
	/// Each route records its name in Sub and plays its own block of lines: 35 for fool, 43 for
	/// evil, 60 for genius.
	/// </summary>
	private void FoolRoute(){
		AudioController.Play("bubububu");
		Sub.route = "fool";
		SerifuCnt = 35;
		SerifuChange();
	}
	private void EvilRoute(){
		Sub.route = "evil";
		SerifuCnt = 43;
		SerifuChange();
	}
	private void GeniusRoute(){
		Sub.route = "genius";
		TapeHand();
		SerifuCnt = 60;
		SerifuChange();

	}
	
	/// <summary>
	/// Raises the text background's alpha to about half and shows the yes/no buttons.
	/// </summary>
	private void ShowSelect(){
		obj.TextBg.SetColor(0.5019608f); 
		select.btn_yes.renderer.enabled = true;
		select.btn_yes.collider.enabled = true;
		select.btn_no.renderer.enabled = true;
		select.btn_no.collider.enabled = true;
		// The hide is delayed because ShowSelect runs inside SerifuProcessing, and SerifuChange
		// turns the tap or close button back on after it; the delayed call runs later and hides
		// both.
		Invoke("InvokeHide",0.001f); 
	}
	private void InvokeHide()
	{
		UpscreenCloseBtn.SetActive(false);
		BtnTap.SetActive(false);
	}
	private void DoorOpen(){

		AudioController.Play ("gacha");
		obj.Bg01_Door01.collider.enabled=false;
		obj.Bg01_DoorOpen.renderer.enabled=true;
		obj.Bg01_DoorOpen.collider.enabled=true;
	}
	private void GumHand(){
		//アイテムを切り替える

		IM.UseItemViewDisable (1);
		IM.UseItemViewDisable (2);

		AudioController.Play ("item_get");
		// The gum and hand views are replaced by a single combined item in slot 4.
		IM.ItemGet(4,"item_st03_hand2");
		GM.UpScreenChange(GM.BackBtnStr, "item_st03_hand2");
	}
	private void TapeHand(){
		//アイテムを切り替える
		AudioController.Play ("item_get");
		
		// Reuses slot 4, so the tape-and-hand item replaces the gum-and-hand item.
		IM.ItemGet(4,"item_st03_hand3");
		
		obj.tape_dummy.renderer.enabled=false;
		obj.tape_dummy.collider.enabled=false;

		GM.UpScreenChange(GM.BackBtnStr, "item_st03_hand3");
	}
	private void GumSelect(){
		GM.UpScreenChange(GM.BackBtnStr, "TextUp");
		ShowSelect();
	}


	/// <summary>
	/// Shows the flash sprite for 0.1 seconds, then hides it again.
	/// </summary>
	IEnumerator Flash(){
		
		obj.flash.enabled = true;
		
		yield return new WaitForSeconds (0.1f);

		obj.flash.enabled = false;
		
		StopCoroutine ("Flash");
	}
}
