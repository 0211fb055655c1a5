/*
 * Runs one puzzle stage: a scripted dialogue list, tap handlers chosen by object name, a
 * rub-to-reveal hint and a digit keypad that picks a story route. SerifuChange shows the row at
 * SerifuCnt and advances the counter. Most handlers set SerifuCnt to a start row and call it, and
 * a row's action code then fires a TextActction effect such as an item grant or a door opening.
 * Progress is shared through the Box, Obj and Hint structs, IM.item_state and Sub.route, so the
 * order of the player's taps decides which branch each handler takes. Update drives the rub hint
 * as a three-stage state machine keyed on hint.scrub_flg2.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt02 : MonoBehaviour {
	
	//---------------------------------
	//マネージャー系
	//---------------------------------
	public GameManager GM;
	public CharacterManager CM;
	public ItemManager IM;
	public BtnManager BM;
	public SubManager Sub;
	
	//---------------------------------
	//ボタン系
	//---------------------------------
	public GameObject BtnTap;
	public GameObject UpscreenCloseBtn;
	/// <summary>
	/// Two UI buttons that stay hidden from _Start until BackBtnAction sees start_timer set by
	/// dialogue action 2.
	/// </summary>
	public GameObject[] uibtn = new GameObject[2];
	
	public UILabel SerifuLabel;
	public TextList serifu;
	/// <summary>
	/// Index of the next dialogue row to show; SerifuProcessing increments it after each row.
	/// </summary>
	private int SerifuCnt;
	private bool clear_flg;
	public GameObject BottomToolbar;
	public UISprite BtnMenu;
	/// <summary>
	/// Set by dialogue action 2 and consumed once by BackBtnAction, which then starts the music and
	/// enables the menu and UI buttons.
	/// </summary>
	private bool start_timer = false;
	
	[SerializeField] 
	private Box box;
	[SerializeField] 
	private Obj obj;
	[SerializeField]
	private Hint hint;
	[SerializeField]
	private Evil evil;
	
	void Start(){
		// Unity serializes fields, not auto-properties, so these flags start as null; clearing
		// them here puts Update into the first (rubbing) stage.
		hint.scrub_flg = string.Empty;
		hint.scrub_flg2 = string.Empty;
		
		Sub.TimerInit();
		Sub.LightSwitch();
		StartCoroutine("_Start");
	}
	
	void Update(){
		// Empty means rubbing is still possible, but only while Item2 is in the item state;
		// "scrub_after" fades the hint in frame by frame, and "scrub_end" stops all hint work.
		if(hint.scrub_flg2 == string.Empty){
			if(IM.item_state.Contains("Item2")){
				Scrub();
			}
		}else if(hint.scrub_flg2 == "scrub_after"){
			ScrubAfter();
		}else if(hint.scrub_flg2 == "scrub_end"){
			return;
		}
	}
	
	IEnumerator _Start(){
		uibtn[0].SetActive(false);
		uibtn[1].SetActive(false);
		// Nothing is interactive for these 3.5 seconds because both UI buttons are hidden first
		// and the dialogue only opens afterwards.
		yield return new WaitForSeconds(3.5f);
		Sub.TimerStart();
		obj.Bg01_DoorOpen.renderer.enabled = false;
		Sub.LightSwitch();
		GM.UpScreen("TextUp","TextUp");
		BtnTap.SetActive(true);
		UpscreenCloseBtn.SetActive(false);
		// Restarts the dialogue at row 0, so the opening text always plays from the top.
		SerifuCnt = 0;
		SerifuChange();
	}
	
	//----------------------------------------------
	//会話変更　のち会話完了時分岐処理、イベント終了処理
	//----------------------------------------------
	public void SerifuChange () {
		AudioController.Play("pi");	
		// Looks one row ahead: if the next row's character is "End", the current row is the last
		// of its block, so the close button replaces the tap button. SerifuCnt + 1 must be inside
		// serifu.data, or this read throws.
		if(serifu.data[SerifuCnt+1].character.ToString() == "End"){
			SerifuProcessing(SerifuCnt,serifu);
			BtnTap.SetActive(false);
			UpscreenCloseBtn.SetActive(true);
			return;
		}else{
			BtnTap.SetActive(true);
			UpscreenCloseBtn.SetActive(false);
			SerifuProcessing(SerifuCnt,serifu);	
		}
	}
	
	#region 会話系処理

	private void SerifuProcessing(int num,TextList text) {
		// Any position other than Left, Right or Center leaves the label anchors as the previous
		// row set them.
		string pos = text.data[num].position.ToString();
		string chara = text.data[num].character.ToString();
		
		if(pos == "Left"){
			// Left leaves 152 units on the left edge; Right mirrors it with 11 and -141; Center
			// uses 76 on both sides and a top-centre pivot.
			SerifuLabel.leftAnchor.absolute = 152;
			SerifuLabel.rightAnchor.absolute  = 0;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		}else if(pos == "Right"){
			SerifuLabel.leftAnchor.absolute = 11;
			SerifuLabel.rightAnchor.absolute  = -141;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		}else if(pos == "Center"){
			SerifuLabel.leftAnchor.absolute = 76;
			SerifuLabel.rightAnchor.absolute  = -76;
			SerifuLabel.ResetAndUpdateAnchors();
			SerifuLabel.pivot = UIWidget.Pivot.Top;
		}

		CM.CharaOn(chara,pos);
		SerifuLabel.text = text.data[num].Text;
		// An action code of 0 means the row only shows text.
		if(text.data[num].num != 0){
			TextActction(text.data[num].num);
		}
		
		// Advancing here, after the row is shown, keeps SerifuChange's look-ahead pointing at the
		// row that follows.
		SerifuCnt++;
	}
	#endregion
	
	#region 台詞毎の処理(テキスト演出・アイテム取得等)
	/// <summary>
	/// Runs the side effect attached to a dialogue row, so items, sounds and unlocks happen in step
	/// with the text. Codes outside the listed cases do nothing.
	/// </summary>
	private void TextActction(int num){	
		switch(num){
			case 1: AudioController.Play("gacha_gacha");break;
			case 2: start_timer = true;break;
			case 3: GetItem3();break;
			case 4: StartCoroutine("Smoke");break;
			case 5: AudioController.Play("item_get");IM.ItemGet(5,"item_st02_hairpin02");break;
			case 6: GetItem6();break;
			case 7: AudioController.Play("item_get");IM.ItemGet(6,"item_st02_hunger");break;
			case 8: obj.St02_Key.collider.enabled = true;break;
			case 9:AudioController.Play("item_get");IM.ItemGet(1,"item_st01_key");break;
			case 10: AudioController.Play("kacha");DoorOpen();break;
			case 11: GeniusShowKey();break;
			// Sets henkei before granting item 7, which blocks the hairpin's St02_Hairpin
			// "hirameki" branch afterwards.
			case 12: AudioController.Play("item_get");obj.henkei = true;IM.ItemGet(7,"item_st02_hunger2");break;

				
			// Grants the key like case 9 and also hides the key sprite and disables its collider,
			// so it cannot be tapped twice.
			case 50: AudioController.Play("item_get");IM.ItemGet(1,"item_st01_key");
				Tk2dFalse(obj.St02_Key);
				break;
			default:break;
		}
	}
		
	#endregion
	
	#region イベント系処理
	/// <summary>
	/// Dispatches a tap on a named object. The checks are separate ifs, not else-ifs; the names are
	/// distinct, so one branch normally runs. Many branches first check Sub.common.light_flg and
	/// call GM.LightOffAction instead of interacting.
	/// </summary>
	private void GimmicAction(string GimmicName){
		if(GimmicName == "St02_Box"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else if(Sub.route == "genius" || Sub.route == "fool"){
				SerifuCnt = 70;
				SerifuChange();
			}else{
			SerifuCnt = 6;
			SerifuChange();
			}
		}

		if(GimmicName == "Bg01_DoorOpen"){
			Sub.GoResult();
			AudioController.Stop("main");
		}
		
		if(GimmicName == "St02_Key"){
			KeyGet();
			// After the key is taken, every box sprite loses its collider, so the box no longer
			// reacts.
			for(int i=0;i<box.st02_box.Length;i++){
				box.st02_box[i].collider.enabled = false;
			}
		}
		
		if(GimmicName == "Bg04_Wash"){
            if(obj.hunger_flg){
				SerifuCnt = 66;
				SerifuChange();
			}
		}
		
		if(GimmicName == "St02_Input"){
			GM.UpScreenChange("St02_Box","St02_Input");
			SerifuCnt = 8;
			SerifuChange();
		}
		
		if(GimmicName == "St02_WhiteBoard"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else{
				SerifuCnt = 10;
				SerifuChange();
			}
		}
		
		if(GimmicName == "Bg04_Mirror_02"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else if(!obj.item3_get){
			SerifuCnt = 68;
			SerifuChange();
			}
		}
		
		if(GimmicName == "Up_St02_WhiteBoard"){
			SerifuCnt = 12;
			SerifuChange();
		}
		
		if(GimmicName == "Item2"){
			hint.st02_eraser_dummy.renderer.enabled = false;
			GM.UpScreenChange("St02_WhiteBoard","item_st02_eraser");
			hint.item2_up_flg = true;
			SerifuCnt = 14;
			SerifuChange();
		}	
		
		if(GimmicName == "St02_Hunger"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else if(hint.scrub_flg == "scrub_end"){
				AudioController.Play("hirameki");
				SerifuCnt = 44;
				SerifuChange();
			}else{
			    SerifuCnt = 18;
			    SerifuChange();
			}
		}
		
		if(GimmicName == "St02_Hairpin"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else if(hint.scrub_flg == "scrub_end" && !obj.henkei){
				AudioController.Play("hirameki");
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("item_st02_hairpin","Upscreen");			
				SerifuCnt = 27;
				SerifuChange();
			}else{
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("item_st02_hairpin","Upscreen");			
				SerifuCnt = 20;
				SerifuChange();
			}
		}

		if(GimmicName == "Up_St02_Hairpin"){
			// Needs the Item8 item, hot water from the pot (oyu_flg) and a finished rub; otherwise
			// row 72 plays.
			if(IM.item_state.Contains("Item8") && obj.oyu_flg && hint.scrub_flg=="scrub_end"){
				IM.UseItemViewDisable(3);
				GM.UpScreenChange("item_st02_hairpin","item_st02_hairpin02");	
				SerifuCnt = 40;
				SerifuChange();
			}else{
			    SerifuCnt = 72;
			    SerifuChange();
			}
		}
		
		if(GimmicName == "Up_St02_Hunger"){
			SerifuCnt = 72;
			SerifuChange();
		}
		
		if(GimmicName == "Bg02_Drink"){
			if (Sub.common.light_flg){
				GM.LightOffAction();
			}else if(hint.scrub_flg == "scrub_end"){
			  SerifuCnt = 30;
			  SerifuChange();
		    }
		}
		
		// The pot acts only until it has filled the cup once; oyu_flg is set below, so later taps
		// fall through.
		if(GimmicName == "St02_Pot" && !obj.oyu_flg){
			if(IM.item_state.Contains("Item4")){
			  IM.UseItemViewDisable(4);
			  AudioController.Play("jororo");
			  // Item 4 is swapped for item 8 here, and item4_up_flg makes the next BackBtnAction
			  // return to the drink view.
			  IM.ItemGet(8,"item_st02_cup2");

			  GM.BackBtnOnMouseDown(GM.BackBtnStr);
			  GM.UpScreen("item_st02_cup2","Upscreen");
			  obj.item4_up_flg = true;
			  obj.oyu_flg = true;
			
			  SerifuCnt = 36;
			  SerifuChange();
			}else if(hint.scrub_flg == "scrub_end") {
				SerifuCnt = 32;
				SerifuChange();
			}
		}
		
		if(GimmicName == "Item4"){
			GM.UpScreenChange("Bg02_Drink","item_st02_cup");
			obj.St02_Cup_Dummy.renderer.enabled = false;
			obj.item4_up_flg = true;
			SerifuCnt = 34;
			SerifuChange();
		}
	
		if(GimmicName == "Up_St02_Cup2"){
			if(IM.item_state.Contains("Item3") && obj.oyu_flg && hint.scrub_flg == "scrub_end"){
				AudioController.Play("hirameki");
				IM.UseItemViewDisable(3);
				GM.UpScreenChange("item_st02_cup2","item_st02_hairpin02");
				SerifuCnt = 40;
				SerifuChange();
			}else if(IM.item_state.Contains("Item6") && obj.oyu_flg){
				SerifuCnt = 47;
				SerifuChange();	
			}
		}
		
		if(GimmicName == "Bg04_Faucet"){
			// Hangs item 6 on the faucet. Because this sets hunger_flg, a tap while Item8 is also
			// held and oyu_flg is set runs the second block in the same call.
			if(IM.item_state.Contains("Item6")){
				IM.UseItemViewDisable(6);
				obj.St02_HungerDummy.renderer.enabled = true;
				SerifuCnt = 66;
				obj.hunger_flg = true;
				SerifuChange();
				
			};
			// Pouring the hot water clears hunger_flg, so this block runs once per hanging.
			if(IM.item_state.Contains("Item8") && obj.oyu_flg && obj.hunger_flg){
				AudioController.Play("jororo");
				obj.henkei = true;
                IM.UseItemViewDisable(8);
				StartCoroutine("OyuAction");	
				obj.hunger_flg = false;
			};
		}
						
		if(GimmicName == "Bg01_Door02"){
			if (Sub.common.light_flg){
			    GM.LightOffAction();
			}else if(IM.item_state.Contains("Item1")){			
				AudioController.Play("kacha");
				obj.Bg01_Door02.collider.enabled = false;
				IM.UseItemViewDisable(1);
				GM.UpScreen("TextUp","Textup");
				SerifuCnt = 57;
				SerifuChange();	
			}else if(IM.item_state.Contains("Item5")){
				AudioController.Play("gacha_gacha");
				SerifuCnt = 62;
				SerifuChange();	
				EvilShowSelect();
			}
		}
		
		if(GimmicName == "Btn_Yes"){
			//黒フェード
			obj.TextBg.SetColor(0);
			//渡されるアイテム修正
			IM.UseItemViewDisable(5);
			//ボタン非表示
			evil.btn_yes.renderer.enabled = false;
			evil.btn_yes.collider.enabled = false;
			evil.btn_no.renderer.enabled = false;
			evil.btn_no.collider.enabled = false;
			Sub.route = "evil";
			EvilRoute();
		}else if(GimmicName == "Btn_No"){
			//黒フェード
			obj.TextBg.SetColor(0);
			//ボタン非表示
			evil.btn_yes.renderer.enabled = false;
			evil.btn_yes.collider.enabled = false;
			evil.btn_no.renderer.enabled = false;
			evil.btn_no.collider.enabled = false;
			BM.PreBackBtn();
		}
		
		// Keypad names end in a digit, so "input_07" becomes 7. A failed parse leaves num at 0,
		// which enters a 0.
		if(GimmicName.Contains("input_0")){
			AudioController.Play("tenkey");
			int num;
			int.TryParse(GimmicName.Replace("input_0",string.Empty),out num);
			TenkeyChange(num);
		}else if(GimmicName == "InputEnter"){
			AudioController.Play("tenkey");
			TenkeyCheck();
		}else if(GimmicName == "InputDelete"){
			AudioController.Play("tenkey");
			TenkeyReset();
		}
	}
	#endregion
	
	#region ボタンイベント系処理
	/// <summary>
	/// Returns from the current close-up or text to where the story needs to continue, chosen by
	/// whichever flags are set.
	/// </summary>
	public void TapBtnAction () {
	}

	public void BackBtnAction () {
		if(start_timer){
			AudioController.PlayMusic("main");
			BtnMenu.collider2D.enabled = true;
			uibtn[0].SetActive(true);
			uibtn[1].SetActive(true);
			start_timer = false;
			// Resetting the counter to 0 here does not show a row; the next SerifuChange call
			// starts from row 0.
			SerifuCnt = 0;
		}
		
		// Set when the eraser close-up opened; closing it goes back to the whiteboard view and row
		// 10.
		if(hint.item2_up_flg){
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("St02_WhiteBoard","Upscreen");			
				SerifuCnt = 10;
				SerifuChange();
				hint.item2_up_flg = false;
		};
		
		if(obj.item4_up_flg){
				GM.BackBtnOnMouseDown(GM.BackBtnStr);
				GM.UpScreen("Bg02_Drink","Upscreen");
				// Closing the cup close-up plays row 30 after the rub and row 38 before it.
				if(hint.scrub_flg == "scrub_end"){
					SerifuCnt = 30;
				    SerifuChange();	
				}else{
					SerifuCnt = 38;
					SerifuChange();
				}
				obj.item4_up_flg = false;
		};	
		
		// When clear_flg is true, closing stops the main music and moves on to the result.
		if(clear_flg){AudioController.Stop("main");Sub.GoResult();};
		
	}

	#endregion
	
	#region 当たり判定処理
	public void RedirectedOnTriggerEnter(Collider collider){
		if(collider.gameObject.name == string.Empty){
			
		}
	}
	
	public void RedirectedOnCollisionEnter(Collision collision){
		if(collision.gameObject.name.Contains(string.Empty)){
			
		}
	}
	#endregion
	
	#region アイテム取得
	/// <summary>
	/// Moves the hairpin from the scene into the inventory: the close-up sprite is shown and the
	/// scene sprite and its dummy are hidden and made untappable.
	/// </summary>
	private void GetItem3(){
		AudioController.Play("item_get");
		obj.Up_St02_Hairpin.renderer.enabled = true;
		IM.ItemGet(3,"item_st02_hairpin");
		obj.item3_get = true;
		obj.St02_Hairpin.renderer.enabled = false;
		obj.St02_Hairpin.collider.enabled = false;
		obj.St02_Hairpin_Dummy.renderer.enabled = false;
	}
		
	private void GetItem6(){
		AudioController.Play("item_get");
		obj.St02_Hunger.renderer.enabled = false;
		obj.St02_Hunger.collider.enabled = false;
		obj.Up_St02_Hunger.collider.enabled = true;
		IM.ItemGet(6,"item_st02_hunger");
	}
	
	private void KeyGet(){
		// Opens the key close-up and starts dialogue at row 54.
		ItemGet("item_st01_key",54);
	}
	
	private void DoorOpen(){
		AudioController.Play("gacha");		
		obj.Bg01_DoorOpen.renderer.enabled = true;
		obj.Bg01_DoorOpen.collider.enabled = true;
	}
	
	private void EvilShowSelect(){
		// Dims the text background and leaves only Yes and No tappable by hiding the tap and close
		// buttons.
		obj.TextBg.SetColor(0.5019608f);
		evil.btn_yes.renderer.enabled = true;
		evil.btn_yes.collider.enabled = true;
		evil.btn_no.renderer.enabled = true;
		evil.btn_no.collider.enabled = true;
		UpscreenCloseBtn.SetActive(false);
		BtnTap.SetActive(false);
	}
	
	/// <summary>
	/// Shows the key and plays the gas animation for 2 seconds with the tap button hidden, so the
	/// dialogue cannot move on until the animation stops.
	/// </summary>
	private IEnumerator Smoke(){
		AudioController.Play("kya");
		obj.St02_Key.renderer.enabled = true;
		BtnTap.SetActive(false);
		GM.UpScreenChange("St02_Input","St02_Box");		
		obj.St02_Gusout.renderer.enabled = true;
		obj.St02_Gus.renderer.enabled = true;
		obj.St02_Gus_anim.Play("st02_gus");
		obj.up_st02_box.SetSprite("st01_up_box_03");
		yield return new WaitForSeconds(2.0f);
		obj.St02_Gus_anim.Stop();
		BtnTap.SetActive(true);
		obj.St02_Gus.renderer.enabled = false;
		StopCoroutine("Smoke");
	}
		
	/// <summary>
	/// Hides every control, including the bottom toolbar, while the steam sprite shows for 2
	/// seconds, then shows the reshaped hanger close-up and row 49.
	/// </summary>
	private IEnumerator OyuAction(){
		BtnTap.SetActive(false);
		UpscreenCloseBtn.SetActive(false);
		obj.yuge_sprt.renderer.enabled = true;
		BottomToolbar.SetActive(false);
		yield return new WaitForSeconds(2.0f);
		BottomToolbar.SetActive(true);
		obj.yuge_sprt.renderer.enabled = false;
		obj.St02_HungerDummy.renderer.enabled = false;
		GM.UpScreenChange("Bg04_Wash","item_st02_hunger2");	
		AudioController.Play("hirameki");
		SerifuCnt = 49;
		SerifuChange();
		StopCoroutine("OyuAction");
	}
	#endregion
	
	#region ヒント操作（水道）
	/// <summary>
	/// Acts only on a single touch whose ray hits a collider tagged "Touch". Began stores the
	/// anchor point, and each Moved measures the drag from that anchor, not from the previous
	/// frame.
	/// </summary>
	private void Scrub(){
		if(Input.touchCount == 1){
			Touch t =Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(t.position);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,Mathf.Infinity)
				&& hit.collider.tag == "Touch"
			){
				switch(t.phase){
					case TouchPhase.Began:
						hint.Start_Pos = t.position;						
						break;
					case TouchPhase.Moved :		
						hint.Direction_Pos = t.position - hint.Start_Pos;
						ScrubAction();	
						break;
					case TouchPhase.Ended:
					hint.End_Pos = t.position;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Any movement marks the rub as done and makes the cup tappable, even when the drag is too
	/// short to change the hint.
	/// </summary>
	private void ScrubAction(){
		hint.scrub_flg = "scrub_end";
		obj.item4.collider.enabled = true;
		
		// A drag of more than 50 pixels raises alpha toward 1 by a fraction of the gap: at alpha
		// 0.2 and a 200-pixel drag, t = 0.2 gives 0.2 + 0.8 * 0.2 = 0.36. Lerp clamps t, so 1000
		// pixels or more jumps straight to 1.
		if(hint.Direction_Pos.x > 50.0f){
			AudioController.Play("kyu-kyu");
			float alpha = Mathf.Lerp(hint.St02_Hint_01.color.a,1,(hint.Direction_Pos.x * 0.001f));
			hint.St02_Hint_01.SetColor(alpha);
			hint.St02_HintDummy_01.SetColor(alpha);
		}else if(hint.Direction_Pos.x < -50.0f){
			AudioController.Play("kyu-kyu");
			float alpha = Mathf.Lerp(hint.St02_Hint_01.color.a,1,(hint.Direction_Pos.x * -0.001f));
			hint.St02_Hint_01.SetColor(alpha);
			hint.St02_HintDummy_01.SetColor(alpha);
		}else if(hint.Direction_Pos.y > 50.0f){
			AudioController.Play("kyu-kyu");
			float alpha = Mathf.Lerp(hint.St02_Hint_01.color.a,1,(hint.Direction_Pos.y * 0.001f));
			hint.St02_Hint_01.SetColor(alpha);
			hint.St02_HintDummy_01.SetColor(alpha);
		}else if(hint.Direction_Pos.y < -50.0f){
			AudioController.Play("kyu-kyu");
			float alpha = Mathf.Lerp(hint.St02_Hint_01.color.a,1,(hint.Direction_Pos.y * -0.001f));
			hint.St02_Hint_01.SetColor(alpha);
			hint.St02_HintDummy_01.SetColor(alpha);
		}else if(hint.St02_Hint_01.color.a > 0.5f){
			AudioController.Play("hirameki");
			SerifuCnt = 16;
			SerifuChange();
			if(hint.St02_Hint_01.color.a > 0.9f){
				hint.scrub_flg2 = "scrub_after";
			}
		}
	}
	
	private void ScrubAfter(){
		float timer = 0.0f;
		timer += Time.deltaTime;
		// timer is reset every call, so the factor is deltaTime / 0.5. At 60 fps that is about 0.033
		// of the remaining gap per frame.
		float alpha = Mathf.Lerp(hint.St02_Hint_01.color.a,1,(timer/0.5f));
		hint.St02_Hint_01.SetColor(alpha);
		hint.St02_HintDummy_01.SetColor(alpha);
		hint.Up_St02_WhiteBoard.collider.enabled = false;
		// The fade reaches 0.99 in a fraction of a second, and then the eraser (item 2) leaves the
		// item view and the hint stops updating. The whiteboard close-up is untappable from the
		// first frame of this stage.
		if(hint.St02_Hint_01.color.a > 0.99f){
			IM.UseItemViewDisable(2);
			hint.scrub_flg2 = "scrub_end";
		}
	}
	#endregion 
	
	#region テンキー操作
	//--------------------------------------
	//テンキー関連
	//--------------------------------------
	private void TenkeyChange(int num){
		// Caps the entry at six digits; num_sprt must hold at least six sprites. Digits are
		// appended as text, so 1 then 2 gives "12".
		if(box.input_cnt == 6){return;}
		box.num_sprt[box.input_cnt].SetSprite ("tenkey_n_" + num);
		box.num_sprt[box.input_cnt].renderer.enabled = true;
		box.input_num = box.input_num + num;
		box.input_cnt++;
	}
	
	/// <summary>
	/// Compares the typed digits with two fixed codes. Each match disables the keypad and the input
	/// panel, sets Sub.route and starts that route's dialogue.
	/// </summary>
	private void TenkeyCheck(){
		//red 1218 green 8420
		if(box.input_num == "1218"){
			AudioController.Play("good_red");
			obj.text = "red";
			StartCoroutine("TenkeyText");
			for(int i=0;i<box.input_obj.Length;i++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.st02_input.collider.enabled = false;
			Sub.route = "fool";
			box.input_up_flg = false;
			FoolRoute();
		}else if(box.input_num == "8420"){
			AudioController.Play("good_green");
			obj.text = "green";
			StartCoroutine("TenkeyText");
			for(int i=0;i<box.input_obj.Length;i++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.st02_input.collider.enabled = false;
			Sub.route = "genius";
			box.input_up_flg = false;
			GeniusRoute();
		}else{
			AudioController.Play("bad");
			// Calls SerifuProcessing directly, so row 64 shows without the end-of-block button
			// switching SerifuChange does. The typed digits are kept, so InputDelete is needed
			// before a new attempt.
			SerifuProcessing(64,serifu);
			obj.text = "error";
			StartCoroutine("TenkeyText");
		}
	}
	
	//リセット
	private void TenkeyReset(){
		box.input_num = string.Empty;
		box.input_cnt = 0;
		for(int i=0;i<box.num_sprt.Length;i++){
			box.num_sprt[i].renderer.enabled = false;
		}
	}
	
	private IEnumerator TenkeyText(){
		if(obj.text == "red"){
			// Only the first input_cnt digit sprites are hidden, which covers every sprite that
			// TenkeyChange turned on.
			for(int i=0;i<box.input_cnt;i++){
				box.num_sprt[i].renderer.enabled = false;
			}
			obj.open_text.color = new Color(1,0,0);
			obj.open_text.renderer.enabled = true;
		}else if(obj.text == "green"){
			for(int i=0;i<box.input_cnt;i++){
				box.num_sprt[i].renderer.enabled = false;
			}
			obj.open_text.color = new Color(0,1,0);
			obj.open_text.renderer.enabled = true;
		}else if(obj.text == "error"){
			for(int i=0;i<box.input_cnt;i++){
				box.num_sprt[i].renderer.enabled = false;
			}
			// On a wrong code the keypad is locked and the digits are hidden for 1.5 seconds, then
			// both come back exactly as they were.
			for(int i=0;i<box.input_obj.Length;i++){
				box.input_obj[i].collider.enabled = false;
			}
			obj.error_text.renderer.enabled = true;
			yield return new WaitForSeconds(1.5f);
			for(int i=0;i<box.input_cnt;i++){
				box.num_sprt[i].renderer.enabled = true;
			}
			for(int i=0;i<box.input_obj.Length;i++){
				box.input_obj[i].collider.enabled = true;
			}
			obj.error_text.renderer.enabled = false;
		}
		StopCoroutine("TenkeyText");
	}
	#endregion
	
	#region テンキー分岐ルート後処理(ルートごとに分けるためにわける)
	
	private void FoolRoute(){
		SerifuCnt = 23;
		SerifuChange();
	}
	
	/// <summary>
	/// Sets the route again, so this also works when called without Btn_Yes having set it.
	/// </summary>
	private void EvilRoute(){
		Sub.route = "evil";
		SerifuCnt = 59;
		SerifuChange();
	}
	
	//お話後鍵みせるフェーズ
	private void GeniusRoute(){
		SerifuCnt = 52;
		SerifuChange();
	}
	
	/// <summary>
	/// Puts the key inside the opened box close-up and makes it tappable, then plays row 70, the
	/// row the box's tap handler also uses once a route exists.
	/// </summary>
	private void GeniusShowKey(){
		GM.UpScreenChange("St02_Input","St02_Box");
		obj.up_st02_box.SetSprite("st01_up_box_02");
		obj.St02_Key.transform.localPosition = new Vector3(0.0f,-0.4f,-0.02f);
		obj.St02_Key.renderer.enabled = true;
		obj.St02_Key.collider.enabled = true;
		SerifuCnt = 70;
		SerifuChange();
	}
	
	#endregion
	#region 共通関数関連
/// <summary>
/// Fades a sprite out. aTime grows at half the frame time, so the loop lasts 2 * sec seconds; alpha
/// is sec - aTime, which goes from 1 to 0 only when sec is 1. Example: sec 1, after one second
/// alpha is 0.5.
/// </summary>
public IEnumerator GoAlpha0(tk2dSprite sprite,float sec){
		float aTime = 0;
		while(aTime < sec){
			//引数secで指定された時間の待つ
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);

			//次のフレームまで処理を中断する
			yield return 0;			
		}
		yield return 0;	
	}

/// <summary>
/// Fades a sprite in with alpha aTime / sec; at half speed, sec 1 reaches full alpha after 2
/// seconds.
/// </summary>
public IEnumerator GoAlpha255(tk2dSprite sprite,float sec){
		float aTime = 0;
		while(aTime < sec){
			//引数secで指定された時間の待つ
			aTime += Time.deltaTime/2;
			sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);

			//次のフレームまで処理を中断する
			yield return 0;			
		}
		yield return 0;	
	}

	
	private void Textup(string gimmic="TextUp"){
		GM.UpScreen(gimmic,"Upscreen");
	}
	
	private void ScreenChange(string screen){
		// Swaps from the screen named by GM.BackBtnStr to the given screen.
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
	/// Returns from the current close-up, opens the given sprite's close-up, and then plays
	/// dialogue from row num.
	/// </summary>
	private void ItemGet(string sprite, int num=0){
			GM.BackBtnOnMouseDown(GM.BackBtnStr);
			GM.UpScreen(sprite,"Upscreen");			
			SerifuCnt = num;
			SerifuChange();
	}
	
	private void InvokeHide(){
		UpscreenCloseBtn.SetActive(false);
		BtnTap.SetActive(false);
	}
	#endregion
	
	[System.Serializable]
	private struct Box{
		/// <summary>
		/// Cleared when a correct code is entered.
		/// </summary>
		public bool input_up_flg;
		public tk2dSprite[] st02_box;
		public tk2dSprite[] num_sprt;
		//テンキー
		public int input_cnt {get;set;}
		public GameObject[] input_obj;
		/// <summary>
		/// The typed digits as text; TenkeyReset empties it.
		/// </summary>
		public string input_num;		
	}
	
	[System.Serializable]
	private struct Obj{
		public tk2dSprite Up_St02_Hairpin;
		public tk2dSprite yuge_sprt;
		public tk2dSprite St02_Hairpin;
		public tk2dSprite St02_Hairpin_Dummy;
		public GameObject st02_input;
		public tk2dSprite up_st02_box;
		public tk2dSprite St02_Gusout;
		public tk2dSprite St02_Gus;
		public tk2dSprite St02_Key;
		public tk2dSprite item4;
		public tk2dSpriteAnimator St02_Gus_anim;
		
		public tk2dSprite St02_Cup_Dummy;
		public tk2dSprite Up_St02_Cup;
		public tk2dSprite St02_Hunger;
		public tk2dSprite St02_HungerDummy;
		public tk2dSprite Up_St02_Hunger;
		
		public tk2dSprite Bg01_Door02;
		public tk2dSprite Bg01_DoorOpen;
		public tk2dSprite open_text;
		public tk2dSprite error_text;
		/// <summary>
		/// Selects the branch in TenkeyText: "red", "green" or "error".
		/// </summary>
		public string text;
		/// <summary>
		/// The bool auto-properties here are not serialized, so each starts false when the scene
		/// loads.
		/// </summary>
		public bool item4_up_flg {get;set;}
		public bool henkei {get;set;}
		public bool oyu_flg {get;set;}
		/// <summary>
		/// True while item 6 hangs at the faucet; the hot-water pour clears it.
		/// </summary>
		public bool hunger_flg;
		public bool hair_oyu_flg {get;set;}
		public tk2dSprite TextBg;
		public bool item3_get {get;set;}
	}
	
	[System.Serializable]
	private struct Hint{
		public Vector2 Start_Pos;
		public Vector2 Direction_Pos;
		public Vector2 End_Pos;
		/// <summary>
		/// Becomes "scrub_end" on the first rub movement and unlocks the post-rub dialogue
		/// branches.
		/// </summary>
		public string scrub_flg {get;set;}
		/// <summary>
		/// The stage of Update's rub state machine: empty, "scrub_after" or "scrub_end".
		/// </summary>
		public string scrub_flg2 {get;set;}
		public tk2dSprite Up_St02_WhiteBoard;
		public tk2dSprite St02_Hint_01;
		public tk2dSprite St02_HintDummy_01;
		public tk2dSprite st02_eraser_dummy;
		/// <summary>
		/// Set while the eraser close-up is open, so BackBtnAction knows to go back to the
		/// whiteboard.
		/// </summary>
		public bool item2_up_flg;
	}
	
	[System.Serializable]
	private struct Evil{
		public tk2dSprite btn_yes;
		public tk2dSprite btn_no;
	}
}
