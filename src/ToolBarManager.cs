using UnityEngine;

public class ToolBarManager : MonoBehaviour
{

    GameObject FooterBannerBase;
    GameObject HeaderBannerBase;
    GameObject BottomToolbar;
    GameObject BottomCursorbar;
    GameObject TopToolBar;

    UIAnchor UiBottomToolBarAnchor;

    void Awake()
    {
        //ツールバーの位置情報取得
        var _v_toolpos = PlayerPrefs.GetInt("toolpos", 0);
        var _v_cursorpos = PlayerPrefs.GetInt("cursorpos", 0);

        //呼び出しを固める
        FooterBannerBase = GameObject.Find("FooterBannerBase");
        HeaderBannerBase = GameObject.Find("HeaderBannerBase");

        //スクリーンサイズで調整する
        var _v_bottomside = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
        FooterBannerBase.transform.position = new Vector3(_v_bottomside.x,_v_bottomside.y, FooterBannerBase.transform.position.z); 
        
        var _v_topside = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f , Screen.height, 0));
        HeaderBannerBase.transform.position = new Vector3(_v_topside.x,_v_topside.y,0);
        var maxy = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, (FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * (PlayerPrefs.GetFloat("WebDpiRatio"))), 0));
        var minx2 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
        Debug.Log(FooterBannerBase.transform.localPosition);
    }

    // Use this for initialization
    void Start()
    {

    }

}
