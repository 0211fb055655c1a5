/*
 * Runs stage 1 of a Unity puzzle scene: an opening dialogue, a paged tutorial, a box opened by a
 * tenkey code, and three routes (fool, evil, genius) that lead to a key and an opening door. Start
 * shows the first dialogue line after a short delay; SerifuChange then shows entries of serifu in
 * order, tracked by SerifuCnt. An entry with a nonzero num makes TextActction run a scripted step.
 * GimmicAction takes a tapped object's name, usually jumps SerifuCnt to a fixed entry and calls
 * SerifuChange. SerifuCnt, the box input buffer, Sub.route and prolo.timer_start are the state
 * these methods share.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt01 : MonoBehaviour {
	public GameManager GM;							//ゲームマネージャー参照
	public CharacterManager CM;						//キャラクターマネージャー参照
	public ItemManager IM;							//アイテムマネージャー参照
	public BtnManager BM;							//ボタンマネージャー参照
	public SubManager Sub;							//サブマネージャー参照

	#region StartAndEndruns プロモデータをここに
	//起動時に１回
	[SerializeField] private Prologue prolo;
	#endregion

	//----ギミックに配置する情報，じぶんせっけいで----
	#region Gimmick プロモデータをここに
	[SerializeField] private GimmicBox box;		//宝箱データ
	/// <summary>
	/// Inside this class the name Object refers to the nested struct below, not UnityEngine.Object.
	/// </summary>
	[SerializeField] private Object obj;		//宝箱で出現するオブジェクトたち
	[SerializeField] private Fool fool;			//フールオレ
	[SerializeField] private Evil evil;			//イーヴルオレ
	[SerializeField] private Genius genius;		//ジーニアスオレ
	[SerializeField] private DoorData door;		//扉データ
	#endregion

	public UISprite BtnMenu;						//メニューボタン
	public tk2dSprite Tuterial;						//チュートリアル
	public GameObject BtnTap;						//進むボタン
	public GameObject UpscreenCloseBtn;				//アップスクリーンを閉じるボタン(フリックやタップで)
	public GameObject Toptoolbar;					//サブ情報のツールバー
	public GameObject BottomToolbar;				//ヒントツールバー
	public UILabel SerifuLabel;						//セリフを表示するラベル
	public TextList serifu;			//セリフリスト

	/// <summary>
	/// Index of the next serifu entry to show. SerifuChange shows data[SerifuCnt] and then
	/// increments it, so after a call it points one past the shown line.
	/// </summary>
	private int SerifuCnt;							//何番目のセリフにいるのか
	private bool clear_flg;							//クリアしたか
	/// <summary>
	/// Counts tutorial pages already advanced, from 0 to 4. Nothing resets it.
	/// </summary>
	private int tute_cnt;							//チュートリアル(TextSt01で，Text＿01にのみ使用)


	#region StartAndEndScripts
	//起動時の処理．この下に作っちゃだめ!!
	void Start(){
		Toptoolbar.SetActive(false);
		Singleton<AdManager>.Instance.BannerHide("");
		Sub.TimerInit();
		// The coroutine is started by name.
		StartCoroutine("_Start");
	}

	private IEnumerator _Start(){
		yield return new WaitForSeconds (0.5f);
		AudioController.PlayMusic("ga-ya");
		GM.UpScreen("TextUp","TextUp");
		BtnTap.SetActive(true);
		UpscreenCloseBtn.SetActive(false);
		// Resets to the first entry so the opening dialogue starts at data[0].
		SerifuCnt = 0;
		SerifuChange();
		Singleton<AdManager>.Instance.BannerHide("");
	}
	#endregion

	//----ボタンアクション----
	#region ButtonActions
	//テキスト進む．この下にもう作っちゃだめ!!
	public void SerifuChange(){
		AudioController.Play("pi");

		if(serifu.data[SerifuCnt + 1].character.ToString() == "End"){
			SerifuProcessing(SerifuCnt, serifu);
			BtnTap.SetActive(false);
			UpscreenCloseBtn.SetActive(true);
		} else {
			BtnTap.SetActive(true);
			UpscreenCloseBtn.SetActive(false);
			SerifuProcessing(SerifuCnt, serifu);
		}

		SerifuCnt ++;

		// SerifuCnt - 1 is the entry just shown. Its action runs after the text is set, so an
		// action that jumps SerifuCnt and calls SerifuChange again (such as 9) replaces the line
		// just shown with another block.
		if(serifu.data[SerifuCnt - 1].num != 0){
			TextActction ( serifu.data[SerifuCnt - 1].num);
		}
	}

	//テキストの表示変更
	private void SerifuProcessing(int num,TextList text){
		// position and character are compared as their ToString text.
		string position = text.data[num].position.ToString();
		string character = text.data[num].character.ToString();

		// Each known position sets the label's horizontal anchor offsets and pivot. Any other
		// position keeps the anchors left by the previous line.
		if(position == "Left"){
			SerifuLabel.leftAnchor.absolute = 152;
			SerifuLabel.rightAnchor.absolute = 0;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		} else if(position == "Right"){
			SerifuLabel.leftAnchor.absolute = 11;
			SerifuLabel.rightAnchor.absolute = -141;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		} else if(position == "Center"){
			SerifuLabel.leftAnchor.absolute = 76;
			SerifuLabel.rightAnchor.absolute = -76;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.Top;
		}

		CM.CharaOn(character,position);
		SerifuLabel.text = text.data[num].Text;
	}

	//第２引数のテキストリストの，数字に対応した中身を実行
	private void TextActction(int num){
		// Codes 5 and 11 do nothing. Codes 50 and 51 hand over the key and the wrench.
		switch(num){
		case 1:
			ProloDoor();
			break;
		case 2:
			ProloMemo();
			break;
		case 3:
			GM.UpScreenChange ("St01_Memo","TextUp");
			break;
		case 4:
			AudioController.Play("gacha_gacha");
			break;
		case 5:
			break;
		case 6:					//フール START
			FoolShowKey();
			break;
		case 7:
			// The key shown by FoolShowKey only becomes tappable here.
			obj.st01_key.collider.enabled = true;
			break;					//フール END
		case 8:					//イーヴル START
			EvilShowSelect();
			break;
		case 9:
			GeniusShowKey();
			break;
		case 10:
			DoorOpen();
			break;
		case 11:
			break;
		case 12:
			prolo.timer_start = true;
			break;
		case 13:
			EvilSub();
			break;
		// The wrench becomes inventory item 1 and leaves the scene. Its upper-screen copy becomes
		// tappable and leads to entry 61.
		case 51:
			AudioController.Play("item_get");

			obj.up_st01_wrench.collider.enabled = true;
			IM.ItemGet(1,"item_st01_wrench");
			Tk2dFalse(obj.st01_wrench);

			break;
		// The key becomes item 2, which Bg01_Door01 checks before the door can open.
		case 50:
			AudioController.Play("item_get");

			IM.ItemGet(2,"item_st01_key");
			Tk2dFalse(obj.st01_key);

			break;
		}
	}

	//ロングクリック時にギミックの名前を検出して動作する処理
	private void GimmicAction(string GimmicName){
		// Each tap moves one page and shows sprite "tute_0" + (tute_cnt + 1). Example: tute_cnt 0
		// becomes 1 and shows tute_02. Once tute_05 is showing (tute_cnt 4), the next tap runs the
		// same closing steps as Tute_Close.
		if(GimmicName == "Tute_Next"){
			if(tute_cnt == 4){
				AudioController.Play("pipipi");
				BtnMenu.collider2D.enabled = true;
				Sub.TimerStart();
				prolo.timer_start = false;
				SerifuCnt = 0;
				BottomToolbar.SetActive(true);
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				AudioController.PlayMusic("main");
				Toptoolbar.SetActive(true);
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
			}else{
				tute_cnt ++;
				Tuterial.SetSprite("tute_0" + (tute_cnt + 1));
			}
		}

		// Closing the tutorial starts the stage timer and clears timer_start, so Back no longer
		// reopens the tutorial. It also enables the menu, shows both toolbars, switches to the
		// main music and shows the banner.
		if(GimmicName == "Tute_Close"){
			AudioController.Play("pipipi");
			BtnMenu.collider2D.enabled = true;
			Sub.TimerStart();
			prolo.timer_start = false;
			SerifuCnt = 0;
			BottomToolbar.SetActive(true);
			GM.BackBtnOnMouseDown(GM.BackBtnStr);
			AudioController.PlayMusic("main");
			Toptoolbar.SetActive(true);
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
		}

		// Light mode takes priority. Next comes holding item 1 (entry 41), then being on the
		// genius or fool route (entry 59). Otherwise entry 25 is shown.
		if(GimmicName == "St01_Box"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			} else if (IM.item_state.Contains("Item1") == true) {
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("TextUp","Upscreen");
				AudioController.Play("hirameki");
				SerifuCnt = 41;
				SerifuChange();
			} else if(Sub.route == "genius" || Sub.route == "fool"){
				GM.UpScreen("TextUp","Upscreen");
				SerifuCnt = 59;
				SerifuChange();
			} else {
				GM.UpScreen("TextUp","Upscreen");
				SerifuCnt = 25;
				SerifuChange();
			}
		}

		// Without item 1 this opens the input screen, with St01_Box as the back target, and shows
		// entry 27.
		if(GimmicName == "St01_Input"){
			if(IM.item_state.Contains("Item1") == true){
				SerifuCnt = 41;
				SerifuChange();
			} else {
				GM.BackBtnOnMouseDown("St01_Box");
				GM.UpScreen("St01_Input","Upscreen");
				SerifuCnt = 27;
				SerifuChange();
			}
		}

		//イーヴル用
		if(GimmicName == "Btn_Yes"){
			// Restores the text background that EvilShowSelect dimmed to 128/255.
			obj.TextBg.SetColor(0);				
			IM.UseItemViewDisable(1);
			evil.btn_yes.renderer.enabled = false;
			evil.btn_yes.collider.enabled = false;
			evil.btn_no.renderer.enabled = false;
			evil.btn_no.collider.enabled = false;
			// Choosing yes spends item 1, locks the route to evil and starts the evil dialogue at
			// entry 44.
			Sub.route = "evil";
			EvilRoute();
		}else if(GimmicName == "Btn_No"){
			obj.TextBg.SetColor(0);				
			evil.btn_yes.renderer.enabled = false;
			evil.btn_yes.collider.enabled = false;
			evil.btn_no.renderer.enabled = false;
			evil.btn_no.collider.enabled = false;
			BM.PreBackBtn();
		}

		//レンチ
		if(GimmicName == "St01_Wrench"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				ItemGet("item_st01_wrench",29);
			}
		}

		//チュートリアル
		if(GimmicName == "St01_Hint"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				AudioController.Play("hirameki");
				SerifuCnt = 32;
				SerifuChange();
			}
		}

		//ポスター
		if(GimmicName == "Bg02_Poster"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				SerifuCnt = 34;
				SerifuChange();
			}
		}

		//宝箱
		if(GimmicName == "St01_Break"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				SerifuCnt = 63;
				SerifuChange();
			}
		}

		//扉
		if(GimmicName == "Bg01_DoorOpen"){
			Sub.GoResult();
			AudioController.Stop("main");
		}

		//宝箱から鍵出現
		if(GimmicName == "St01_Key"){
			KeyGet();

			for(int i = 0; i < box.st01_box.Length; i++){
				box.st01_box[i].collider.enabled = false;
			}
		}

		//ダミーの鍵
		if(GimmicName == "St01_KeyDummy"){
			KeyGet();

			evil.St01_KeyDummy.renderer.enabled = false;
			evil.St01_KeyDummy.collider.enabled = false;

			// st01_box.Length bounds this loop, so st01_break and st01_key_dummy need at least
			// that many elements.
			for(int i = 0; i < box.st01_box.Length; i++){
				box.st01_break[i].collider.enabled = false;
				evil.st01_key_dummy[i].renderer.enabled = false;
			}
		}

		//上段のレンチ
		if (GimmicName == "Up_St01_Wrench"){
			SerifuCnt = 61;
			SerifuChange();
		}


		//テンキーの番号押したとき
		if (GimmicName.Contains ("input_0")){
			AudioController.Play("tenkey");
			int num;
			int.TryParse (GimmicName.Replace ("input_0",""), out num);
			TenkeyChange (num);
		} else if (GimmicName == "InputEnter"){
			AudioController.Play("tenkey");
			TenkeyCheck ();
		} else if (GimmicName == "InputDelete"){
			AudioController.Play("tenkey");
			TenkeyReset ();
		}

		//扉を調べる
		if (GimmicName == "Bg01_Door01"){
			if(Sub.common.light_flg){
				GM.LightOffAction();
			}else if(IM.item_state.Contains ("Item2") == true){
				AudioController.Play("kacha");

				IM.UseItemViewDisable (2);
				GM.UpScreen ("TextUp","Textup");
				obj.Bg01_Door01.collider.enabled = false;
				SerifuCnt = 53;
				SerifuChange ();
			}
		}

	}
	#endregion

	//----画面アクション----
	//画面がタップされて、タップしたコライダーが実行する処理(エディタからTapManagerに登録して設定してください)
	public void TapBtnAction(){
	}

	//戻るボタンが押されて呼ばれる処理(エディタからBackBtnに登録して設定してください)
	public void BackBtnAction(){
		// While the prologue has ended and the tutorial has not been closed, Back reopens the
		// tutorial and resets the dialogue index.
		if(prolo.timer_start){
			TuterialCall();
			SerifuCnt = 0;
		}

		if (clear_flg == true) {
		}

	}
	//引数はコライダーです．当たり判定を取るオブジェクトをエディタで設定して作動させてください
	public void RedirectedOnTriggerEnter(Collider collider){
		if(collider.gameObject.name == ""){
		}
	}
	//引数はコライダーです．当たり判定を取るオブジェクトをエディタで設定して作動させてください
	public void RedirectedOnCollisionEnter(Collision collision){
		if (collision.gameObject.name.Contains ("")) {
		}
	}

	#region ProcessingMethods

	void TuterialCall(){
		GM.BackBtnOnMouseDown(GM.BackBtnStr);
		GM.UpScreen("Tute","Upscreen");
		BottomToolbar.SetActive(false);
		Singleton<AdManager>.Instance.BannerHide("");
	}

	/// <summary>
	/// Stops the opening music started in _Start, hides both open-door sprites and reveals the
	/// memo.
	/// </summary>
	void ProloDoor(){
		AudioController.Play("gacha");
		AudioController.Stop("ga-ya");
		prolo.Bg01_DoorOpen.renderer.enabled = false;
		prolo.St01_DoorOpen.renderer.enabled = false;
		prolo.St01_Memo.renderer.enabled = true;
	}

	void ProloMemo(){
		GM.UpScreenChange ("TextUp","St01_Memo");
		prolo.St01_Memo.renderer.enabled = false;		//メモ無くす
	}

	#region Tenkey
	void TenkeyChange(int num){
		// Accepts at most six digits. Each digit is shown as sprite "tenkey_n_" + num in slot
		// input_cnt and appended as text. Example: pressing 5 then 3 gives input_num "53" and
		// input_cnt 2.
		if (box.input_cnt == 6) {
			return;
		}

		box.num_sprt [box.input_cnt].SetSprite("tenkey_n_"+num);
		box.num_sprt [box.input_cnt].renderer.enabled = true;
		box.input_num += num;
		box.input_cnt ++;
	}

	void TenkeyCheck(){
		//合ってる
		if(box.input_num == "5"){
			AudioController.Play("good_red");
			obj.text = "red";
			StartCoroutine ("TenkeyText");
			for(int i = 0; i < box.input_obj.Length;i ++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.st01_input.collider.enabled = false;
			Sub.route = "fool";
			box.input_up_flg = false;
			FoolRoute();
		}else if(box.input_num == "3"){
			AudioController.Play("good_green");
			obj.text = "green";
			StartCoroutine ("TenkeyText");
			for(int i = 0; i < box.input_obj.Length;i ++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.st01_input.collider.enabled = false;
			Sub.route = "genius";
			box.input_up_flg = false;
			GeniusRoute();
		} else {
			AudioController.Play("bad");
			obj.text = "error";
			StartCoroutine ("TenkeyText");

			// The error line is drawn with SerifuProcessing directly, so SerifuCnt, the buttons
			// and text actions stay unchanged.
			SerifuProcessing(57, serifu);
		}
	}

	/// <summary>
	/// Empties the buffer and hides every digit slot, so the next digit goes into slot 0.
	/// </summary>
	void TenkeyReset(){
		box.input_num = "";
		box.input_cnt = 0;

		for(int i = 0; i  <box.num_sprt.Length; i ++){
			box.num_sprt[i].renderer.enabled = false;
		}
	}

	/// <summary>
	/// On red or green, the typed digits are hidden and open_text is shown in that color. On error,
	/// the digits are hidden and input is blocked for 1.5 seconds, then both are restored with the
	/// same input_cnt.
	/// </summary>
	private IEnumerator TenkeyText(){
		if(obj.text == "red"){
			for(int i = 0;i < box.input_cnt;i ++){
				box.num_sprt [i].renderer.enabled = false;
			}
			obj.open_text.color = new Color (1, 0, 0);
			obj.open_text.renderer.enabled = true;
		}else if(obj.text == "green"){
			for(int i = 0;i < box.input_cnt;i ++){
				box.num_sprt [i].renderer.enabled = false;
			}
			obj.open_text.color = new Color (0, 1, 0);
			obj.open_text.renderer.enabled = true;
		}else if(obj.text == "error"){
			for(int i = 0;i < box.input_cnt;i ++){
				box.num_sprt [i].renderer.enabled = false;
			}

			for(int i = 0; i < box.input_obj.Length;i ++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.error_text.renderer.enabled = true;
			yield return new WaitForSeconds(1.5f);
			for(int i = 0;i < box.input_cnt;i ++){
				box.num_sprt [i].renderer.enabled = true;
			}
			for(int i = 0; i < box.input_obj.Length;i ++){
				box.input_obj[i].collider.enabled = true;
			}
			obj.error_text.renderer.enabled = false;
		}
		StopCoroutine("TenkeyText");
	}
	#endregion

	#region StageRoute
	/// <summary>
	/// Each route starts its dialogue at a fixed entry: fool at 37, evil at 44, genius at 48.
	/// </summary>
	private void FoolRoute(){
		SerifuCnt = 37;
		SerifuChange();
	}

	private void EvilRoute(){
		SerifuCnt = 44;
		SerifuChange();
	}void EvilSub(){
		AudioController.Play("st01_pan");
		
			// Swaps each box for its broken version and shows its dummy key. Index i pairs the
			// three arrays.
			for(int i = 0; i < box.st01_box.Length; i ++){
			box.st01_box[i].renderer.enabled = false;
			box.st01_box[i].collider.enabled = false;
			box.st01_break[i].renderer.enabled = true;
			box.st01_break[i].collider.enabled = true;
			evil.st01_key_dummy[i].renderer.enabled = true;
		}

	}

	private void GeniusRoute(){
		SerifuCnt = 48;
		SerifuChange();
	}
	#endregion

	#region AboutMethod
	//アイテム入手時フール
	private void FoolShowKey(){
		// Shows the key and scorpion sprites but leaves the key untappable until text action 7.
		GM.UpScreenChange ("St01_Input","St01_Box");

		obj.up_st01_box.SetSprite ("st01_up_box_03");

		AudioController.Play("kya");

		obj.st01_key.renderer.enabled = true;
		fool.st01_scorpion.renderer.enabled = true;
	}

	//アイテム入手時イーヴル
	private void EvilShowSelect(){
		// Hides both advance buttons, so only yes or no can move the evil dialogue on.
		GM.UpScreenChange(GM.BackBtnStr, "TextUp");

		obj.TextBg.SetColor(128f / 255f);

		evil.btn_yes.renderer.enabled = true;
		evil.btn_yes.collider.enabled = true;
		evil.btn_no.renderer.enabled = true;
		evil.btn_no.collider.enabled = true;
	
		UpscreenCloseBtn.SetActive (false);
		BtnTap.SetActive(false);
	}

	//アイテム入手時ジーニアス
	private void GeniusShowKey(){
		// Moves the key into place, makes it tappable at once and chains straight to entry 59.
		GM.UpScreenChange("St01_Input","St01_Box");

		obj.up_st01_box.SetSprite ("st01_up_box_02");

		obj.st01_key.gameObject.transform.localPosition = new Vector3 (0, -0.40f, -0.02f);
		obj.st01_key.renderer.enabled = true;
		obj.st01_key.collider.enabled = true;
		SerifuCnt = 59;
		SerifuChange();
	}

	//アイテム入手時共通
	private void KeyGet(){

		ItemGet("item_st01_key", 50);
	}

	private void DoorOpen(){
		AudioController.Play("gacha");
		Tk2dTrue (door.Bg01_DoorOpen);
	}

	/// <summary>
	/// aTime grows by half of deltaTime, so the fade takes about twice sec. Example: sec 1 at 60
	/// fps adds 1/120 per frame, so it ends after about 120 frames. Alpha is 1 - aTime/sec.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec){
		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime/2.0f;
			sprite.color = new Color(sprite.color.r,sprite.color.g, sprite.color.b,1 - aTime / sec);
			yield return 0;
		}

		yield return 0;
	}

	/// <summary>
	/// Fades in with the same timing as GoAlpha0, with alpha aTime/sec.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec){
		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime/2.0f;
			sprite.color = new Color(sprite.color.r,sprite.color.g, sprite.color.b,aTime / sec);
			yield return 0;
		}

		yield return 0;
	}

	private void Textup(string gimmic = "TextUp"){
		GM.UpScreen(gimmic,"Upscreen");
	}

	private void ScreenChange(string screen){
		GM.UpScreenChange(GM.BackBtnStr,screen);
	}

	private void Tk2dTrue(tk2dSprite sprite){
		sprite.collider.enabled = true;
		sprite.renderer.enabled = true;
	}

	private void Tk2dFalse(tk2dSprite sprite){
		sprite.collider.enabled = false;
		sprite.renderer.enabled = false;
	}

	/// <summary>
	/// Returns to the back target, opens the named sprite as the upper screen and shows dialogue
	/// from entry num.
	/// </summary>
	private void ItemGet(string sprite, int num = 0){
		GM.BackBtnOnMouseDown(GM.BackBtnStr);
		GM.UpScreen(sprite, "Upscreen");
		SerifuCnt = num;
		SerifuChange();
	}

	private void InvokeHide () {
		UpscreenCloseBtn.SetActive (false);
		BtnTap.SetActive(false);
	}
	#endregion
	#endregion

	#region StructsData
	/// <summary>
	/// 特殊メソッド用のシリアライズ可能なデータ．SerializeFieldで他のスクリプトからいじくれます
	/// </summary>
	[System.Serializable]
	private struct Prologue{
		public tk2dSprite St01_Memo;				//落ちているメモ
		public tk2dSprite St01_DoorOpen;			//開いたドアの跡表示
		public tk2dSprite Bg01_DoorOpen;			//開いたドア
		public bool timer_start;					//プロロがおわったか
	};

	/// <summary>
	/// 特殊メソッド用のシリアライズ可能なデータ．SerializeFieldで他のスクリプトからいじくれます
	/// </summary>
	[System.Serializable]
	private struct GimmicBox{
		public tk2dSprite[] st01_box;				//宝箱のオブジェクトの複数
		public tk2dSprite[] st01_break;				//壊れた宝箱のオブジェクトの複数
		public tk2dSprite[] num_sprt;				//入力された番号の数字表示
		public GameObject[] input_obj;				//番号入力場所のオブジェクト

		public string input_num;					//入力された番号
		/// <summary>
		/// Unity serializes fields, not auto-properties, so input_up_flg and input_cnt start at
		/// their defaults and do not appear in the inspector.
		/// </summary>
		public bool input_up_flg{get;set;}			//入力上段ウィンドウが出現しているか，してないか
		public int input_cnt{get;set;}				//テンキーをおした回数
	};

	/// <summary>
	/// 特殊メソッド用のシリアライズ可能なデータ．SerializeFieldで他のスクリプトからいじくれます
	/// </summary>
	[System.Serializable]
	private struct Object{
		public tk2dSprite st01_wrench;				//宝箱から見つかるレンチ
		public tk2dSprite up_st01_wrench;			//ヒント中のレンチ
		public tk2dSprite up_st01_box;				//上段の宝箱
		public GameObject st01_input;				//番号入力装置
		public tk2dSprite st01_key;					//番号入力後、宝箱から見つかる鍵
		public GameObject Bg01_Door01;				//扉
		public tk2dSprite open_text;				//暗号解読成功したときに出るテキスト
		public tk2dSprite error_text;				//暗号解読失敗したときに出るテキスト
		public tk2dSprite TextBg;					//テキストを書くと出る背景colider有効

		public bool keyget_flg{get;set;}			//鍵を入手したか
		/// <summary>
		/// Set by TenkeyCheck to "red", "green" or "error" and read by TenkeyText to pick its
		/// display.
		/// </summary>
		public string text;							//番号と一致しているかどうか
		public bool timer_start{get;set;}			//タイマーをスタートしているかどうか

	};

	[System.Serializable]
	private struct DoorData{
		public GameObject Bg01_Door01;				//扉の装置
		public tk2dSprite Bg01_DoorOpen;			//開けた時に出る画像
	}
	[System.Serializable]
	private struct Fool{
		public tk2dSprite st01_scorpion;			//宝箱から見つかるさそりオブジェクト
	}
	[System.Serializable]
	private struct Evil{
		/// <summary>
		/// Uses the same indexes as box.st01_box and box.st01_break.
		/// </summary>
		public tk2dSprite[] st01_key_dummy;			//宝箱から見つかるダミーの鍵
		public tk2dSprite btn_yes;					//鍵を開ける
		public tk2dSprite btn_no;					//鍵を開けない
		public tk2dSprite St01_KeyDummy;
	}
	[System.Serializable]
	private struct Genius{
		public tk2dSprite st01_scorpion;			//宝箱から見つかるさそりオブジェクト
	}
	#endregion

}
