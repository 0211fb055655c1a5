using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager st08.
/// </summary>
public class ManagerSt08 : MonoBehaviour
{

    public GameManager GM;              // ゲームマネージャー
    public CharacterManager CM;         // キャラクターマネージャー
    public ItemManager IM;              // アイテムマネージャー
    public BtnManager BM;               // ボタンマネージャー
    public TextManager TM;              // テキストマネージャー
    public SubManager Sub;              // サブマネージャークラス

    public GameObject[] uibtn = new GameObject[2];          // Ui btn   0 メニュー　1 ヒント;
    public GameObject BtnTap;                               // ボタンタップ画像１つのゲームオブジェクトにまとめている
    public GameObject UpscreenCloseBtn;                     // アップスクリーントラップ
    
    private bool clear_flg=false;                           // クリアフラグ
    public GameObject BottomToolbar;                        // ツールバー    
    
    private bool start_timer=false;                         // スタート時の時間表示判定
    
    public UISprite BtnMenu;
    #region st08 ギミック変数

    [System.Serializable]
    private struct DoorData
    {
        public GameObject Bg01_Door02;              // Bg01 ドア

        /// <summary>
        /// 開いた後
        /// </summary>
        public tk2dSprite Bg01_DoorOpen;            // Bg01 ドア開閉
    }

