/*
 * Positions the footer and header banner bases at the bottom-centre and top-centre of the main
 * camera's view when the object wakes.
 */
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
        //呼び出しを固める
        FooterBannerBase = GameObject.Find("FooterBannerBase");
        HeaderBannerBase = GameObject.Find("HeaderBannerBase");

        //スクリーンサイズで調整する
        var bottomside = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
        FooterBannerBase.transform.position = new Vector3(bottomside.x,bottomside.y, FooterBannerBase.transform.position.z); 
        
        var topside = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f , Screen.height, 0));
        HeaderBannerBase.transform.position = new Vector3(topside.x,topside.y,0);
        Debug.Log(FooterBannerBase.transform.localPosition);
    }

    // Use this for initialization
    void Start()
    {

    }

}
