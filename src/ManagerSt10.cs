/*
 * Runs one puzzle stage: Start initializes the timer and lights, then a coroutine waits 3.5 s,
 * starts the timer and raises the intro text. GimmicAction dispatches by tapped object name, while
 * SerifuChange runs the action code attached to the current text line through TextActction.
 * Progress is held in flags inside the com, light, select and clock structs. The chain runs from
 * flashlight, rope, mop and clip through the clock (hands at 6 and 9) and nipper to the fire and
 * curtain, which branch into fool, evil or genius routes. The routes end with the mirror opened
 * and the goal shown; tapping the goal and then back calls Sub.GoResult.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt10 : MonoBehaviour
{
    public GameManager GM;               // Game_Manager
    public CharacterManager CM;          // Character_Manager
    public ItemManager IM;               // Item_Manager
    public BtnManager BM;                // Btn_Manager
    public TextManager TM;               // Text_Manager
    public SubManager Sub;               // Sub_Manager
    /// <summary>
    /// Two UI buttons that Start hides, LightGet shows and LightOn hides again.
    /// </summary>
    public GameObject[] uibtn = new GameObject[2];
    public GameObject BtnTap;
    public GameObject UpscreenCloseBtn;  // アップスクリーンの閉じるボタン
    /// <summary>
    /// Set by OpenMirror; once true, Update stops calling Swipe.
    /// </summary>
    bool clear_flg;                      // クリア
    /// <summary>
    /// Set when the goal is tapped; the next BackBtnAction then calls Sub.GoResult.
    /// </summary>
    bool goal_flg;                       // ゴール
    public GameObject BottomToolbar;     // ツールバー
    public UISprite BtnMenu;             // メニューボタン

    // 共通
    [System.Serializable]
    struct CommonData
    {
        /// <summary>
        /// Eye sprites whose renderers GimmicLight toggles and LightOn hides for good.
        /// </summary>
        public tk2dSprite[] st10_eye;
        public GameObject st10_swipe;
        public GameObject bg01_switch;
        public tk2dSprite st10_kamaitachi;
        public tk2dSprite st10_clip_top;
        public tk2dSprite[] curtain;
        public SpriteRenderer bg_filter;
        public tk2dSprite st10_fire;
        public tk2dSprite st10_rope;
        public tk2dSprite st10_mop;
        public tk2dSprite st10_clip;
        public tk2dSprite st10_clip_dummy;
        public tk2dSprite[] curtain_sprt;
        public tk2dSprite st10_goal;
        public tk2dSprite st10_break;
        public tk2dSprite st10_up_fire;
        public tk2dSprite st10_screen;
        public tk2dSprite st10_screen_top;
        public tk2dSprite st10_hint_03;
        public GameObject st10_curtain;
        public GameObject bg03_mirror;
        public GameObject bg02_clock;
        public tk2dSprite up_st10_box;
        public tk2dSprite up_st10_box2;
        public tk2dSprite st10_nipper;
        public tk2dSprite st10_hint_genius;
        public tk2dSprite[] st10_box;
        public tk2dSprite st10_wire;
        public tk2dSprite st10_fire_dummy;
        public tk2dSprite Bg01_DoorOpen;
        /// <summary>
        /// Flipped by every GimmicLight call; LightOn forces it back to false, and GimmicScreen2
        /// picks its text page from it.
        /// </summary>
        public bool light { get; set; } // 照明
        /// <summary>
        /// Set by KamaitachiFade after it moves two screens right; BackBtnAction moves two screens
        /// back left, re-enables the menu button and clears it, so the undo happens once.
        /// </summary>
        public bool start { get; set; } // 逢魔時のフラグ
        public bool mop_get { get; set; } // モップ取った時のフラグ
        public bool rope_get { get; set; } // ロープ取った時のフラグ
        public bool nipper_get { get; set; } // ニッパー取った時のフラグ
        public bool clip_use { get; set; } // クリップ使うフラグ
        public bool mop_use { get; set; } // モップ使うフラグ
        /// <summary>
        /// While true, the next BackBtnAction re-enables the raised fire's collider and clears this
        /// flag. Item code 50 and a "no" answer set it; GimmicFire success and the lit-fire curtain
        /// branch clear it.
        /// </summary>
        public bool fire_col { get; set; } // 燃えるコライダー切るフラグ
        public bool fire_ok { get; set; } // 燃えたフラグ
        public bool rope_ok { get; set; } // ロープ使うフラグ
        /// <summary>
        /// Lets Update run Swipe; only FoolRoute and GeniusRoute set it.
        /// </summary>
        public bool swipe_ok { get; set; }
        /// <summary>
        /// Set by InvokeCol together with the swipe collider; BackBtnAction turns that collider off
        /// and clears this flag.
        /// </summary>
        public bool swipe_col { get; set; } 
        /// <summary>
        /// Set by action codes 5 and 8; nothing in this file resets it, so after that LightMove
        /// never runs again.
        /// </summary>
        public bool light_off { get; set; }
        public UISprite flash;               
    }
    
    [SerializeField]
    CommonData com = new CommonData();

    // ライト
    [System.Serializable]
    struct LightData
    {
        public tk2dSprite st10_light_dummy;
        public Camera BgCam;
        public GameObject obj;
        public tk2dSprite sprt;
        public tk2dUIMask mask;
        public bool get { get; set; } // ライト取得
    }

    [SerializeField]
    LightData light = new LightData();

    //　[二者択一]
    [System.Serializable]
    struct Select
    {
        public tk2dSprite btn_yes;
        public tk2dSprite btn_no;
        public tk2dSprite text_bg;
        /// <summary>
        /// "fool" or "evil", set by GimmicCurtain; GimmicAnswer reads it on a "yes" to choose the
        /// route.
        /// </summary>
        public string mode { get; set; } // モードフラグ
    }

    [SerializeField]
    Select select = new Select();

    // Swipe
    [System.Serializable]
    struct SwipeData
    {
        public GameObject obj;
        public Vector2 Start_Pos;
        /// <summary>
        /// Offset from Start_Pos, refreshed on each Moved phase; SwipeCheck decides the direction
        /// from this value.
        /// </summary>
        public Vector2 Direction_Pos;
        public Vector2 End_Pos;
    }

    [SerializeField]
    SwipeData swipe = new SwipeData();

    // 鳩時計
    [System.Serializable]
    struct ClockData
    {
        public tk2dSprite[] sprt;
        /// <summary>
        /// Hand positions 0–11, stepped by ClockAction and wrapping from 11 to 0; the box opens at
        /// short 6 and long 9.
        /// </summary>
        public int long_pin;
        public int short_pin;
    }

    [SerializeField]
    ClockData clock = new ClockData();

    /// <summary>
    /// While true, Update skips both the flashlight and the swipe handling.
    /// </summary>
    bool gimmic_cle; // ギミッククリア

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // The short hand starts at 2 and the long hand at the int default 0, so solving takes 4
        // short taps and 9 long taps.
        clock.short_pin = 2;
        Sub.TimerInit();                  // タイマー
        // LightSwitch runs first and GimmicLight second; the same pair is repeated by action codes
        // 1 and 3.
        Sub.LightSwitch();
        GimmicLight();
        // Started by name, the way every coroutine here is started.
        StartCoroutine("_Start");
    }

    /// <summary>
    /// _Start
    /// </summary>
    IEnumerator _Start()
    {
        // The flashlight buttons stay hidden until LightGet.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Sub.TimerStart();
        com.Bg01_DoorOpen.renderer.enabled = false;
        // The intro follows the pattern used throughout: Textup raises the text panel, then
        // GimmicText selects the event and its page.
        Textup();
        GimmicText("Intro", 0);
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // The flashlight follows touches only once it has been obtained and before action code 5
        // or 8 turns the lights on.
        if (light.get == true && gimmic_cle == false && com.light_off == false)
        {
            LightMove(); // ライト
        }

        if (com.swipe_ok && clear_flg == false && gimmic_cle == false)
        {
            Swipe(); // スワイプ
        }
    }

    /// <summary>
    /// SerifuChange
    /// </summary>
    public void SerifuChange()
    {
        AudioController.Play("pi");
        // The action code of the current line runs before TM.TextChange advances, so an effect
        // such as a sound or item appears together with the line that announces it.
        TextActction(TM.SetAction());
        TM.TextChange();
    }

    /// <summary>
    /// TextActction
    /// </summary>
    void TextActction(int action)
    {
        // Codes 1–8 are scripted events, 50–53 give items, and 100 opens the yes/no prompt; 54 and
        // any unknown code do nothing.
        switch (action)
        {
            // Back is pressed before Textup so that the raised text sits on the base screen.
            case 1:
                AudioController.Play("kya"); // あそこあそこ
                Sub.LightSwitch();
                GM.BackBtnOnMouseDown(GM.BackBtnStr);
                Textup();
                GimmicLight();
                break;
            case 2:
                StartCoroutine("KamaitachiFade");
                break;
            case 3:
                Sub.LightSwitch();
                GimmicLight();
                break;
            case 4:
                CurtainOpen();
                break;
            case 5:
                // Lights on for good: the flashlight mask and sprite are hidden and light_off
                // stops LightMove.
                com.light_off = true;
                light.mask.renderer.enabled = false;
                light.sprt.renderer.enabled = false;
                LightOn();
                break;
            case 6:
                StartCoroutine("Flash");
                break;
            case 7:
                com.st10_clip_top.renderer.enabled = true;
                break;
            case 8:
                    // Same as code 5, but the views of item slots 1–3 are also removed and the
                    // curtain is opened.
                    com.light_off = true;
                    light.mask.renderer.enabled = false;
                    light.sprt.renderer.enabled = false;
                    IM.UseItemViewDisable(1);
                    IM.UseItemViewDisable(2);
                    IM.UseItemViewDisable(3);
                    CurtainOpen();
                    LightOn();
                break;
            case 50:
                AudioController.Play("item_get");
                IM.ItemGet(1, "item_st10_fire");
                // Each pickup pairs IM.ItemGet with its slot number and hides the scene sprite,
                // removing both its renderer and its collider. Setting fire_col here lets the next
                // back press re-enable the raised fire.
                com.fire_col = true;
                Tk2dFalse(com.st10_fire);
                break;
            case 51:
                AudioController.Play("item_get");
                IM.ItemGet(2, "item_st10_rope");
                Tk2dFalse(com.st10_rope);
                break;
            case 52:
                AudioController.Play("item_get");
                IM.ItemGet(3, "item_st10_mop");
                Tk2dFalse(com.st10_mop);
                com.mop_get = true;
                break;
            case 53:
                AudioController.Play("item_get");
                IM.ItemGet(4, "item_st10_clip"); // アイテムに加える
                com.st10_clip_dummy.renderer.enabled = false;
                Tk2dFalse(com.st10_clip);
                break;
            case 54:
                break;
            case 100:
                ShowSelect();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// GimmicAction
    /// </summary>
    void GimmicAction(string GimmicName)
    {
        // Names with no matching case are ignored.
        switch (GimmicName)
        {
            case "St10_Goal":
                goal_flg = true;
                Textup();
                GimmicText("GimmicGoal", 0); // クリア
                break;
            case "Bg01_Switch":
                GimmicLight();
                break;
            case "Bg01_Umbrella":
                GimmicUmbrella();
                // ライト取得
                break;
            case "Up_Bg01_Umbrella":
                LightGet();
                break;
            case "St10_Fire":
                ItemGet("item_st10_fire"); // 火
                break;
            case "St10_Box":
                GimmicBox();
                break;
            // ロープ
            case "Up_Bg02_Rack":
                // The rack offers the rope only until St10_Rope sets rope_get.
                if (com.rope_get == false)
                {
                    GimmicText("GimmicLack", 0);
                    com.st10_rope.SetActive(true);
                }
                break;
            case "St10_Rope":
                // rope_ok is one of the three conditions of the genius curtain branch.
                com.rope_ok = true;
                com.rope_get = true;
                ItemGet("item_st10_rope"); // ロープ
                break;
            // 白板
            case "St10_WhiteBoard":
                GimmicText("GimmicWhite", 0);
                break;
            // モップ
            case "Bg03_Locker_06":
                // The locker text shows only until St10_Mop sets mop_get in code 52.
                if (com.mop_get == false)
                {
                    GimmicText("GimmicLocker", 0);
                }
                break;
            case "St10_Mop":
                // ItemGet presses back again itself, so this view gets two back presses.
                GM.BackBtnOnMouseDown(GM.BackBtnStr);
                ItemGet("item_st10_mop"); // モップ
                break;
            case "St10_Curtain":
                GimmicCurtain();
                break;
            // クリップ
            case "St10_Clip":
                GimmicClip();
                break;
            case "Up_St10_Fire":
                GimmicFire();
                break;
            case "St10_Screen_Top":
                GimmicScreen();
                break;
            case "St10_Screen":
                GimmicScreen2();
                break;
            case "Up_St10_Mop":
                GimmicMop();
                break;
            case "Bg02_Clock":
                GimmicClock();
                break;
            case "Up_Bg02_Clock_01":
                // Each tap advances one hand a single step, then checks for the solution.
                AudioController.Play("tap");
                ClockAction(1);
                ClockCheck();
                break;
            case "Up_Bg02_Clock_02":
                AudioController.Play("tap");
                ClockAction(2);
                ClockCheck();
                break;
            case "St10_Nipper":
                GimmicNipper();
                break;
            case "Bg03_Mirror":
                // The swipe collider turns on 0.5 s later, after the mirror text has been raised.
                Invoke("InvokeCol", 0.5f);
                GimmicText("GimmicMirror", 0);
                break;
            // Select
            case "Btn_Yes":
                GimmicAnswer("yes");
                break;
            case "Btn_No":
                GimmicAnswer("no");
                break;
        }
    }

    /// <summary>
    /// TapBtnAction
    /// </summary>
    public void TapBtnAction()
    {
    }

    /// <summary>
    /// BackBtnAction
    /// </summary>
    public void BackBtnAction()
    {
        // The four blocks are independent, so one back press can undo several pending states in
        // order.
        if (com.start == true)
        {
            GM.LeftMove();
            GM.LeftMove();
            BtnMenu.collider2D.enabled = true;
            com.start = false;
        }
        if(com.fire_col)
        {
            com.st10_up_fire.collider.enabled = true;
            com.fire_col = false;
        }
        if (goal_flg == true)
        {
            // Back pressed after the goal text ends the stage.
            Sub.GoResult();
        }
        if(com.swipe_col)
        {
            com.st10_swipe.collider.enabled = false;
            com.swipe_col = false;
        }
    }

    /// <summary>
    /// RedirectedOnTriggerEnter
    /// </summary>
    public void RedirectedOnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == string.Empty)
        {
            
        }
    }

    /// <summary>
    /// RedirectedOnCollisionEnter
    /// </summary>
    public void RedirectedOnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains(string.Empty))
        {
            
        }
    }
    #region スクリプト
    /// <summary>
    /// ギミック：照明
    /// </summary>
    void GimmicLight()
    {
        // Toggles the eye sprites with com.light. bg_filter is enabled in both branches. light_flg
        // is true only while the flashlight has not been obtained, whichever branch runs, so
        // StageText sends taps to GM.LightOffAction only when it is dark and the player has no
        // flashlight.
        if (com.light == false)
        {
            for (int i = 0; i < com.st10_eye.Length; i++)
            {
                com.bg_filter.enabled = true;
                com.st10_eye[i].renderer.enabled = false;
            }
            if (light.get == false)
            {
                Sub.common.light_flg = true;
            }
            else
            {
                Sub.common.light_flg = false;
            }
            com.light = true;
        }
        else if (com.light == true)
        {
            for (int i = 0; i < com.st10_eye.Length; i++)
            {
                com.bg_filter.enabled = true;
                com.st10_eye[i].renderer.enabled = true;
            }
            if (light.get == false)
            {
                Sub.common.light_flg = true;
            }
            else
            {
                Sub.common.light_flg = false;
            }
            com.light = false;
        }
    }

    /// <summary>
    /// KamaitachiFade
    /// </summary>
    IEnumerator KamaitachiFade()
    {
        // Moves two screens right and sets com.start so that back returns. The curtains are pushed
        // forward to z -0.54 with another sprite during the fade, then restored to -0.04.
        AudioController.Play("horror");
        AudioController.Play("shin");
        GM.RightMove();
        GM.RightMove();
        com.start = true;
        com.curtain[0].SetSprite("bg03_curtain_04");
        com.curtain[1].SetSprite("bg03_curtain_04");
        com.curtain[0].transform.localPosition = new Vector3(com.curtain[0].transform.localPosition.x, com.curtain[0].transform.localPosition.y, -0.54f);
        com.curtain[1].transform.localPosition = new Vector3(com.curtain[1].transform.localPosition.x, com.curtain[1].transform.localPosition.y, -0.54f);
        // Runs after the current frame's screen change, hiding the close and tap buttons until the
        // fade ends.
        Invoke("InvokeHide", 0.01f);

        

        // GoAlpha0 with sec 1 takes about 2 seconds, because time is accumulated at half speed.
        yield return StartCoroutine(GoAlpha0(com.st10_kamaitachi, 1.0f));

        com.curtain[0].SetSprite("bg03_curtain_02");
        com.curtain[1].SetSprite("bg03_curtain_02");
        com.curtain[0].transform.localPosition = new Vector3(com.curtain[0].transform.localPosition.x, com.curtain[0].transform.localPosition.y, -0.04f);
        com.curtain[1].transform.localPosition = new Vector3(com.curtain[1].transform.localPosition.x, com.curtain[1].transform.localPosition.y, -0.04f);
        BtnTap.SetActive(true);

        StopCoroutine("KamaitachiFade");
    }

    /// <summary>
    /// ギミック：傘
    /// </summary>
    void GimmicUmbrella()
    {
        // Before the flashlight is obtained, the view switches to the umbrella screen, where
        // Up_Bg01_Umbrella calls LightGet. After that, only page 2 is raised.
        if (light.get == false)
        {
            ScreenChange("St10_Umbrella");
            GimmicText("GimmicUmbrella", 0);
        }
        else
        {
            Textup();
            GimmicText("GimmicUmbrella", 2);
        }
    }

    /// <summary>
    /// LightGet
    /// </summary>
    void LightGet()
    {
        // Clearing light_flg stops StageText from diverting taps to GM.LightOffAction, and the two
        // flashlight buttons appear.
        ItemGet("St10_HandLight"); // ライト
        light.get = true;
        light.st10_light_dummy.renderer.enabled = false;
        Sub.common.light_flg = false;
        uibtn[0].SetActive(true);
        uibtn[1].SetActive(true);
    }

    /// <summary>
    /// GimmicClip
    /// </summary>
    void GimmicClip()
    {
        // The clip can be taken only after mop_use, which the fool curtain branch or the mop
        // branch of GimmicScreen sets.
        if (com.mop_use == true)
        {
            AudioController.Play("hirameki");   // Hirameki
            ItemGet("item_st10_clip"); // クリップ
        }
        else
        {
            GimmicText("GimmicClip", 0);
        }
    }


    /// <summary>
    /// GimmicBox
    /// </summary>
    void GimmicBox()
    {
        // Page 2 appears only after the clock is solved and before the nipper is taken. StageText
        // means that while dark without a flashlight, GM.LightOffAction runs instead.
        if (com.nipper_get == false && clock.short_pin == 6 && clock.long_pin == 9)
        {
            StageText("GimmicBox", 2);

        }
        else
        {
            StageText("GimmicBox", 0);
        }
    }

    /// <summary>
    /// GimmicNipper
    /// </summary>
    void GimmicNipper()
    {
        // ItemGet raises the nipper view. The box colliders are then turned off so that the nipper
        // cannot be taken again. nipper_get also stops GimmicBox from showing page 2.
        ItemGet("st10_nipper");

        for(int i = 0; i < com.st10_box.Length; i++)
        {
            com.st10_box[i].collider.enabled = false;
        }
        AudioController.Play("item_get");
        IM.ItemGet(5, "st10_nipper"); // ニッパー
        Tk2dFalse(com.st10_nipper);
        com.nipper_get = true;

    }

    /// <summary>
    /// GimmicCurtain
    /// </summary>
    void GimmicCurtain()
    {
        // Holding the mop (Item3) leads to the fool prompt unless the genius route's conditions
        // hold: the clock needs the mop, so a genius player holds it too (case 8 removes it).
        if (IM.item_state.Contains("Item3") && !(com.rope_ok && com.fire_ok && IM.item_state.Contains("Item1"))) // モップ
        {
            // The fool prompt: a "yes" runs FoolRoute. mop_use set here also unlocks the clip.
            com.mop_use = true;
            select.mode = "fool";
            Textup();
            GimmicText("GimmicCurtain", 2);
        }
        else if (com.rope_ok && com.fire_ok && IM.item_state.Contains("Item1")) // 天才　ロープ＋燃えてる＋火
        {
            // Genius needs rope_ok, fire_ok and Item1 still held; GeniusRoute raises its own text.
            GeniusRoute();
        }
        else if (com.fire_ok && IM.item_state.Contains("Item1")) // 燃えてる＋火
        {
            // Fire lit without the rope gives page 8, and fire_col is cleared so that back does
            // not re-arm the fire.
            Textup("item_st10_fire");
            GimmicText("GimmicCurtain", 8);
            com.fire_col = false;
        }
        else if (IM.item_state.Contains("Item1")) // 火
        {
            // Fire held but not lit: a "yes" on the prompt runs EvilRoute.
            select.mode = "evil";
            Textup("item_st10_fire");
            GimmicText("GimmicCurtain", 5);
        }
        else
        {
            Textup();
            GimmicText("GimmicCurtain", 0);
        }
    }

    /// <summary>
    /// CurtainOpen
    /// </summary>
    void CurtainOpen()
    {
        // Hides the curtain's collider and enables the mirror's. curtain_sprt needs at least four
        // entries: the first two are shown and the last two hidden.
        com.st10_curtain.collider.enabled = false;
        com.bg03_mirror.collider.enabled = true;
        Tk2dTrue(com.curtain_sprt[0]);
        Tk2dTrue(com.curtain_sprt[1]);
        Tk2dFalse(com.curtain_sprt[2]);
        Tk2dFalse(com.curtain_sprt[3]);
    }

    /// <summary>
    /// LightOn
    /// </summary>
    void LightOn()
    {
        // Permanent lights: the flashlight buttons, filter and eyes are hidden, and the switch
        // collider is turned off so that Bg01_Switch cannot reach GimmicLight again.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        Sub.common.light_flg = false;
        com.bg_filter.enabled = false;
        com.light = false;
        com.bg01_switch.collider.enabled = false;
        for (int i = 0; i < com.st10_eye.Length; i++)
        {
            com.st10_eye[i].renderer.enabled = false;
        }
    }

    /// <summary>
    /// OpenMirror
    /// </summary>
    void OpenMirror()
    {
        // Shows the goal sprite (tapping it reaches St10_Goal) and blocks the mirror and curtain;
        // clear_flg stops further swipes.
        clear_flg = true;
        Tk2dTrue(com.st10_goal);
        com.bg03_mirror.collider.enabled = false;
        com.st10_curtain.collider.enabled = false;
    }

    /// <summary>
    /// GimmicFire
    /// </summary>
    void GimmicFire ()
    {
        // With the nipper (Item5), the wire is cut and the nipper view removed. fire_ok then
        // enables the lit-fire curtain branches. text_cnt is reset before the page is shown.
        if (IM.item_state.Contains("Item5")) // ニッパー
        {
            TM.text_cnt = 0;
            com.st10_wire.renderer.enabled = false;
            IM.UseItemViewDisable(5);
            GimmicText("GimmicFire", 2);
            com.fire_ok = true;
            com.fire_col = false;
        }
        else
        {
            GimmicText("GimmicFire", 0);
        }
    }

    /// <summary>
    /// GimmicScreen
    /// </summary>
    void GimmicScreen()
    {
        // With both the mop and clip_use (the clip fixed by GimmicMop), the screen top is disabled
        // and the hint and lower screen appear. With the mop alone, mop_use is set. Otherwise the
        // screen-top view is raised.
        if (IM.item_state.Contains("Item3") && com.clip_use == true) // モップ
        {
            com.st10_screen_top.collider.enabled = false;
            com.st10_hint_03.renderer.enabled = true;
            Tk2dTrue(com.st10_screen);
        }
        else if (IM.item_state.Contains("Item3")) // モップ
        {
            com.mop_use = true;
            Textup();
            GimmicText("GimmicScreen", 2);
        }
        else
        {
            Textup("St10_Screen_Ue");
            GimmicText("GimmicScreen", 0);
        }
    }

    /// <summary>
    /// GimmicScreen2
    /// </summary>
    void GimmicScreen2()
    {
        // Page 2 when com.light is false, page 0 when it is true.
        if (com.light == false)
        {
            Textup();
            GimmicText("GimmicScreen2", 2);
        }
        else
        {
            Textup();
            GimmicText("GimmicScreen2", 0);
        }
    }

    /// <summary>
    /// GimmicMop
    /// </summary>
    void GimmicMop()
    {
        // Without the clip (Item4) this does nothing. With it, the clip is consumed and clip_use
        // is set for GimmicScreen.
        if (IM.item_state.Contains("Item4")) // クリップ
        {
            IM.UseItemViewDisable(4);
            GimmicText("GimmicMop", 0);
            com.clip_use = true;
        }
    }

    /// <summary>
    /// GimmicClock
    /// </summary>
    void GimmicClock()
    {
        // Holding the mop gives page 2. Without it, back is pressed before page 0 is raised.
        if (IM.item_state.Contains("Item3")) // モップ
        {
            Textup();
            GimmicText("GimmicClock", 2);
        }
        else
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            Textup();
            GimmicText("GimmicClock", 0);
        }
    }

    /// <summary>
    /// FoolRoute
    /// </summary>
    void FoolRoute()
    {
        // The fool route allows the swipe that opens the mirror and consumes the mop view.
        Sub.route = "fool";
        com.swipe_ok = true;
        IM.UseItemViewDisable(3);
        TM.text_cnt = 0;
        GimmicText("FoolRoute", 0);
    }

    /// <summary>
    /// EvilRoute
    /// </summary>
    void EvilRoute()
    {
        // The evil route only sets the route and its text; swipe stays off.
        Sub.route = "evil";
        TM.text_cnt = 0;
        GimmicText("EvilRoute", 0);
    }

    /// <summary>
    /// GeniusRoute
    /// </summary>
    void GeniusRoute()
    {
        // The genius route allows the swipe and shows the genius hint.
        Sub.route = "genius";
        TM.text_cnt = 0;
        com.swipe_ok = true;
        com.st10_hint_genius.renderer.enabled = true;
        Textup();
        GimmicText("GeniusRoute", 0);
    }
    #endregion

    #region 共有
    /// <summary>
    /// GoAlpha0
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        // Alpha is sec − aTime, and aTime grows by half the frame time, so the fade lasts about 2
        // × sec seconds. Example: with sec 1, after 1 s aTime is 0.5 and alpha is 0.5. The final
        // frame can dip slightly below zero.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);

            // Waits one frame.
            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// GoAlpha255
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        // Alpha is aTime / sec, rising from 0 to about 1 over 2 × sec seconds. The last step can
        // overshoot 1 slightly.
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);

            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// GimmicText
    /// </summary>
    void GimmicText(string gimmic, int num = 0) // ギミックに触れた時の処理
    {
        // Selects the text event by name, then shows page num of it.
        TM.SelectEvent(gimmic);
        TM.TextChange(num);
    }

    /// <summary>
    /// StageText
    /// </summary>
    void StageText(string gimmic, int num = 0)
    {
        // While dark without a flashlight (light_flg true), the tap triggers GM.LightOffAction
        // instead of text.
        if (Sub.common.light_flg == false)
        {
            GimmicText(gimmic, num);
        }
        else
        {
            GM.LightOffAction();
        }
    }

    /// <summary>
    /// Textup
    /// </summary>
    void Textup(string gimmic = "TextUp") // 上がってくるやつ
    {
        // Raises the named view on the Upscreen layer; the default "TextUp" is the plain text
        // panel.
        GM.UpScreen(gimmic, "Upscreen");// 上がってくるやつ
    }

    /// <summary>
    /// ScreenChange
    /// </summary>
    void ScreenChange(string screen)
    {
        GM.UpScreenChange(GM.BackBtnStr, screen);　// 上がってくるやつ[2]
    }

    /// <summary>
    /// Tk2dTrue
    /// </summary>
    void Tk2dTrue(tk2dSprite sprite)
    {
        // Collider and renderer change together, so a hidden sprite also cannot be tapped. The
        // sprite must have a collider.
        sprite.collider.enabled = true;
        sprite.renderer.enabled = true;
    }

    /// <summary>
    /// Tk2dFalse
    /// </summary>
    void Tk2dFalse(tk2dSprite sprite)
    {
        sprite.collider.enabled = false;
        sprite.renderer.enabled = false;
    }

    /// <summary>
    /// ItemGet
    /// </summary>
    void ItemGet(string sprite, int num = 0)
    {
        // Presses back, raises a view named by sprite, then shows the text event of the same name.
        // The name therefore serves as both view and event.
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen(sprite, "Upscreen"); // 上がってくるやつ
        GimmicText(sprite, num);
    }

    /// <summary>
    /// InvokeHide
    /// </summary>
    void InvokeHide()
    {
        // Called through Invoke with a short delay so that it runs after a screen change has
        // finished.
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(false);
    }

    /// <summary>
    /// ShowSelect
    /// </summary>
    void ShowSelect()
    {
        // Dims the text background, swaps the view to the text panel and enables both answer
        // buttons. The close and tap buttons are hidden 0.001 s later.
        select.text_bg.SetColor(0.5019608f);
        ScreenChange("TextUp");
        Tk2dTrue(select.btn_yes);
        Tk2dTrue(select.btn_no);
        Invoke("InvokeHide", 0.001f);
    }

    /// <summary>
    /// GimmicAnswer
    /// </summary>
    void GimmicAnswer(string ans)
    {
        // The buttons and dimming are cleared before branching, whatever the answer.
        Tk2dFalse(select.btn_yes);
        Tk2dFalse(select.btn_no);
        select.text_bg.SetColor(0);

        if (ans == "yes")
        {
            // On "yes", a mode other than fool or evil changes nothing further.
            if (select.mode == "fool")
            {
                FoolRoute();
            }          
            else if (select.mode == "evil")
            {
                EvilRoute();
            }
        }
        else if (ans == "no")
        {
            // "No" resets the text, re-arms the fire collider through fire_col and presses back.
            TM.text_cnt = 0;
            com.fire_col = true;
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
    }

    /// <summary>
    /// Swipe
    /// </summary>
    void Swipe()
    {
        // Only a single touch counts, and each phase counts only if its ray hits a collider tagged
        // "Touch". A touch that ends elsewhere never reaches SwipeCheck.
        if (Input.touchCount != 1)
            return;

        Touch touch = Input.GetTouch(0);

        Ray ray = Camera.main.ScreenPointToRay(touch.position);
        RaycastHit hit;

        if (!Physics.Raycast(ray, out hit, Mathf.Infinity) || hit.collider.tag != "Touch")
            return;

        switch (touch.phase)
        {
            case TouchPhase.Began:
                swipe.Start_Pos = touch.position;
                break;
            case TouchPhase.Moved:
                swipe.Direction_Pos = touch.position - swipe.Start_Pos;
                break;
            case TouchPhase.Ended:
                swipe.End_Pos = touch.position;
                SwipeCheck();
                break;
        }
    }

    /// <summary>
    /// SwipeCheck
    /// </summary>
    void SwipeCheck()
    {
        // The larger axis of the drag decides the direction; a drag must pass 50 px that way to
        // count, and equal |x| and |y| yields nothing.
        if (Mathf.Abs(swipe.Direction_Pos.y) < Mathf.Abs(swipe.Direction_Pos.x))
        {
            // Example: an offset of (80, 30) is horizontal and past 50, so SwipeAction(3) runs. An
            // offset of (-40, 10) is horizontal but short of -50, so nothing happens.
            if (50.0f < swipe.Direction_Pos.x)
            {
                SwipeAction(3);
            }
            else if (swipe.Direction_Pos.x < -50.0f)
            {

                SwipeAction(4);
            }
        }
        else if (Mathf.Abs(swipe.Direction_Pos.x) < Mathf.Abs(swipe.Direction_Pos.y))
        {
            if (50.0f < swipe.Direction_Pos.y)
            {

                SwipeAction(1);
            }
            else if (swipe.Direction_Pos.y < -50.0f)
            {

                SwipeAction(2);
            }
        }
    }

    /// <summary>
    /// SwipeAction
    /// </summary>
    void SwipeAction(int num)
    {
        // 上
        if (num == 1)
        {
            
        }
        // 下
        if (num == 2)
        {
            
        }
        // 右
        if (num == 3)
        {
            // Only a right swipe acts: it opens the mirror and then presses back. The other
            // directions do nothing.
            OpenMirror();
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
        // 左
        if (num == 4)
        {
            
        }
    }

    /// <summary>
    /// LightMove
    /// </summary>
    void LightMove()
    {
        // Any count other than one touch hides the flashlight. A ray miss returns without hiding
        // it.
        if (Input.touchCount != 1)
        {
            light.mask.renderer.enabled = false;
            light.sprt.renderer.enabled = false;
            return;
        }

        Touch touch = Input.GetTouch(0);

        Ray ray = Camera.main.ScreenPointToRay(touch.position);
        RaycastHit hit;

        if (!Physics.Raycast(ray, out hit, Mathf.Infinity))
            return;

        // The flashlight moves only at the start of a touch, not while dragging.
        if (touch.phase == TouchPhase.Began)
        {
            Vector3 screenPos = touch.position;
            // The object's local z becomes the camera distance for ScreenToWorldPoint.
            screenPos.z = light.obj.transform.localPosition.z;
            light.mask.renderer.enabled = true;
            light.sprt.renderer.enabled = true;
            Vector3 pos = light.BgCam.ScreenToWorldPoint(screenPos);
            // The fixed offset of −3.2, −4.8 is applied to the world point before it is used as
            // the local position.
            light.obj.transform.localPosition = new Vector3(pos.x - 3.2f, pos.y - 4.8f, pos.z);
        }
    }

    /// <summary>
    /// ClockAction
    /// </summary>
    void ClockAction(int num)
    {
        // num 1 steps the short hand and num 2 the long hand; any other value does nothing. Each
        // wraps from 11 to 0. Example: a short hand at 11 goes to 0 and rotates to 0°.
        if (num == 1)
        {
            if (clock.short_pin == 11)
            {
                clock.short_pin = 0;
            }
            else
            {
                clock.short_pin += 1;
            }
            ClockMove(clock.sprt[0], clock.short_pin);
        }
        else if (num == 2)
        {
            if (clock.long_pin == 11)
            {
                clock.long_pin = 0;
            }
            else
            {
                clock.long_pin += 1;
            }
            ClockMove(clock.sprt[1], clock.long_pin);
        }
    }

    /// <summary>
    /// ClockMove
    /// </summary>
    void ClockMove(tk2dSprite sprite, int num)
    {
        // Maps positions 0–11 to z angles: 0 points at 0°, positions 1–6 run negative to −180°,
        // and 7–11 run positive from 148° to 28°. Any other value leaves the rotation unchanged.
        if (num == 0)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (num == 1)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -28);
        }
        else if (num == 2)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -56);
        }
        else if (num == 3)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -90);
        }
        else if (num == 4)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -116);
        }
        else if (num == 5)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -148);
        }
        else if (num == 6)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, -180);
        }
        else if (num == 7)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 148);
        }
        else if (num == 8)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 116);
        }
        else if (num == 9)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        else if (num == 10)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 56);
        }
        else if (num == 11)
        {
            sprite.transform.eulerAngles = new Vector3(0, 0, 28);
        }

    }

    /// <summary>
    /// ClockCheck
    /// </summary>
    void ClockCheck()
    {
        // Short 6 and long 9 solve the clock. The hands and clock are locked, the box shows its
        // open sprite and the nipper becomes tappable.
        if (clock.short_pin == 6 && clock.long_pin == 9) // 正解 
        {
            clock.sprt[0].collider.enabled = false;
            clock.sprt[1].collider.enabled = false;
            com.bg02_clock.collider.enabled = false;
            com.up_st10_box.renderer.enabled = false;
            com.up_st10_box2.renderer.enabled = true;
            Tk2dTrue(com.st10_nipper);
            AudioController.Play("kacha");
            GimmicText("GimmicClock", 4);
        }
    }


    /// <summary>
    /// Flash
    /// </summary>
    IEnumerator Flash()
    {
        // The flash renderer stays on for 0.1 s. Meanwhile the curtain and mirror open at once,
        // the fire view is removed, and the break and fire sprites appear.
        AudioController.Play("gasya-n");
        com.flash.enabled = true;
        CurtainOpen();
        OpenMirror();
        IM.UseItemViewDisable(1);
        com.st10_break.renderer.enabled = true;
        com.st10_fire_dummy.renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        com.flash.enabled = false;
        StopCoroutine("Flash");
    }
    #endregion

    /// <summary>
    /// InvokeCol
    /// </summary>
    void InvokeCol()
    {
        // Turns on the swipe collider. BackBtnAction turns it off again through swipe_col.
        com.swipe_col = true;
        com.st10_swipe.collider.enabled = true;
    }
}
