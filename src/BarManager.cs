/*
 * Positions the bottom bar and the ad views to match the ad mode saved under the PlayerPrefs key
 * "adEnable", and relays show and hide requests to those objects by SendMessage. Start reads the
 * saved tool offset first, then calls AdGo, which measures the banner sprite's top edge in screen
 * space, hands it to the tool area and places objects for modes 0 to 3. AdOn and AdOff act only on
 * the views belonging to the current mode, while the remaining methods toggle all objects or a
 * single one regardless of mode.
 */
using UnityEngine;

public class BarManager : MonoBehaviour
{

	//ボトムバーのオブジェクトを取得
	public GameObject BottomBar;
	//γ広告関係
	public GameObject AdWebViewIcon;
	public GameObject AdViewTop;
	public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	//γツールエリア
	public GameObject Toolarea;
	//ネンドのオフセット
	public float tool_margin;

	public Vector3 BottomPos;
	public Vector3 AdViewBottomPos;
	/// <summary>
	/// Set in AdGo before the mode switch, so it holds a value in every mode, including ones that
	/// do not use it for placement.
	/// </summary>
	public float BottomPos_y;
	/// <summary>
	/// Original z of the top ad view, saved so that moving it changes only x and y.
	/// </summary>
	float AdViewTop_pos_z;
	Vector3 AdViewTop_pos;
	
	void Awake(){
	}
	void Start()
	{
		//γオフセット読み込み
		tool_margin = PlayerPrefs.GetFloat("toolPos");
		//γ広告
		AdGo();
	}

	/// <summary>
	/// Replaces the inspector value of NendAdBanner with a scene lookup by name, so an object of
	/// that name must exist when Start runs.
	/// </summary>
	void AdGo()
	{
		//γネンドサイズ取得
		NendAdBanner = GameObject.Find("NendAdBanner");
		tk2dSprite nend_banner = NendAdBanner.GetComponent<tk2dSprite>();
		// Top edge of the banner sprite as a screen y, as cases 2 and 3 and the tool area use it.
		BottomPos_y = Camera.main.WorldToScreenPoint(nend_banner.renderer.bounds.max).y;
		//ステージセレクトじゃない時ツールエリアを下にずらす
		if (Application.loadedLevelName != "StageSelect"){
			// Sent before the mode switch, so the tool area gets the banner edge in every mode,
			// but never in the StageSelect scene.
			Toolarea.SendMessage("AdAreaGet",BottomPos_y);
		}
		//広告スイッチ
		Debug.Log("adEnable" + PlayerPrefs.GetInt("adEnable"));
		// Values other than 0 to 3 match no case, so nothing is moved and no display message is
		// sent.
		switch(PlayerPrefs.GetInt("adEnable")){
		case 0:
			// Mode 0 puts the bar at the bottom centre of the screen, e.g. on a 640-wide screen
			// the screen point (320, 0). Only x and y are copied, so the bar keeps its own z.
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y,BottomBar.transform.position.z);
			break;
		case 1:
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			// Top centre of the screen. The saved z is restored on the next line so the view keeps
			// its depth.
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*0.5f,Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y,BottomBar.transform.position.z);
			AdViewTop.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		case 2:
			// The bar sits on the banner's top edge. tool_margin is added after the conversion, so
			// it acts as a world-space y offset.
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,BottomPos_y,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y+tool_margin,BottomBar.transform.position.z);
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		case 3:
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,BottomPos_y,0));
			BottomBar.transform.position = new Vector3(BottomPos.x,BottomPos.y+tool_margin,BottomBar.transform.position.z);
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*0.5f,Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			// The bottom view goes to the bottom screen edge, under the raised bar.
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);
			AdViewTop.SendMessage("DispStart");
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;
		}
	}

	void AdOn()
	{
		// Shows the icon plus the views that AdGo placed for the current mode. Mode 0 or any other
		// value does nothing.
		switch(PlayerPrefs.GetInt("adEnable")){
		case 1:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			break;
		case 2:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			break;
		case 3:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			break;
		}
	}
	void AdOff()
	{
		// Hides only the mode's views, leaving the icon in whatever state it was.
		switch(PlayerPrefs.GetInt("adEnable")){
		case 1:
			AdViewTop.SendMessage("VisibilityOff");
			break;
		case 2:
			AdViewBottom.SendMessage("VisibilityOff");
			break;
		case 3:
			AdViewTop.SendMessage("VisibilityOff");
			AdViewBottom.SendMessage("VisibilityOff");
			break;
		}
	}

	/// <summary>
	/// Unlike AdOn, ignores adEnable and shows all three objects.
	/// </summary>
	void AdDisplayOn()
	{
		AdViewTop.SendMessage("VisibilityOn");
		AdViewBottom.SendMessage("VisibilityOn");
		AdWebViewIcon.SendMessage("VisibilityOn");
	}
	void AdDisplayOff()
	{
		AdViewTop.SendMessage("VisibilityOff");
		AdViewBottom.SendMessage("VisibilityOff");
		AdWebViewIcon.SendMessage("VisibilityOff");
	}

	void AdWEbViewIconOn(){
		AdWebViewIcon.SendMessage("VisibilityOn");
	}
	void AdViewBottomOn(){
		AdViewBottom.SendMessage("VisibilityOn");
	}
	void AdViewTopOn(){
		AdViewTop.SendMessage("VisibilityOn");
	}
	void AdWEbViewIconOff(){
		AdWebViewIcon.SendMessage("VisibilityOff");
	}
	void AdViewBottomOff(){
		AdViewBottom.SendMessage("VisibilityOff");
	}
	void AdViewTopOff(){
		AdViewTop.SendMessage("VisibilityOff");
	}
}
