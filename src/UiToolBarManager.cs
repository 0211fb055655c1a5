/*
 * Lays out the toolbars against the screen edges in Awake. It finds the banner base, both bottom
 * bars, the top bar and the two bottom anchors by name, so each must exist in the scene.
 * Camera.main must also exist. The banner base goes to the bottom center of the screen and the top
 * bar to the top center, and both keep their own z. Each bottom anchor's vertical pixel offset is
 * set to the banner's on-screen height plus a saved PlayerPrefs offset, which defaults to 0.
 */
using UnityEngine;

public class UiToolBarManager : MonoBehaviour {

	private GameObject FooterBannerBase;
	private GameObject BottomToolbar;
	private GameObject BottomCursorbar;
	private GameObject TopToolBar;
	private UIAnchor BottomToolBarAnchor;
	private UIAnchor BottomCursorBarAnchor;

	void Awake(){


		int ToolPos = PlayerPrefs.GetInt ("toolpos", 0);
		int CursorPos = PlayerPrefs.GetInt ("cursorpos", 0);

		BottomToolbar = GameObject.Find ("BottomToolbar");
		BottomCursorbar = GameObject.Find ("BottomCursorbar");
		TopToolBar = GameObject.Find ("TopToolbar");
		FooterBannerBase = GameObject.Find ("FooterBannerBase");
		BottomToolBarAnchor = GameObject.Find ("BottomToolbarAnchor").GetComponent<UIAnchor> ();
		BottomCursorBarAnchor = GameObject.Find ("BottomCursorbarAnchor").GetComponent<UIAnchor> ();
		
		// Screen point (width/2, 0) is the bottom-center of the screen, converted to world space
		// for the banner.
		Vector3 center = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f,0,0));
		FooterBannerBase.transform.position = new Vector3 (center.x,center.y,FooterBannerBase.transform.position.z);

		// Banner height in screen pixels from its renderer bounds, plus the saved offset, used as
		// the anchor's pixel offset.
		BottomToolBarAnchor.pixelOffset.y = Camera.main.WorldToScreenPoint (FooterBannerBase.renderer.bounds.max).y - Camera.main.WorldToScreenPoint (FooterBannerBase.renderer.bounds.min).y + ToolPos;
		// Same banner height as the toolbar anchor above, but uses the cursor bar's saved offset.
		// Example: a banner whose bounds map to screen y 0 and 100, with cursorpos 20, gives an
		// offset of 120.
		BottomCursorBarAnchor.pixelOffset.y = Camera.main.WorldToScreenPoint (FooterBannerBase.renderer.bounds.max).y - Camera.main.WorldToScreenPoint (FooterBannerBase.renderer.bounds.min).y + CursorPos;

		// Screen point (width/2, height) is the top-center of the screen.
		Vector3 TopToolbarpos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f,Screen.height,0));
		TopToolBar.transform.position = new Vector3 (TopToolbarpos.x,TopToolbarpos.y,TopToolBar.transform.position.z);

		Debug.Log (FooterBannerBase.transform.localPosition);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
