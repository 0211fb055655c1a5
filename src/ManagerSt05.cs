/*
 * Runs stage five of a room-escape puzzle. A dialogue list drives the text boxes and triggers
 * one-shot actions, named gimmick taps open close-up screens and move objects, a swipe wipes a
 * hint away, and a keypad picks a story route. Start launches an intro coroutine that begins
 * dialogue at entry 0. From then on SerifuChange is the hub: most handlers set SerifuCnt to a
 * fixed index and call it, and entries with a nonzero num call TextActction to grant items or
 * unlock the next step. Progress lives in flags on Sub.common, IM.item_state, the private data
 * structs and Sub.route, which this class sets to "fool", "genius" or "evil", and the first two
 * never overwrite "evil".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///*******************************///
/// ステージ5の管理クラス.
///*******************************///
public class ManagerSt05 : MonoBehaviour
{
    /// GameManagerを宣言し参照する.
    public GameManager GM;

    /// CharacterManagerを宣言し参照する.
    public CharacterManager CM;

    /// ItemManagerを宣言し参照する.
    public ItemManager IM;

    /// BtnManagerを宣言し参照する.
    public BtnManager BM;

    /// SubManagerを宣言し参照する.
    public SubManager Sub;

    /// BtnTapを宣言し参照する.
    public GameObject BtnTap;
    /// UpscreenCloseBtnを宣言し参照する.
    public GameObject UpscreenCloseBtn;

    /// SerifuLabelを宣言し参照する.
    public UILabel SerifuLabel;

    /// TextListを宣言し参照する.
    public TextList serifu;

    /// SerifuCntを宣言し参照する.
    private int SerifuCnt;

    /// clear_flgを宣言し参照する.
    private bool clear_flg;

    /// BottomToolbarを宣言し参照する.
    public GameObject BottomToolbar;

    /// start_timerを宣言し参照する.
    private bool start_timer;

    /// BtnMenuを宣言し参照する.
    public UISprite BtnMenu;

    /// インプットパスのデータを宣言し参照する.
    [SerializeField]
    private InputPass input;

    /// スクラブのデータを宣言し参照する.
    [SerializeField]
    private ScrubData scrub;

    /// フールのデータを宣言し参照する.
    [SerializeField]
    private FoolData fool;

    /// エヴィルのデータを宣言し参照する.
    [SerializeField]
    private EvilData evil;

    /// ジーニアスのデータを宣言し参照する.
    [SerializeField]
    private GeniusData genius;

    /// ドアのデータを宣言し参照する.
    [SerializeField]
    private DoorData door;

    /// コモンのデータを宣言し参照する.
    [SerializeField]
    private CommonData com;

    /// セレクトのデータを宣言し参照する.
    [SerializeField]
    private Select select;

    /// テンキーテキストを宣言し参照する.
    private IEnumerator tenkeytext;

    /// uibtnを宣言し参照する.
    public GameObject[] uibtn = new GameObject[2];

    /**
    * Use this for initialization.
    * スタート時の処理.
    * @return void
    */
    private void Start()
    {
        // state is an auto-property, which Unity does not serialize, so it would otherwise be null
        // and match none of Update's branches; setting it empty makes Update start running Scrub.
        scrub.state = string.Empty;
        Sub.TimerInit();
        Sub.LightSwitch();
        // _Start yields, so the intro continues over later frames while Update is already polling
        // for swipes.
        StartCoroutine("_Start");
    }


    /**
    * Update is called once per frame.
    * 更新時の処理.
    * @return void
    */
    private void Update()
    {
        // Each frame dispatches on scrub.state as a one-way state machine: empty means swipes are
        // still read, "scrub_after" fades the hint out, and "scrub_end" stops all per-frame work.
        if (scrub.state == string.Empty)
        {
            Scrub();
        }
        else if (scrub.state == "scrub_after")
        {
            ScrubAfter();
        }
        else if (scrub.state == "scrub_end")
        {
            return;
        }
    }

    /**
    * コルーチンの処理.
    * @return IEnumerator
    */
    private IEnumerator _Start()
    {
        // Both uibtn entries stay hidden through the 3.5 second intro; BackBtnAction shows them
        // again once dialogue action 1 has set start_timer.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Sub.TimerStart();
        // Only the open door's renderer is hidden here; DoorOpen later turns on both its renderer
        // and its collider.
        door.Bg01_DoorOpen.renderer.enabled = false;
        Sub.LightSwitch();
        GM.UpScreen("TextUp", "TextUp");
        BtnTap.SetActive(true);
        UpscreenCloseBtn.SetActive(false);
        SerifuCnt = 0;
        SerifuChange();
    }

    /**
    * シリフを変更する処理.
    * @return void
    */
    public void SerifuChange()
    {
        AudioController.Play("pi");
        // Looks one entry ahead: the entry at SerifuCnt is the last of its passage when the next
        // entry's character is "End", and then the close button replaces the tap button. SerifuCnt
        // + 1 must be inside serifu.data. Example: SerifuCnt 14 with entry 15 marked End shows
        // entry 14, leaves SerifuCnt at 15 and shows the close button.
        if (serifu.data[SerifuCnt + 1].character.ToString() == "End") // テキストが終わったら.
        {
            SerifuProcessing(SerifuCnt, serifu); // テキストが終わる前に.
            BtnTap.SetActive(false);
            UpscreenCloseBtn.SetActive(true);
        }
        else // 続きがあったら.
        {
            BtnTap.SetActive(true);
            UpscreenCloseBtn.SetActive(false);
            SerifuProcessing(SerifuCnt, serifu);
        }
    }