    [System.Serializable]
    private struct CommonData
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> power_tap.
        /// 電源押下判定
        /// </summary>
        /// <value><c>true</c> if power_tap; otherwise, <c>false</c>.</value>
        public bool power_tap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> refrec_tap.
        /// 反射板押下判定
        /// </summary>
        /// <value><c>true</c> if refrec_tap; otherwise, <c>false</c>.</value>
        public bool refrec_tap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> driver_get.
        /// ドライバー取得するとtrue
        /// </summary>
        /// <value><c>true</c> if driver_get; otherwise, <c>false</c>.</value>
        public bool driver_get { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> tablet_get.
        /// タブレット取得するとtrue
        /// </summary>
        /// <value><c>true</c> if tablet_get; otherwise, <c>false</c>.</value>
        public bool tablet_get { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> app_up.
        /// タブレットの内容が出てるときに使用。メモアプリを表示するときに使用です。
        /// </summary>
        /// <value><c>true</c> if app_up; otherwise, <c>false</c>.</value>
        public bool app_up { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.CommonData"/> key_get.
        /// 鍵を取得するとtrue
        /// </summary>
        /// <value><c>true</c> if key_get; otherwise, <c>false</c>.</value>
        public bool key_get { get; set; }
        public bool key_get2 { get; set; }

        // ギミック全体
        #region 　st08
        /// <summary>
        /// Gets or sets the st08_water.
        /// st08 ペットボトル　画像
        /// </summary>
        /// <value>The st08_water.</value>
        public tk2dSprite st08_water;   // st08 ペットボトル

        /// <summary>
        /// Gets or sets the st08_water_dummy.
        /// st08 ペットボトル取得動作　用
        /// </summary>
        /// <value>The st08_water_dummy.</value>
        public tk2dSprite st08_water_dummy;//ペットボトルダミー画像

        public tk2dSprite st08_driver;     // st08 ドライバー

        public tk2dSprite st08_tablet;     // st08 タブレット
        public tk2dSprite st08_tablet_dummy;//タブレットダミー画像

        public tk2dSprite up_bg02_rack;     // st08 鍵のアップ画像

        public tk2dSprite item4;        // st08 鍵

        public tk2dSprite up_st08_tv;     // st08 TVのアップ画像

        public tk2dSprite st10_line_dummy; // st10 線のダミー
        #endregion 　st08
    }

    [System.Serializable]
    private struct FoolData
    {
        // Foolルート 
        #region Fool
        #region 画像 配置を忘れないように
        // Rackが表示される画像の配置
        public tk2dSprite[] st08_screw;            // st08 ネジ

        public tk2dSprite st08_reflector;          // st08 反射板

        public tk2dSprite up_st08_reflector;       // 反射板アップ画像

        public tk2dSprite st08_hint;               // st08 2Dカメラヒント

        public tk2dSprite st08_hint_dummy;         // st08 ヒントダミー

        public tk2dSprite st08_lamp;               // st08 電源ランプ

        public tk2dSprite st08_ghost;              // st08 画像　貞子
        #endregion

        #region  Fool 変数
        /// <summary>
        /// Gets or sets the screw_cnt.
        /// ネジを取った数
        /// </summary>
        /// <value>The screw_cnt.</value>
        public int screw_cnt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.FoolData"/> power.
        /// 裏に回ったとき点灯している
        /// </summary>
        /// <value><c>true</c> if power; otherwise, <c>false</c>.</value>
        public bool power { get; set; }
        #endregion

        #endregion
    }

    [System.Serializable]
    private struct EvilData
    {
        public tk2dSprite St08_Tv;
        public tk2dSprite Bg02_TV;
        public bool tv_crash_flg { get; set; }          // TVが壊れたとき真実を知ったときに使用
    }

    [System.Serializable]
    private struct GeniusData
    {
        public tk2dSprite[] st08_water_dummy;

        public bool camera { get; set; }

        public bool memo { get; set; }

        public bool mono { get; set; }
    }

    [System.Serializable]
    private struct InputData
    {
        public tk2dSprite[] num_sprt;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ManagerSt08.InputData"/> up_flg.
        /// 矢印を押したかの判定
        /// </summary>
        /// <value><c>true</c> if up_flg; otherwise, <c>false</c>.</value>
        public bool up_flg { get; set; }
        public GameObject[] input_obj;

        public string num;
        public int cnt { get; set; }

        public GameObject st08_input;           // st08 テーブル上のテンキー

        public tk2dSprite open_text;            // st08　テーブル上"open"テキスト
        public tk2dSprite error_text;           // st08　テーブル上"Error"テキスト


    }

    [System.Serializable]
    private struct Select
    {
        /// <summary>
        /// Gets or sets the mode.
        /// yes or no のよくある選択肢のmodeです
        /// </summary>
        /// <value>The mode.</value>
        public string mode { get; set; }
        public tk2dSprite btn_yes;      // アップスクリーン選択肢 はい
        public tk2dSprite btn_no;       // アップスクリーン選択肢 いいえ

        public tk2dSprite text_bg;      // アップスクリーン選択肢の背景
    }
    #endregion

    // よくある猫太郎用のやつ

    [SerializeField]
    private DoorData door;      // ドア関係

    [SerializeField]
    private CommonData com;     // 共通したやつ

    [SerializeField]
    private FoolData fool;      // 裏ルート

    [SerializeField]
    private EvilData evil;      // 表ルート

    [SerializeField]
    private GeniusData genius;  // α

    [SerializeField]
    private InputData input;    // テンキー

    [SerializeField]
    private Select select;      // よくある

    private IEnumerator tenkeytext; // == テンキー関係でよく使う変数 ==
    private static Dictionary<string, int> jo;

    /// <summary>
    /// Start this instance.
    /// st08のスタートです
    /// </summary>
    void Start()
    {
        Sub.TimerInit();        // ストップウォッチ初期化
        Sub.LightSwitch();      // ライトの切り替え

        // ストップウォッチがスタートする時間待ち
        // コールチンを使用するとbaby_nekotaro.cs の InvokeOnMouseDown が走る前にiEumeratorの関数がよばれてしまう。
        // インターバル「距離数」かかってしまうため以下の方法をとった（ゴリ押し）
        StartCoroutine("_Start");     // コールチン
    }

    /// <summary>
    /// _s the start.
    /// コールチンメソッド
    /// </summary>
    /// <returns>The start.</returns>
    private IEnumerator _Start()
    {
        // The menu and hint buttons stay hidden during the 3.5 second intro wait. BackBtnAction
        // turns them back on later.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Sub.TimerStart();       // ストップウォッチがスタートします
        // The open-door sprite is hidden at start so the door looks closed until DoorOpen enables
        // it.
        door.Bg01_DoorOpen.renderer.enabled = false;
        Sub.LightSwitch();      // 照明を消す
        Textup("TextUp");
        GimmicText("Intro");    // テキスト "backの音で表示"
    }
    #region   st08の内容
    #region 汎用系(別ステージでも使ったりする）
    #region テキスト系やつ，関数化してあるやつ
    // テキストを変えて，なんかのアクションするやつ
    #region セリフ変更
    /// <summary>
    /// Serifus the change.
    /// ギミックメソッド
    /// セリフ押下　テキストめくり
    /// </summary>
    public void SerifuChange()
    {
        AudioController.Play("pi");          // 効果音再生
        TextActction(TM.SetAction());            // 設定したアクションセット
        TM.TextChange(0);
    }

    /// <summary>
    /// Texts the actction.
    /// SetActionの数だけ追加で来ます
    /// 1文ずつ行動が決まっている場合Case+1
    /// 連続で異なる行動をする場合switch内部+1
    /// 倒す事に追加ください
    /// </summary>
    /// <param name="num">Number.</param>
    private void TextActction(int num)
    {
        // The numbers come from TM.SetAction() and belong to the text data. Changing a case number
        // here breaks the matching text line. Unknown numbers, including 0, do nothing.
        switch (num)
        {
            case 1:             // きっかけ
                GimmicWater();      // ペットボトルギミック
                break;
            case 2:
                FoolSub();
                break;
            // Cases 3 and 4 both run FoolSubSub, so two different text lines trigger the same rack
            // change.
            case 3:
                FoolSubSub();       // 裏ルート
                break;
            case 4:
                FoolSubSub();
                break;
            case 5:
                AudioController.Stop("noise");          // ノイズ終了
                AudioController.Play("kya");            // 猫の鳴き声
                fool.st08_ghost.renderer.enabled = true;
                break;
            case 6:
				fool.st08_ghost.renderer.enabled = false;
                GM.UpScreenChange(GM.BackBtnStr,"TextUp");
                break;
            case 7:             // logo選択
                ShowSelect();
                break;
            case 8:
                EvilSub();
                break;

            case 9:             // rackに戻る
                GM.UpScreenChange(GM.BackBtnStr, "camera");
                break;
            case 10:
                GM.UpScreenChange(GM.BackBtnStr, "item_st01_key");
                AudioController.Play("item_get");          // 効果音再生
                IM.ItemGet(4, "item_st01_key");
                com.item4.renderer.enabled = false;
                com.item4.collider.enabled = false;
                // key_get2 marks that BackBtnAction should show the keypad again once. key_get
                // stays true and hides the key on later rack views.
                com.key_get2 = true;
                com.key_get = true;
                break;
            // Case 200 arms start_timer so that the next back press starts the BGM and enables the
            // menu and hint buttons.
            case 200:           // テレビ鳴りだすための予防線
                start_timer = true;
                break;
            default:
                break;
        }
    }
    #endregion セリフ変更

    /// <summary>
    /// Gimmics the action.
    /// ギミックアクション
    /// </summary>
    /// <param name="GimmicName">Gimmic name.</param>
    private void GimmicAction(string GimmicName)
    {
        switch (GimmicName)
        {
            case "Bg01_DoorOpen":   // ドア
                Sub.GoResult();          // エンディングスクリーンへ遷移
                AudioController.Stop("main");       // bgm停止
                break;

            case "St08_Key":        // st08 鍵
                ItemGet("item_st01_key");
                break;
            case "Bg01_Door02":     // st08 部屋のドア
                // The door opens only while "Item4" is held. Without it the tap does nothing, with
                // no text or sound.
                if (IM.item_state.Contains("Item4"))
                {// 所有してる
                    AudioController.Play("kacha");   // 効果音再生
                    IM.UseItemViewDisable(4);
                    StageText("GimmicDoor");
                    DoorOpen();
                }
                break;
            case "Bg02_Rack":       // st08 Rack
                StageText("GimmicRack");
                break;
            #region Fool
            case "St08_Controller": // st08 コントローラー
                // The order of these checks matters. A crashed TV wins first, then the genius
                // camera trigger needs the held controller, the found memo and screws not all
                // removed.
                if (evil.tv_crash_flg)
                {
                    ScreenChange("TextUp");
                    StageText("GimmicController",8);
                }else if (IM.item_state.Contains("Item1") && genius.memo && fool.screw_cnt != 3)
                {// コントローラー所有していてメモ見つけてて
                    foreach (tk2dSprite btl in genius.st08_water_dummy)
                    {
                        btl.renderer.enabled = true;
                    }
                    IM.UseItemViewDisable(1);          // コントローラー消費
                    GM.BackBtnOnMouseDown(GM.BackBtnStr);    // 戻るボタン
                    GM.UpScreen("TextUp", "Upscreen");
                    StageText("GimmicController", 6);
                    genius.camera = true;
                }else if (Sub.route=="evil")
                {
                    ScreenChange("TextUp");
                    StageText("GimmicController",8);
                }
                else if (genius.camera && fool.screw_cnt != 3)
                {
                    // αルートでカメラ見つけてて
                    ScreenChange("TextUp");
                    StageText("GimmicController", 6);
                }
                else
                {
                    StageText("GimmicController");
                }
                break;
            
            case "St08_Power":
                GimmicPower();
                break;
            case "St08_Water":      // st08 ペットボトル
                ItemGet("item_st07_water");
                break;
            case "St08_Reflector":  // st08 反射板
                GimmicReflector();
                break;
			case "St08_Input":     // st08　入力ギミック
                ScreenChange("St08_Input");
				GimmicText("GimmicInput");
                break;
            #endregion Fool

            case "St08_Pin":        // st08 ロッカーのピン
                GimmicPin();
                break;
            case "Bg03_Locker_03":  // st08 ロッカー
                GimmicLocker();
                break;
            case "St08_Driver":      // st08 ドライバー
                GimmicDriver();
                break;
            case "Bg04_Mirror_02":  // st08 棚
                GimmicDressing();
                break;
            case "St08_Tablet":     // st08 タブレット
                GimmicTablet();
                break;
            case "Up_St08_Tablet":
                GimmicText("GimmicTablet", 4);
                break;
            case "St08_App_Camera": // カメラアプリ
                GimmicCamera();
                break;
            case "St08_Tv":         // st08 TV
                StageText("GimmicTv", 3);
                break;
            case "Up_St08_Tv":
                GimmicTv();
                break;
            case "Bg02_Drink":      // St08 飲み物
                StageText("GimmicDrink");
                break;
            case "St08_App_Memo":   // メモアプリ
                GimmicMemoApp();
                break;
            #region st08 Select
			case "Btn_Yes":         // Yes のボタン選択肢の時
                GimmicAnswer("yes");
				break;
			case "Btn_No":          // No のボタン選択肢の時
                GimmicAnswer("no");
				break;
			
            #endregion
            default:
                break;
        }

        #region ネジ st08
        // This check runs after the switch on purpose, so any object whose name contains
        // "St08_Screw_0" triggers the screw gimmick without needing its own case.
        if (GimmicName.Contains("St08_Screw_0"))     // ギミック　ネジがあったら
        {
            GimmicScrew();
        }
        #endregion
        #region テンキー st08
		// Keypad names are also matched by substring outside the switch. Enter and Delete are
		// matched by exact name, so they must not contain "input_0".
		if (GimmicName.Contains("input_0"))	{
            AudioController.Play("tenkey");
			int num;
			// The digit is taken from the object name with the "input_0" prefix removed, so
			// "input_07" yields 7. If the remainder does not parse, TryParse leaves num at 0.
			int.TryParse(GimmicName.Replace("input_0",string.Empty),out num);
			TenkeyChange(num);
		}
		else if (GimmicName == "InputEnter"){
            AudioController.Play("tenkey");
            TenkeyCheck();
		}else if (GimmicName == "InputDelete"){
            AudioController.Play("tenkey");
            TenkeyReset();
		}
        #endregion
        #region テーブルのアップ画像がラック上のやつ
        if (GimmicName == "Up_Bg02_Rack")
        {

            // bg02_rack_flg chooses which side of the rack close-up is shown. One side shows the
            // keypad and hides the key. The other hides the keypad and shows the key unless it was
            // already taken.
            if (!Sub.common.bg02_rack_flg)
            {
                if (!com.key_get)
                {
                    com.item4.renderer.enabled      = false;
                    com.item4.collider.enabled      = false;
                    com.st10_line_dummy.renderer.enabled = true;
                }
                input.st08_input.renderer.enabled = true;
                com.st10_line_dummy.renderer.enabled = true;
                
            }
            else if (Sub.common.bg02_rack_flg)
            {
                if (!com.key_get)
                {
                    if (Sub.route == "evil")
                    {
                        GimmicText("EvilRoute",6);
                    }
                    if (Sub.route == "genius")
                    {
                        GimmicText("GeniusRoute",2);
                    }
                    com.item4.renderer.enabled      = true;
                    com.item4.collider.enabled      = true;
                }
                input.st08_input.renderer.enabled = false;
                com.st10_line_dummy.renderer.enabled = false;
            }
        }
        #endregion
    }
    #endregion 特殊なやつ
    #region 基本例３パターンあります
    #region よくあるやつ

    /// <summary>
    /// Taps the BTN action.
    /// ギミックでボタンを押したときに使用したら
    /// Does the invoke one.は消して大丈夫
    /// </summary>
    public void TapBtnAction()
    {
    }


    /// <summary>
    /// Backs the BTN action.
    /// backボタンをおしたらスタートするメソッド
    /// </summary>
    public void BackBtnAction()
    {
        
        // start_timer is true only after text action 200. The BGM and UI buttons hidden in _Start
        // are restored on the first back press after that, and only once.
        if (start_timer)        // テキストから遷移すると
        {
            AudioController.PlayMusic("main");  // bgmかけるタイミング
            BtnMenu.collider2D.enabled = true;
            uibtn[0].SetActive(true);
            uibtn[1].SetActive(true);
            start_timer = false;
        }
        // app_up returns from an app screen to the tablet item view. The flag is cleared so the
        // next back press behaves normally.
        if (com.app_up)
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            ScreenChange("item_st08_tablet");
            com.app_up = false;
        }
        if (com.key_get2)
        {
            input.st08_input.renderer.enabled = true;
            com.key_get2 = false;
        }
    }
    #endregion
    #region あたり判定つけた時のやつ
    /// <summary>
    /// Raises the trigger enter event.
    /// コライダーで囲んだギミック　当たった時
    /// </summary>
    /// <param name="collider">Collider.</param>
    public void RedirectedOnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == string.Empty)
        {
            // 追記自由
        }
    }

    /// <summary>
    /// Raises the collision enter event.
    /// ギミックに物体が当たった。ぶつかった時
    /// </summary>
    /// <param name="collision">Collision.</param>
    public void RedirectedOnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains(string.Empty))
        {
            // 追記自由
        }
    }
    #endregion
    #endregion

    #region ギミック
    #region st08　ペットボトル
    /// <summary>
    /// Gimmics the water.
    /// ギミック ペットボトル
    /// </summary>
    private void GimmicWater()
    {
        GM.UpScreenChange(GM.BackBtnStr,"item_st07_water");
        com.st08_water.renderer.enabled = false;
        com.st08_water.collider.enabled = false;
        com.st08_water_dummy.SetActive(false);
        AudioController.Play("item_get");          // 効果音再生
        IM.ItemGet(1, "item_st07_water");
    }
    #endregion
    #region st08　ドア
    /// <summary>
    /// Doors the open.
    /// ドアを開けるギミック
    /// </summary>
    private void DoorOpen()
    {
        AudioController.Play("gacha");
        // The closed door's collider is disabled so later taps reach the open-door object, whose
        // GimmicAction case sends the player to the result screen.
        door.Bg01_Door02.collider.enabled = false;
        door.Bg01_DoorOpen.renderer.enabled      = true;
        door.Bg01_DoorOpen.collider.enabled      = true;
    }
    #endregion
    #region st08　ロッカー
    /// <summary>
    /// Gimmics the locker.
    /// ギミック　ロッカー
    /// </summary>
    private void GimmicLocker()
    {
        if (!com.driver_get)
        {
            GimmicText("GimmicLocker");
        }
        else
        {
            GimmicText("GimmicLocker",2);
        }
    }
    #endregion
    #region st08　ドライバー
    /// <summary>
    /// Gimmics the driver.
    /// ギミック　ドライバー
    /// </summary>
    private void GimmicDriver()
    {
        GM.UpScreenChange(GM.BackBtnStr, "item_st08_driver");
        com.st08_driver.renderer.enabled = false;
        com.st08_driver.collider.enabled = false;
        GimmicText("GimmicDriver");
        com.driver_get = true;
        AudioController.Play("item_get");
        IM.ItemGet(2, "item_st08_driver");
    }
    #endregion
    #region st08　タブレット
    /// <summary>
    //　st08　タブレット
    /// </summary>
    private void GimmicDressing()
    {
        if (!com.tablet_get)
        {            
            StageText("GimmicTablet");
        }
    }
    /// <summary>
    /// Gimmics the tablet.
    /// ギミック　タブレット入手
    /// </summary>
    private void GimmicTablet()
    {
        GM.UpScreenChange(GM.BackBtnStr, "item_st08_tablet");
        com.st08_tablet.renderer.enabled = false;
        com.st08_tablet.collider.enabled = false;
        com.st08_tablet_dummy.SetActive(false);
        GimmicText("GimmicTablet",2);
        com.tablet_get = true;
        AudioController.Play("item_get");
        IM.ItemGet(3, "item_st08_tablet");
    }

    /// <summary>
    /// Gimmics the camera.
    /// ギミック　カメラアプリ
    /// </summary>
    private void GimmicCamera()
    {       
        GimmicText("GimmicTablet", 6);
    }

    /// <summary>
    /// Gimmics the memo app.
    /// ギミック　タブレットメモアプリ
    /// </summary>
    private void GimmicMemoApp()
    {
        GM.UpScreenChange(GM.BackBtnStr, "St08_App_Memo");
        // The memo only unlocks after both the power button and the reflector were tapped in their
        // default states.
        if (com.power_tap && com.refrec_tap)
        {
            GimmicText("GimmicTablet", 11);
            genius.memo = true;
            com.app_up = false;
        }else
        {
            GimmicText("GimmicTablet", 8);
        }
        
    }
    #endregion
    #region st08 ネジ
    /// <summary>
    /// Gimmics the screw.
    /// ギミック　ネジ
    /// </summary>
    void GimmicScrew()
    {
        // All three screws are removed in one tap. screw_cnt is then set straight to 3, the value
        // other gimmicks test for the fool state, and never counts up one by one. st08_screw needs
        // at least three entries.
        if (IM.item_state.Contains("Item2") && !genius.camera)
        {
            for (int i = 0; i < 3; i++)
            {
                fool.st08_screw[i].renderer.enabled = false;
            }
            IM.UseItemViewDisable(2);
            fool.st08_reflector.renderer.enabled        = false;
            fool.up_st08_reflector.renderer.enabled     = false;
            GimmicText("GimmicScrew");
            fool.screw_cnt = 3;
        }
    }

    /// <summary>
    /// Gimmics the pin.
    /// カメラアプリを見つけて開きっぱなしだったら開く
    /// </summary>
    void GimmicPin()
    {
        if (genius.camera && IM.item_state.Contains("Item3"))
        {
            AudioController.Play("hirameki");
            Textup("TextUp");
            StageText("GimmicTablet",14);
        }else if (genius.memo)
        {
            GimmicText("GimmicPin",2);
        }else
        {
            Textup("TextUp");
            StageText("GimmicPin");
        }
    }
    #endregion
    #region st08 電源ボタン
    /// <summary>
    /// Gimmics the power.
    /// 電源ボタン　ギミック
    /// </summary>
    void GimmicPower()
    {
        // Once the screws are out, the power button always enables the hint and lamp. This takes
        // priority over the genius branches below.
        if (fool.screw_cnt == 3)
        {
            #region Fool
            GimmicText("GimmicController",4);
            fool.st08_hint.renderer.enabled              = true;
            fool.st08_hint_dummy.renderer.enabled        = true;
            fool.st08_lamp.SetSprite("st08_on");
            fool.power                                      = true;
            #endregion
        }
        else if (IM.item_state.Contains("Item1") && genius.memo)
        {
            foreach (tk2dSprite btl in genius.st08_water_dummy)
            {
                btl.renderer.enabled = true;
            }
            IM.UseItemViewDisable(1);
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("TextUp", "Upscreen");
            GimmicText("GimmicController", 6);
            genius.camera = true;
        }
        else if (genius.camera)
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("TextUp", "Upscreen");
            GimmicText("GimmicController", 6);
        }
        else
        {
            // Only this default branch sets power_tap, one of the two conditions GimmicMemoApp and
            // GimmicTv check.
            GimmicText("GimmicController",2);
            com.power_tap = true;
        }
    }
    /// <summary>
    /// Gimmics the reflector.
    /// ギミック　反射板
    /// </summary>
    void GimmicReflector()
    {
        // fool.power is tested first, so the screws-out, power-off text 4 shows only before the
        // power button is pressed.
        if (fool.power)
        {
            GimmicText("GimmicReflector",2);
        }else if (fool.screw_cnt==3 && !fool.power)
        {
            GimmicText("GimmicReflector",4);
        }else if (genius.memo)
        {
            GimmicText("GimmicReflector",6);
        }else
        {
            GimmicText("GimmicReflector");
            // refrec_tap is set only when no other route state applies.
            com.refrec_tap = true;
        }
    }
    #endregion
    #region st08 Tv
    /// <summary>
    /// Gimmics the tv.
    /// ヒント見つけたら
    /// </summary>
    void GimmicTv()
    {
        // The TV hint appears only before the fool or genius progress starts. Its collider is then
        // disabled until a "no" answer turns it back on.
        if (com.power_tap && com.refrec_tap && fool.screw_cnt != 3 && !genius.memo)
        {
            GimmicText("GimmicTv");
            com.up_st08_tv.collider.enabled = false;
        }
    }
    #endregion
    #region st08 フールルート終了
    /// <summary>
    /// Fools the route.
    /// フールルート終了
    /// </summary>
    void FoolRoute()
    {
        // route records which story branch is taken. This class also reads it to pick the
        // controller, rack and keypad outcomes.
        Sub.route="fool";
        GimmicText("FoolRoute");
    }
    #endregion
    #region st08 ネジルート突入
    /// <summary>
    /// The rack is switched to the side showing the key, and the keypad is hidden and made
    /// untappable.
    /// </summary>
    void FoolSub()
    {
        GM.UpScreenChange(GM.BackBtnStr, "Bg02_Rack");
        Sub.TVRack();
        com.item4.renderer.enabled = true;
        com.st10_line_dummy.renderer.enabled = false;
        input.st08_input.collider.enabled =false;
        input.st08_input.renderer.enabled = false;
    }
    #endregion
    #region st08 ネジルート
    /// <summary>
    /// This is the opposite rack switch: the key is hidden, the keypad is shown, and the close-up
    /// is enabled.
    /// </summary>
    void FoolSubSub()
    {
        AudioController.Play("noise");      // ノイズ
        
        GM.UpScreenChange(GM.BackBtnStr, "St08_Reflector");
        Sub.TVRack();
        com.item4.renderer.enabled               = false;
        input.st08_input.renderer.enabled        = true;
        com.st10_line_dummy.renderer.enabled = true;
        com.up_bg02_rack.collider.enabled        = true;
    }
    #endregion
    #region st08　エビル(悪)
    void EvilRoute()
    {
        Sub.route = "evil";
        AudioController.Play("goto");      // 効果音再生
        GimmicText("EvilRoute");
    }
    #endregion
    #region st08　エビル(悪)前話
    void EvilSub()
    {
        AudioController.Play("st01_pan");
        evil.St08_Tv.renderer.enabled = true;
        evil.St08_Tv.collider.enabled = true;
        evil.Bg02_TV.SetActive(false);

    }
    #endregion
    #region st08　エビル(悪) ラックアクティブ
    void EvilSubSub()
    {
        GimmicText("EvilRoute",4);
        // The evil route re-enables the rack close-up after a correct code. The key becomes
        // reachable on the other side of the rack.
        com.up_bg02_rack.collider.enabled = true;
    }
    #endregion
    #region st08 ジーニアス（優）
    void GeniusRoute()
    {
        Sub.route = "genius";
        GimmicText("GeniusRoute");
        // The genius route makes the rack close-up tappable and disables the keypad, so no further
        // code can be entered.
        com.up_bg02_rack.collider.enabled = true;
        input.st08_input.collider.enabled = false;
    }
    #endregion
    #endregion ギミック
    #region 特殊なやつ
    // 特殊なやつは各々が準備してください。
    #region 特殊なコールチンメソット
    /// <summary>
    /// Goes the alpha0.
    /// 透明にしていくやつ
    /// </summary>
    /// <returns>The alpha0.</returns>
    /// <param name="sprite">Sprite.</param>
    /// <param name="sec">Sec.</param>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        float aTime = 0.0f;
        while (aTime < sec)
        {
            // Time advances at half speed, so fading over sec takes about 2*sec seconds. Alpha is
            // sec - aTime, which only stays within 0..1 when sec is at most 1.
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        } yield return 0;
    }

    /// <summary>
    /// Goes the alpha255.
    /// 表示するやつ
    /// </summary>
    /// <returns>The alpha255.</returns>
    /// <param name="sprite">Sprite.</param>
    /// <param name="sec">Sec.</param>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        float aTime = 0.0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            // Alpha rises as aTime/sec, and one frame can overshoot 1 slightly before the loop
            // exits. Like the fade-out, this takes about 2*sec seconds.
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        } yield return 0;
    }

    #endregion
    #region 共通して使用するメソッド
    #region テキスト表示
    /// <summary>
    /// Gimmics the text.
    /// テキストを画面に表示したいときに使用
    /// </summary>
    /// <param name="gimmic">Gimmic.</param>
    private void GimmicText(string gimmic, int num = 0)
    {
        TM.SelectEvent(gimmic);     // テキストセット
        TM.TextChange(num);         // テキスト変更
    }

    /// <summary>
    /// Stages the text.
    /// テキスト表示　ライトオフの有無を判定
    /// </summary>
    /// <param name="gimmic">Gimmic.</param>
    /// <param name="num">Number.</param>
    private void StageText(string gimmic, int num = 0)
    {
        // When the light flag is set, the tap triggers the lights-off response instead of the
        // gimmick text.
        if (!Sub.common.light_flg)
        {
            GimmicText(gimmic, num);
        } else
        {
            GM.LightOffAction();
        }
    }
    #endregion 

    #region  画面変更系
    /// <summary>
    /// Textup the specified gimmic.
    /// テキストをアップスクリーンに上げたい時
    /// </summary>
    /// <param name="gimmic">Gimmic.</param>
    void Textup(string gimmic = "TextUp")
    {
        GM.UpScreen(gimmic, "Upscreen");
    }

    /// <summary>
    /// Screens the change.
    /// 指定した画面に遷移したいときに使用
    /// </summary>
    /// <param name="screen">Screen.</param>
    void ScreenChange(string screen)
    {
        GM.UpScreenChange(GM.BackBtnStr, screen);
    }

    #endregion
    #region オンオフ関係

    /// <summary>
    /// Tk2ds the true.
    /// tk2d Onにしたいときにしようしてください
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    void Tk2dTrue(tk2dSprite sprite)
    {
        sprite.collider.enabled = true;
        sprite.renderer.enabled = true;
    }

    /// <summary>
    /// Tk2ds the false.
    /// tk2dをOffしたい時に使ってください
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    void Tk2dFalse(tk2dSprite sprite)
    {
        sprite.collider.enabled = false;
        sprite.renderer.enabled = false;

    }
    #endregion
    #region アイテム
    /// <summary>
    /// Items the get.
    /// アイテムゲット時の定型文
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    /// <param name="num">Number.</param>
    private void ItemGet(string sprite, int num = 0)
    {
        // The back-button press runs first, to close the current up-screen before the item view
        // opens.
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen(sprite, "Upscreen");
        GimmicText(sprite, num);
    }
    #endregion 
    #region タップ
    /// <summary>
    /// Invokes the hide.
    /// タップの境界ボタンをOfにしたいとき
    /// </summary>
    void InvokeHide()
    {
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(false);
    }

    #endregion
    #endregion　
    #region st08 特殊系

    /// <summary>
    /// Tenkeys the action.
    /// 特殊入力ギミック表示処理
    /// </summary>
    /// <param name="num">Number.</param>
	private void TenkeyChange(int num)
    {
        // At most six digits are kept. Further presses are ignored, so input.num never holds more
        // than six characters and num_sprt needs at least six entries.
        if (input.cnt == 6)
        {
            return;
        }
        input.num_sprt[input.cnt].SetSprite("tenkey_n_" + num);
        input.num_sprt[input.cnt].renderer.enabled = true;
        // The digit is appended as text, not added. Pressing 2, 5, 9 gives "259", matching the
        // strings TenkeyCheck compares against.
        input.num += num;
        input.cnt++;

    }

    /// <summary>
    /// Tenkeys the check.
    /// st08 テーブルの上の特殊入力ギミックで答えを入力したかの判定
    /// </summary>
    private void TenkeyCheck()
    {
        // The keypad accepts exactly two codes: "259" leads to the fool or evil branch and "250"
        // leads to the genius route. Any other string, including an empty one, goes to the error
        // branch.
        if(input.num == "259")
        {
            AudioController.Play("good_red");
            tenkeytext = TenkeyText("red");
            StartCoroutine(tenkeytext);
            // On success every key collider is disabled and none is re-enabled in this class, so
            // the keypad is single-use once a correct code is entered.
            for (int i = 0; i < input.input_obj.Length; ++i){
                input.input_obj[i].collider.enabled = false;            
            }
            input.st08_input.collider.enabled = false;
            
            // fool.power takes priority over the evil route. A player who switched the power on
            // after removing the screws always ends on the fool route, even if route is already
            // "evil".
            if (fool.power)
            {
                FoolRoute();
            }else if (Sub.route=="evil")
            {
                EvilSubSub();
            }else{
                FoolRoute();
            }

        }else if (input.num == "250")
        {
            AudioController.Play("good_green");
            tenkeytext = TenkeyText("green");
            StartCoroutine(tenkeytext);
            for (int i = 0; i < input.input_obj.Length; ++i)
            {
                input.input_obj[i].collider.enabled = false;
            }
            input.st08_input.collider.enabled = false;
            GeniusRoute();
        }else
        {
            AudioController.Play("bad");
            GimmicText("GimmicInput",2);
            tenkeytext = TenkeyText("error");
            StartCoroutine(tenkeytext);
        }
    }

    /// <summary>
    /// Tenkeys the reset.
    /// 入力したテンキーをリセットする
    /// </summary>
	private void TenkeyReset()
	{
		// Resets the code entry. All digit sprites are hidden, not only the first cnt.
		input.num = string.Empty;
		input.cnt = 0;
		for (int i = 0; i < input.num_sprt.Length; ++i)	{
			input.num_sprt[i].renderer.enabled = false;
		}
	}

    /// <summary>
    /// Tenkeys the text.
    /// テンキーのテキスト表示　色や消したりするよう
    /// </summary>
    /// <returns>The text.</returns>
    /// <param name="mode">Mode.</param>
    IEnumerator TenkeyText(string mode)
    {
        // Only the first cnt digit sprites are hidden here. The digits stay in input.num, so a
        // failed code keeps its text until Delete resets it.
        for (int i = 0; i < input.cnt; ++i)
        {
            input.num_sprt[i].renderer.enabled = false;
        }
        if (mode == "red")
        {
            input.open_text.color = new Color(1f, 0f, 0f);
            input.open_text.renderer.enabled = true;
        }
        else if (mode=="green")
        {
            input.open_text.color = new Color(0f, 1f, 0f);
            input.open_text.renderer.enabled = true;
        }else if (mode=="error"){
            // Error mode hides the digits and disables every key for 1.5 seconds, then restores
            // the same number of digits. Entry resumes where it left off.
            for (int i = 0; i < input.cnt; ++i)
            {
                input.num_sprt[i].renderer.enabled = false;
            }
            for (int i = 0; i < input.input_obj.Length; ++i)
            {
                input.input_obj[i].collider.enabled = false;
            }
            // The error text stays on screen only for the wait below. input.cnt is read again
            // after the wait, so a Delete pressed meanwhile changes how many digits reappear.
            input.error_text.renderer.enabled = true;
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < input.cnt; ++i)
            {
                input.num_sprt[i].renderer.enabled = true;
            }
            for (int i = 0; i < input.input_obj.Length; ++i)
            {
                input.input_obj[i].collider.enabled = true;
            }
            input.error_text.renderer.enabled = false;
        }
        // The coroutine is started from an IEnumerator, not by name, so stopping by the string
        // "tenkeytext" has no effect on it. The coroutine ends when this method returns.
        StopCoroutine("tenkeytext");
    }

    /// <summary>
    /// Shows the select.
    /// 特殊選択肢
    /// </summary>
    void ShowSelect()
    {
        // The background is set to half opacity while the choice is shown. GimmicAnswer sets it
        // back to 0.
        select.text_bg.SetColor(0.5019608f);
        ScreenChange("TextUp");
        Tk2dTrue(select.btn_yes);
        Tk2dTrue(select.btn_no);
        // The tap overlay is hidden on a near-zero delay rather than immediately. The delay lets
        // ScreenChange above finish first, and anything it turns back on is switched off again.
        Invoke("InvokeHide", 0.001f);
    }

    /// <summary>
    /// Gimmics the answer.
    /// 特殊選択肢の答えの判定
    /// </summary>
    /// <param name="ans">Ans.</param>
    private void GimmicAnswer(string ans)
    {
        Tk2dFalse(select.btn_yes);
        Tk2dFalse(select.btn_no);
        select.text_bg.SetColor(0f);
        // "yes" sets tv_crash_flg before the route. After this, St08_Controller always takes its
        // first branch and shows text 8.
        if (ans == "yes"){
            evil.tv_crash_flg = true;
            Sub.route = "evil";
            EvilRoute();
        }
        else if (ans == "no")
        {
            // On "no", the text counter is reset and the TV close-up is made tappable again, so
            // the choice can be offered once more.
            TM.text_cnt = 0;
            com.up_st08_tv.collider.enabled = true;
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
    }

    #endregion
    #endregion
    #endregion  ステージーギミック
    #endregion
}