    /**
    * シリフの処理.
    * @param int num
    * @param TextList text
    * @return void
    */
    private void SerifuProcessing(int num, TextList text)
    {
        // position and character are turned into text with ToString, so the checks below compare
        // strings.
        string pos = text.data[num].position.ToString();
        string chara = text.data[num].character.ToString();
        // Each known position re-anchors the label and calls ResetAndUpdateAnchors so the new
        // offsets apply at once. Left leaves 152 at the left edge; Right insets 11 on the left and
        // 141 on the right; Center insets 76 on each side with a top-centre pivot. Any other
        // position keeps the previous layout.
        if (pos == "Left")
        {
            SerifuLabel.leftAnchor.absolute = 152;
            SerifuLabel.rightAnchor.absolute = 0;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (pos == "Right")
        {
            SerifuLabel.leftAnchor.absolute = 11;
            SerifuLabel.rightAnchor.absolute = -141;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (pos == "Center")
        {
            SerifuLabel.leftAnchor.absolute = 76;
            SerifuLabel.rightAnchor.absolute = -76;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.Top;
        }
        CM.CharaOn(chara, pos);
        SerifuLabel.text = text.data[num].Text;
        // A nonzero num runs an action before SerifuCnt is advanced. An action that sets SerifuCnt
        // itself and calls SerifuChange therefore has the index bumped once more when control
        // returns here. Example: num 2 runs FoolSub, which shows entry 24 and leaves SerifuCnt at
        // 25, and the increment below then makes it 26.
        if (text.data[num].num != 0)
        {
            TextActction(text.data[num].num);
        }
        // After this, SerifuCnt points one past the entry just shown.
        SerifuCnt++;
    }

    /**
    * テキストが終わった時のアクション.
    * @param int num
    * @return void
    */
    private void TextActction(int num)
    {
        // Maps a dialogue entry's num to a one-shot effect; values outside 1 to 8 do nothing. Case
        // 1 only sets start_timer for BackBtnAction to consume, and cases 3, 4 and 8 add an item
        // to the inventory slot given as the first argument.
        switch (num)
        {
            case 1:
                start_timer = true;
                break;
            case 2:
                FoolSub();
                break;
            case 3:
                AudioController.Play("item_get");
                IM.ItemGet(2, "item_st01_wrench");
                break;
            case 4:
                AudioController.Play("item_get");
                IM.ItemGet(3, "item_st05_mirror");
                // The mirror that GimmicCrash revealed is hidden and made untappable once it is in
                // the inventory.
                evil.item3.renderer.enabled = false;
                evil.item3.collider.enabled = false;
                break;
            case 5:
                GeniusSub();
                break;
            case 6:
                FoolSubSub();
                break;
            case 7:
                ShowSelect();
                break;
            case 8:
                AudioController.Play("item_get");
                IM.ItemGet(4, "item_st01_key");
                break;
            default:
                break;
        }
    }

    /**
    * ギミックのアクション.
    * @param string GimmicName
    * @return void
    */
    private void GimmicAction(string GimmicName)
    {
        // Bg01_Door01.
        if (GimmicName == "Bg01_Door01")
        {
            // Every check in this method is a separate if, so a name that satisfies several
            // conditions runs each matching handler in order.
            GimmicDoor();
        }

        // Bg01_Switch.
        if (GimmicName == "Bg01_Switch" && Sub.common.bg03_Light_flg == false)
        {
            // The switch acts only while bg03_Light_flg is unset: it stops the flashing loop and
            // forces the light and 736 sprites off.
            StopCoroutine("FlashAnime");
            genius.st05_736.renderer.enabled = false;
            genius.st05_736_dummy.renderer.enabled = false;
            FlashLight(false);
        }

        // Bg03_Locker.
        if (GimmicName == "Bg03_Locker")
        {
            GimmicLocker();
        }

        // Bg03_Locker_01~4.
        if (GimmicName.Contains("Bg03_Locker_0") && GimmicName != "Bg03_Locker_05")
        {
            // Contains also matches "Bg03_Locker_03", which runs GimmicLockerAll as well as its
            // own handler further down; locker 05 has only its own.
            GimmicLockerAll();
        }

        // Bg03_Mirror.
        if (GimmicName == "Bg03_Mirror")
        {
            GimmicDressing();
        }

        // Bg04_Mirror_02.
        if (GimmicName == "Bg04_Mirror_02")
        {
            GimmicDresser();
        }

        // St05_Handle.
        if (GimmicName == "St05_Handle")
        {
            GimmicHandle();
        }

        // St05_Locker_05.
        if (GimmicName == "St05_Locker_05")
        {
            GimmicLocker_05();
        }

        // Bg03_Locker_05.
        if (GimmicName == "Bg03_Locker_05")
        {
            GimmicLocker_Open_05();
        }

        // Bg03_Locker_03.
        if (GimmicName == "Bg03_Locker_03")
        {
            GimmicLocker_Open_03();
        }

        // St05_Key.
        if (GimmicName == "St05_Key")
        {
            GimmicItem4();
        }

        // St05_Scissors.
        if (GimmicName == "St05_Scissors")
        {
            GimmicItem1();
        }

        // St05_Wrench.
        if (GimmicName == "St05_Wrench")
        {
            GimmicItem2();
        }

        // St05_Mirror.
        if (GimmicName == "St05_Mirror")
        {
            GimmicItem3();
        }

        // Up_St05_Hint_Crash01.
        if (GimmicName == "Up_St05_Hint_Crash01")
        {
            // The hint close-up replays entry 58 only while Item2 is held; otherwise the tap does
            // nothing.
            if (IM.item_state.Contains("Item2"))
            {
                SerifuCnt = 58;
                SerifuChange();
            }
        }

        // Up_Bg03_Light.
        if (GimmicName == "Up_Bg03_Light")
        {
            GimmicFlash();
        }

        // Btn_Yes.
        if (GimmicName == "Btn_Yes")
        {
            GimmicAnswer("yes");
        }

        // Btn_No.
        if (GimmicName == "Btn_No")
        {
            GimmicAnswer("no");
        }

        // Bg01_DoorOpen.
        if (GimmicName == "Bg01_DoorOpen")
        {
            // Tapping the open door ends the stage: the result screen is requested and the main
            // music stopped. The open door becomes tappable only through DoorOpen.
            Sub.GoResult();
            AudioController.Stop("main");
        }

        // Until the key is taken, each rack close-up plays entry 49 and shows the key only when
        // bg02_rack_flg is set; GimmicItem4 sets getkey, so later visits skip this block.
        if (GimmicName == "Up_Bg02_Rack" && com.getkey == false)
        {
            SerifuCnt = 49;
            SerifuChange();
            if (Sub.common.bg02_rack_flg == true)
            {
                com.st05_key.renderer.enabled = true;
                com.st05_key.collider.enabled = true;
            }
            else
            {
                com.st05_key.renderer.enabled = false;
                com.st05_key.collider.enabled = false;
            }
        }
        if (GimmicName == "St05_Input")
        {
            GimmicInput();
        }
        // Keypad names carry their digit after "input_0": "input_07" becomes "7" and then 7. If
        // the rest is not a number, TryParse leaves num at 0 and a 0 is entered. This chain is
        // else-if, so only one keypad branch runs per name.
        if (GimmicName.Contains("input_0"))
        {
            AudioController.Play("tenkey");
            int num;
            int.TryParse(GimmicName.Replace("input_0", string.Empty), out num);
            TenkeyChange(num);
        }
        else if (GimmicName == "InputEnter")
        {
            AudioController.Play("tenkey");
            TenkeyCheck();
        }
        else if (GimmicName == "InputDelete")
        {
            AudioController.Play("tenkey");
            TenkeyReset();
        }

    }

    /**
    * タップボタンを押したときのアクション.
    * @return void
    */
    public void TapBtnAction()
    {
    }

    /**
    * バックボタンを押したときのアクション.
    * @return void
    */
    public void BackBtnAction()
    {
        // start_timer is set by dialogue action 1. The next back press starts the main music,
        // re-enables the menu and the uibtn entries, and clears the flag so this runs once.
        if (start_timer == true)
        {
            AudioController.PlayMusic("main");
            BtnMenu.collider2D.enabled = true;
            uibtn[0].SetActive(true);
            uibtn[1].SetActive(true);
            start_timer = false;
            SerifuCnt = 0;
        }

        // Leaving the keypad close-up opened by GimmicInput returns to the locker close-up instead
        // of the room and replays entry 14; up_flg and bg03_locker01_flg are cleared to match.
        if (input.up_flg == true)
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("Bg03_Locker", "Upscreen");
            SerifuCnt = 14; // 3番台のロッカーでのシリフ.
            SerifuChange();
            Sub.common.bg03_locker01_flg = false;
            input.up_flg = false;
        }

        // Any back press clears mirror_up, which FlashLight reads to decide whether to toggle the
        // filter.
        if (genius.mirror_up == true)
        {
            genius.mirror_up = false;
        }

        // clear_flg is private and never set, so this branch never runs.
        if (clear_flg == true)
        {
            Sub.GoResult();
        }

        // While the rack flag is unset, every back press hides the key and turns off its collider
        // again.
        if (Sub.common.bg02_rack_flg == false)
        {
            com.st05_key.renderer.enabled = false;
            com.st05_key.collider.enabled = false;
        }
    }

    /**
    * 触れたオブジェクトが対象だった場合のアクション.
    * @param collider :　触れたオブジェクトのコライダー.
    * @return void
    */
    public void RedirectedOnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == string.Empty)
        {

        }
    }

    /**
    * 触れたオブジェクトが対象だった場合のアクション.
    * @param collision :　触れたオブジェクトのコライダー
    * @return void
    */
    public void RedirectedOnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains(string.Empty))
        {

        }
    }

    /**
    * スプライトのアルファ値を２から０にするコルーチン.
    * @param tk2dSprite sprite
    * @param float sec
    * @return IEnumerator
    */
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        // aTime grows by half the frame time, so the fade takes 2 × sec seconds and alpha falls
        // from sec toward 0; with sec 1, alpha is about 0.5 after one second.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime = aTime + Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,
                                     sprite.color.g,
                                     sprite.color.b,
                                     sec - aTime);
            yield return 0;
        }
        yield return 0;
    }

    /**
    * スプライトのアルファ値を０から２にするコルーチン.
    * @param tk2dSprite sprite
    * @param float sec
    * @return IEnumerator
    */
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        // Same pacing as GoAlpha0: alpha = aTime / sec climbs from 0 toward 1 over 2 × sec
        // seconds, so with sec 2 it is 0.5 after two seconds.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime = aTime + Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,
                                     sprite.color.g,
                                     sprite.color.b,
                                     aTime / sec);
            yield return 0;
        }
        yield return 0;
    }

    /**
    * アップスクリーンを表示する.
    * @param string gimmic
    * @return void
    */
    private void Textup(string gimmic = "TextUp")
    {
        // Opens a close-up of the given name, using "TextUp" when none is passed.
        GM.UpScreen(gimmic,"Upscreen");
    }

    /**
    * ギミックボタンを押したときに別のギミックボタンが入る時.
    * @param string screen
    * @return void
    */
    private void ScreenChange(string screen)
    {
        // Replaces the current close-up, named by GM.BackBtnStr, with the given screen instead of
        // opening a new one over it.
        GM.UpScreenChange(GM.BackBtnStr, screen);
    }

    /**
    * ギミックボタンを実行させる.
    * @param tk2dSprite sprite
    * @return void
    */
    private void Tk2dTrue(tk2dSprite sprite)
    {
        // Tk2dTrue and Tk2dFalse switch the collider and the renderer together, so a hidden sprite
        // can't be tapped.
        sprite.collider.enabled = true;
        sprite.renderer.enabled = true;
    }

    /**
    * ギミックボタンを実行させない.
    * @param tk2dSprite sprite
    * @return void
    */
    private void Tk2dFalse(tk2dSprite sprite)
    {
        sprite.collider.enabled = false;
        sprite.renderer.enabled = false;
    }

    /**
    * アップスクリーンにアイテムを表示させる.
    * @param string sprite
    * @param int num
    * @return void
    */
    private void ItemGet(string sprite, int num = 0)
    {
        // Closes the current close-up, opens the item's close-up and jumps the dialogue to num,
        // entry 0 by default. This does not touch the inventory, unlike IM.ItemGet.
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen(sprite, "Upscreen");
        SerifuCnt = num;
        SerifuChange();
    }

    /**
    * closeボタンとタップボタンを非表示にする.
    * @return void
    */
    private void InvokeHide()
    {
        // ShowSelect calls this through Invoke, so both buttons are hidden after a short delay
        // rather than at once.
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(false);

    }

    /**
    * ドアを押したときの処理.
    * @return void
    */
    private void GimmicDoor()
    {
        // While light_flg is set, the tap only calls GM.LightOffAction. Otherwise, holding the key
        // (Item4) uses it up, opens the door and plays entry 54; without it nothing happens.
        if (Sub.common.light_flg == true)
        {
            GM.LightOffAction();
        }
        else if (IM.item_state.Contains("Item4"))
        {
            AudioController.Play("kacha");
            IM.UseItemViewDisable(4);
            DoorOpen();
            SerifuCnt = 54;
            SerifuChange();
        }
    }

    /**
    * ドアを開けられる時の処理.
    * @return void
    */
    private void DoorOpen()
    {
        AudioController.Play("gacha");
        // The closed door loses its collider and the open door gets its renderer and collider, so
        // the next door tap reaches the Bg01_DoorOpen branch of GimmicAction.
        door.Bg01_Door01.collider.enabled = false;
        door.Bg01_DoorOpen.renderer.enabled = true;
        door.Bg01_DoorOpen.collider.enabled = true;
    }

    /**
    * ロッカーに入った時の処理.
    * @return void
    */
    private void GimmicLocker()
    {
        // Same light_flg guard as GimmicDoor and GimmicLockerAll: with it set, the locker only
        // calls LightOffAction.
        if (Sub.common.light_flg == true)
        {
            GM.LightOffAction();
        }
        else
        {
            SerifuCnt = 14; // 3番台のロッカーでのシリフ.
            SerifuChange();
        }
    }

    /**
    * 全てのロッカーに入った時の処理.
    * @return void
    */
    private void GimmicLockerAll()
    {
        if (Sub.common.light_flg == true)
        {
            GM.LightOffAction();
        }
        else
        {
            SerifuCnt = 4; // 2番台のロッカーでのシリフ.
            SerifuChange();
        }
    }

    /**
    * ドレッシングを触ったときの処理.
    * @return void
    */
    private void GimmicDressing()
    {
        // Three cases: both light flags set gives entry 41, light_flg unset gives entry 6, and
        // light_flg set with bg03_Light_flg unset does nothing.
        if (Sub.common.light_flg == true && Sub.common.bg03_Light_flg == true)
        {
            SerifuCnt = 41;
            SerifuChange();
        }
        else if (Sub.common.light_flg == false)
        {
            SerifuCnt = 6; // ドレッシングでのシリフ.
            SerifuChange();
        }
    }

    /**
    * ドレッサーを触ったときの処理.
    * @return void
    */
    private void GimmicDresser()
    {
        // com.number is set once the swipe has wiped the hint below half alpha. Before that, the
        // dresser sets mirror_up and plays entry 8; after it, it plays entry 61.
        if (com.number == true)
        {
            SerifuCnt = 61;
            SerifuChange();
        }
        else
        {
            genius.mirror_up = true;
            SerifuCnt = 8; // ドレッサーでのシリフ.
            SerifuChange();
        }

    }

    /**
    * ハンドルを触った時の処理.
    * @return void
    */
    private void GimmicHandle()
    {
        // The scissors (Item1) are checked first and used if both items are held. Either item
        // removes the handle and makes the rack close-up tappable, but only the scissors play a
        // sound. With neither, entry 10 plays.
        if (IM.item_state.Contains("Item1"))
        {
            AudioController.Play("hasami");
            IM.UseItemViewDisable(1);
            com.st05_handle.renderer.enabled = false;
            com.st05_handle.collider.enabled = false;
            com.st05_handle_dummy.renderer.enabled = false;
            com.up_bg02_rack.collider.enabled = true;
        }
        else if (IM.item_state.Contains("Item3"))
        {
            IM.UseItemViewDisable(3);
            com.st05_handle.renderer.enabled = false;
            com.st05_handle.collider.enabled = false;
            com.st05_handle_dummy.renderer.enabled = false;
            com.up_bg02_rack.collider.enabled = true;
        }
        else
        {
            SerifuCnt = 10; // ハンドルを取るシリフ.
            SerifuChange();
        }
    }

    /**
    * 女の子がいるはずの人型ロッカーに行ってしまったときの処理.
    * @return void
    */
    private void GimmicLocker_05()
    {
        // Always plays entry 12, whatever the progress flags are.
        SerifuCnt = 12;
        SerifuChange();
    }

    /**
    * ロッカーに入った時の処理.
    * @return void
    */
    private void GimmicLocker_Open_05()
    {
        // The first visit plays "kya" and entry 26 and sets comment_once; every later visit plays
        // entry 18.
        if (fool.comment_once == false)
        {
            AudioController.Play("kya");
            SerifuCnt = 26;
            SerifuChange();
            fool.comment_once = true;
        }
        else
        {
            SerifuCnt = 18;
            SerifuChange();
        }

    }

    /**
    * ロッカーを開けた時の処理.
    * @return void
    */
    private void GimmicLocker_Open_03()
    {
        // genius.comment_once is only set by GimmicItem1, so entry 47 plays here until the
        // scissors are taken.
        if (genius.comment_once == false)
        {
            SerifuCnt = 47;
            SerifuChange();
        }
    }

    /**
    * ハサミを触ったときの処理.
    * @return void
    */
    private void GimmicItem1()
    {
        // Both scissors sprites, the one in FoolData and the one in GeniusData, are removed so
        // none remains whichever route showed them. Both locker flags are cleared, slot 1 is
        // filled, and GimmicLocker_Open_03's entry is switched off.
        Sub.common.bg03_locker01_flg = false;
        Sub.common.bg03_locker02_flg = false;
        fool.St05_Scissors.renderer.enabled = false;
        fool.St05_Scissors.collider.enabled = false;
        genius.St05_Scissors2.renderer.enabled = false;
        genius.St05_Scissors2.collider.enabled = false;
        AudioController.Play("item_get");
        IM.ItemGet(1, "item_st05_scissors");
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen("item_st05_scissors","Upscreen");
        SerifuCnt = 29;
        SerifuChange();
        genius.comment_once = true;
    }

    /**
    * レンチを触ったときの処理.
    * @return void
    */
    private void GimmicItem2()
    {
        // The wrench is not added here; inventory slot 2 is filled only by dialogue action 3. This
        // handler shows the close-up, removes the dummy and plays entry 31.
        if (Sub.common.light_flg == true)
        {
            GM.LightOffAction();
        }
        else
        {
            GM.UpScreen("item_st01_wrench", "Upscreen");
            evil.st05_wrench_dummy.renderer.enabled = false;
            evil.st05_wrench_dummy.collider.enabled = false;
            SerifuCnt = 31;
            SerifuChange();
        }
    }

    /**
    * ミラーを触ったときの処理.
    * @return void
    */
    private void GimmicItem3()
    {
        if (Sub.common.light_flg == true)
        {
            GM.LightOffAction();
        }
        else
        {
            // As with the wrench, the mirror enters the inventory only through dialogue action 4.
            GM.UpScreen("item_st05_mirror", "Upscreen");
            SerifuCnt = 34;
            SerifuChange();
        }
    }

    /**
    * 鍵を触ったときの処理.
    * @return void
    */
    private void GimmicItem4()
    {
        // Setting getkey below stops the rack branch of GimmicAction from replaying entry 49 and
        // showing the key again.
        com.st05_key.renderer.enabled = false;
        com.st05_key.collider.enabled = false;
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen("item_st01_key", "Upscreen");
        SerifuCnt = 51;
        SerifuChange();
        com.getkey = true;
    }

    /**
    * クラッシュの処理.
    * @return void
    */
    private void GimmicCrash()
    {
        // Without the wrench (Item2) nothing happens. With it, the wrench is used, the crash
        // sprites and the mirror item appear, the route becomes "evil" and entry 37 plays.
        if (IM.item_state.Contains("Item2"))
        {
            AudioController.Play("gasya-n");
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            Textup("Bg04_Mirror_02");
            IM.UseItemViewDisable(2);
            Sub.route = "evil";
            evil.item3.renderer.enabled = true;
            evil.item3.collider.enabled = true;
            evil.st05_crash_dummy.renderer.enabled = true;
            evil.st05_crash.renderer.enabled = true;
            SerifuCnt = 37;
            SerifuChange();
        }

    }

    /**
    * 数字入力を触ったときの処理.
    * @return void
    */
    private void GimmicInput()
    {
        // The back target is the locker close-up, and up_flg tells BackBtnAction to return there
        // and replay entry 14.
        GM.BackBtnOnMouseDown("Bg03_Locker");
        GM.UpScreen("St05_Input", "Upscreen");
        Sub.common.bg03_locker01_flg = true;
        input.up_flg = true;
        SerifuCnt = 16;
        SerifuChange();
    }

    /**
    * フールになったときの処理.
    * @return void
    */
    private void FoolRoute()
    {
        // An "evil" route is kept: FoolRoute and GeniusRoute then only play their entries.
        if (Sub.route != "evil")
        {
            Sub.route = "fool";
        }
        SerifuCnt = 22; // フール誕生.
        SerifuChange();
    }

    /**
    * シザースルートの処理.
    * @return void
    */
    private void FoolSub()
    {
        // Reached from dialogue action 2. It swaps the keypad back to the locker view and shows
        // the sign. Moving the collider from st05_locker_05 to bg03_locker_05 routes locker taps
        // to GimmicLocker_Open_05 instead of GimmicLocker_05.
        input.up_flg = false;
        GM.UpScreenChange("St05_Input", "Bg03_Locker");
        SerifuCnt = 24;
        SerifuChange();
        fool.st05_sign.renderer.enabled = true;
        fool.st05_locker_05.collider.enabled = false;
        fool.bg03_locker_05.collider.enabled = true;
    }

    /**
    * シザースルートの処理.
    * @return void
    */
    private void FoolSubSub()
    {
        // Reached from dialogue action 6; only the collider is enabled, so the scissors'
        // visibility depends on the renderer's current state.
        fool.St05_Scissors.collider.enabled = true;
    }

    /**
    * エヴィルになったときの処理.
    * @return void
    */
    private void EvilRoute()
    {
        // The route is set before GimmicCrash checks for the wrench, so answering yes marks the
        // evil route even when no wrench is held.
        Sub.route = "evil";
        GimmicCrash();
    }

    /**
    * ジーニアスになったときの処理.
    * @return void
    */
    private void GeniusRoute()
    {
        if (Sub.route != "evil")
        {
            Sub.route = "genius";
        }
        SerifuCnt = 43;
        SerifuChange();
    }

    /**
    * ジーニアスルートの処理.
    * @return void
    */
    private void GeniusSub()
    {
        // The genius counterpart of FoolSub, reached from dialogue action 5; the collider swap
        // sends locker 03 taps to GimmicLocker_Open_03.
        input.up_flg = false;
        GM.UpScreenChange("St05_Input", "Bg03_Locker");
        SerifuCnt = 45;
        SerifuChange();
        genius.st05_sign2.renderer.enabled = true;
        genius.st05_locker_03.collider.enabled = false;
        genius.bg03_locker_03.collider.enabled = true;
    }

    /**
    * フラッシュライトの処理.
    * @return void
    */
    private void GimmicFlash()
    {
        // FlashAnime is started and stopped by name, which is what lets StopCoroutine end the loop
        // here and in GimmicAction.
        if (Sub.common.bg03_Light_flg == true)
        {
            SerifuCnt = 39;
            SerifuChange();
            StartCoroutine("FlashAnime");
        }
        else
        {
            StopCoroutine("FlashAnime");
            FlashLight(false);
        }
    }

    /**
    * フラッシュ光らせる.
    * @return IEnumerator
    */
    private IEnumerator FlashAnime()
    {
        // One cycle is on 0.1 s, off 1 s, on 2 s, off 1 s, 4.1 s in all. The coroutine then starts
        // a fresh copy of itself by name, so the loop runs until StopCoroutine("FlashAnime").
        FlashLight(true);
        yield return new WaitForSeconds(0.1f);
        FlashLight(false);
        yield return new WaitForSeconds(1f);
        FlashLight(true);
        yield return new WaitForSeconds(2f);
        FlashLight(false);
        yield return new WaitForSeconds(1f);
        StartCoroutine("FlashAnime");
    }

    /**
    * フラッシュを光らせる.
    * @param bool tog
    * @return void
    */
    private void FlashLight(bool tog)
    {
        // With light_flg set, the 736 sprites and the curtain follow tog, and the filter takes the
        // opposite state while mirror_up is set; with it unset, the 736 sprites are forced off.
        // The bg03 light sprites follow tog in both cases.
        if (Sub.common.light_flg == true)
        {
            if (genius.mirror_up == true)
            {
                genius.UpScreen_Filter.renderer.enabled = !tog;
            }
            genius.st05_736.renderer.enabled = tog;
            genius.st05_736_dummy.renderer.enabled = tog;
            Sub.Curtain_Change(tog);
        }
        else
        {
            genius.st05_736.renderer.enabled = false;
            genius.st05_736_dummy.renderer.enabled = false;
        }
        genius.bg03_light.renderer.enabled = tog;
        genius.bg03_light_dummy.renderer.enabled = tog;
    }

    /**
    * ボタンを表示させる.
    * @return void
    */
    private void ShowSelect()
    {
        // Reached from dialogue action 7. The text background is tinted, the text screen is
        // swapped in and the yes and no buttons become tappable. The tap and close buttons are
        // hidden just after, so only the two buttons can answer.
        select.text_bg.SetColor(0.5019608f);
        ScreenChange("TextUp");
        Tk2dTrue(select.btn_yes);
        Tk2dTrue(select.btn_no);
        Invoke("InvokeHide", 0.001f);
    }

    /**
    * ボタンを押したときの処理.
    * @param string ans
    * @return void
    */
    private void GimmicAnswer(string ans)
    {
        // Both buttons and the tint are removed before the answer is acted on; yes goes to
        // EvilRoute, and no only closes the current close-up.
        Tk2dFalse(select.btn_yes);
        Tk2dFalse(select.btn_no);
        select.text_bg.SetColor(0);

        if (ans == "yes")
        {
            EvilRoute();
        }
        else if (ans == "no")
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
    }

    /**
    * スクラブの動き.
    * @return void
    */
    private void Scrub()
    {
        // Only a single touch that hits a collider tagged "Touch" is used. Moved recomputes the
        // offset from the start point each frame, so Direction_Pos is the total drag, not the step
        // since the last frame.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity) == true)
            {
                if (hit.collider.tag == "Touch")
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            scrub.Start_Pos = touch.position;
                            break;
                        case TouchPhase.Moved:
                            scrub.Direction_Pos = touch.position - scrub.Start_Pos;
                            ScrubAction();
                            break;
                        case TouchPhase.Ended:
                            scrub.End_Pos = touch.position;
                            break;
                    }
                }
            }
        }
    }

    /**
    * スクラブの動きのアクション.
    * @return void
    */
    private void ScrubAction()
    {
        scrub.touch_on = true;

        // x is tested before y, so a diagonal drag past 50 pixels on both axes uses x. Each Moved
        // frame lerps alpha toward 0 by |drag| × 0.0005: a 200 pixel drag gives t 0.1, taking
        // alpha from 1 to 0.9, then to 0.81 on the next frame. Both hint sprites get the same
        // alpha.
        if (scrub.Direction_Pos.x > 50)
        {
            AudioController.Play("kyu-kyu");
            float alpha = Mathf.Lerp(scrub.hint_crash01.color.a, 0f, scrub.Direction_Pos.x * 0.0005f);
            scrub.hint_crash01.SetColor(alpha);
            scrub.hint_crash01_dummy.SetColor(alpha);
        }
        else if (scrub.Direction_Pos.x < -50)
        {
            AudioController.Play("kyu-kyu");
            float alpha = Mathf.Lerp(scrub.hint_crash01.color.a, 0f, scrub.Direction_Pos.x * -0.0005f);
            scrub.hint_crash01.SetColor(alpha);
            scrub.hint_crash01_dummy.SetColor(alpha);
        }
        else if (scrub.Direction_Pos.y > 50)
        {
            AudioController.Play("kyu-kyu");
            float alpha = Mathf.Lerp(scrub.hint_crash01.color.a, 0f, scrub.Direction_Pos.y * 0.0005f);
            scrub.hint_crash01.SetColor(alpha);
            scrub.hint_crash01_dummy.SetColor(alpha);
        }
        else if (scrub.Direction_Pos.y < -50)
        {
            AudioController.Play("kyu-kyu");
            float alpha = Mathf.Lerp(scrub.hint_crash01.color.a, 0f, scrub.Direction_Pos.y * -0.0005f);
            scrub.hint_crash01.SetColor(alpha);
            scrub.hint_crash01_dummy.SetColor(alpha);
        }
        else if (scrub.hint_crash01.color.a < 0.5f)
        {
            // 数字ロック解放.
            AudioController.Play("hirameki");
            // Reached only while the drag is within 50 pixels of its start on both axes. Below 0.5
            // alpha it unlocks the dresser number, and below 0.2 it starts the fade-out state.
            com.number = true;
            if (scrub.hint_crash01.color.a < 0.2f)
            {
                scrub.state = "scrub_after";
            }
        }
    }

    /**
    * スクラブの動きのアクションのあと.
    * @return void
    */
    private void ScrubAfter()
    {
        // Timer is 0 again on every call, so each frame's lerp step is deltaTime / 0.5; at 60
        // frames a second that is about 0.033, taking alpha from 0.2 to about 0.193. Entry 20 is
        // shown each frame until alpha drops below 0.01 and the state becomes "scrub_end".
        float Timer = 0;
        Timer += Time.deltaTime;
        float alpha = Mathf.Lerp(scrub.hint_crash01.color.a, 0f, Timer / 0.5f);
        scrub.hint_crash01.SetColor(alpha);
        scrub.hint_crash01_dummy.SetColor(alpha);
        scrub.hint_crash01.collider.enabled = false;
        SerifuCnt = 20;
        SerifuChange();
        if (scrub.hint_crash01.color.a < 0.01f)
        {
            scrub.state = "scrub_end";
        }
    }

    /**
    * テンキーの数字を変換.
    * @param num 数字
    * @return void
    */
    private void TenkeyChange(int num)
    {
        // Takes at most six digits, and further presses are ignored until TenkeyReset; num_sprt
        // needs at least six entries. input.num is built as text, so presses 1, 2, 1 give "121".
        if (input.cnt == 6)
        {
            return;
        }
        input.num_sprt[input.cnt].SetSprite("tenkey_n_" + num);
        input.num_sprt[input.cnt].renderer.enabled = true;
        input.num = input.num + num;
        input.cnt++;

    }

    /**
    * テンキーの結果を処理.
    * @return void
    */
    private void TenkeyCheck()
    {
        // The whole string must match, so "1210" is a miss. Either code disables every key and the
        // keypad opener. A miss keeps the entered digits, so InputDelete is needed before the next
        // try.
        if (input.num == "121")
        {
            AudioController.Play("good_red");
            tenkeytext = TenkeyText("red");
            StartCoroutine(tenkeytext);
            for (int i = 0; i < input.input_obj.Length; i++)
                input.input_obj[i].collider.enabled = false;
            input.st05_input.collider.enabled = false;
            FoolRoute();
        }
        else if (input.num == "857")
        {
            AudioController.Play("good_green");
            tenkeytext = TenkeyText("green");
            StartCoroutine(tenkeytext);
            for (int i = 0; i < input.input_obj.Length; i++)
                input.input_obj[i].collider.enabled = false;
            input.st05_input.collider.enabled = false;
            GeniusRoute();
        }
        else
        {
            AudioController.Play("bad");
            // SerifuProcessing is called directly, skipping SerifuChange's End check and button
            // switching. It also moves SerifuCnt on by one.
            SerifuProcessing(56, serifu); // 外しシリフ
            tenkeytext = TenkeyText("error");
            StartCoroutine(tenkeytext);
        }
    }

    /**
    * テンキーをリセット.
    * @return void
    */
    private void TenkeyReset()
    {
        // Clears the digit string and the count, and hides every digit sprite, not only the filled
        // ones.
        input.num = string.Empty;
        input.cnt = 0;
        for (int i =0; i < input.num_sprt.Length; i++)
        {
            input.num_sprt[i].renderer.enabled = false;
        }
    }

    /**
    * テンキーの結果のテクスト.
    * @return IEnumerator
    */
    private IEnumerator TenkeyText(string mode)
    {
        // The entered digits are hidden first in every mode. Red and green tint the open text and
        // leave it showing. Error shows the error text for 1.5 seconds with the keys disabled,
        // then restores the digits and the keys.
        for (int i = 0; i < input.cnt; i++)
            input.num_sprt[i].renderer.enabled = false;
        if (mode == "red")
        {
            input.open_text.color = new Color(1, 0, 0);
            input.open_text.renderer.enabled = true;
        }
        else if (mode == "green")
        {
            input.open_text.color = new Color(0, 1, 0);
            input.open_text.renderer.enabled = true;
        }
        else if (mode == "error")
        {
            for (int i = 0; i < input.cnt; i++)
                input.num_sprt[i].renderer.enabled = false;
            for (int i = 0; i < input.input_obj.Length; i++)
                input.input_obj[i].collider.enabled = false;
            input.error_text.renderer.enabled = true;
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < input.cnt; i++)
                input.num_sprt[i].renderer.enabled = true;
            for (int i = 0; i < input.input_obj.Length; i++)
                input.input_obj[i].collider.enabled = true;
            input.error_text.renderer.enabled = false;
        }
        StopCoroutine("tenkeytext");
    }

    /// <summary>
    /// Members written with { get; set; } in these structs are auto-properties, which Unity's
    /// serializer skips, so up_flg and cnt start at their defaults. num_sprt holds one sprite per
    /// digit slot, and input_obj holds the keys.
    /// </summary>
    [System.Serializable]
    private struct InputPass
    {
        public tk2dSprite[] num_sprt;
        public GameObject[] input_obj;
        public bool up_flg { get; set; }
        public string num;
        public int cnt { get; set; }

        public GameObject st05_input;
        public tk2dSprite open_text;
        public tk2dSprite error_text;
    }

    /// <summary>
    /// Start_Pos and Direction_Pos carry the current drag between frames; state is the key that
    /// Update dispatches on, which is why Start resets it.
    /// </summary>
    [System.Serializable]
    private struct ScrubData
    {
        public string state { get; set; }
        public Vector2 Start_Pos;
        public Vector2 Direction_Pos;
        public Vector2 End_Pos;
        public bool touch_on { get; set; }
        public tk2dSprite hint_crash01;
        public tk2dSprite hint_crash01_dummy;
    }

    /// <summary>
    /// Objects revealed or moved by FoolSub; comment_once limits GimmicLocker_Open_05's first entry
    /// to one showing.
    /// </summary>
    [System.Serializable]
    private struct FoolData
    {
        public tk2dSprite st05_sign;
        public GameObject  st05_locker_05;
        public GameObject bg03_locker_05;
        public tk2dSprite St05_Scissors;
        public bool comment_once { get; set; }
    }

    /// <summary>
    /// mirror_up is set by GimmicDresser and cleared by BackBtnAction; comment_once controls
    /// whether GimmicLocker_Open_03 plays entry 47.
    /// </summary>
    [System.Serializable]
    private struct GeniusData
    {
        public bool mirror_up { get; set; }
        public tk2dSprite bg03_light;
        public tk2dSprite st05_736;
        public tk2dSprite st05_736_dummy;
        public tk2dSprite bg03_light_dummy;
        public tk2dSprite UpScreen_Filter;
        public tk2dSprite st05_sign2;
        public GameObject st05_locker_03;
        public GameObject bg03_locker_03;
        public tk2dSprite St05_Scissors2;
        public bool comment_once { get; set; }
    }

    /// <summary>
    /// getkey and number are progress flags, set by GimmicItem4 and ScrubAction.
    /// </summary>
    [System.Serializable]
    private struct CommonData
    {
        public tk2dSprite st05_handle;
        public tk2dSprite st05_handle_dummy;
        public tk2dSprite up_bg02_rack;
        public tk2dSprite st05_key;
        public bool getkey { get; set; }
        public bool number { get; set; }
    }

    /// <summary>
    /// The yes and no buttons and the tinted background used by ShowSelect and GimmicAnswer.
    /// </summary>
    [System.Serializable]
    private struct Select
    {
        public tk2dSprite btn_yes;
        public tk2dSprite btn_no;
        public tk2dSprite text_bg;
        public string mode { get; set; }
    }

    /// <summary>
    /// The closed door, whose collider DoorOpen turns off, and the open-door sprite that _Start
    /// hides.
    /// </summary>
    [System.Serializable]
    private struct DoorData
    {
        public GameObject Bg01_Door01;
        public tk2dSprite Bg01_DoorOpen;
    }

    /// <summary>
    /// Sprites shown by GimmicCrash, plus the wrench dummy that GimmicItem2 hides.
    /// </summary>
    [System.Serializable]
    private struct EvilData
    {
        public tk2dSprite st05_wrench_dummy;
        public tk2dSprite st05_crash;
        public tk2dSprite st05_crash_dummy;
        public tk2dSprite item3;
    }
}
