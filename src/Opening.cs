/*
 * Runs the opening scene. It hides the ads, shows the bottom toolbar one frame after start, and
 * hides the close button. CloseAction hides the toolbar, waits three seconds, and then loads scene
 * St01.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Opening : MonoBehaviour {
	
	public GameObject BottomToolbarAnchor;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	public UILabel TextLabel;
	public TextList OpText;

	private int SerifuCnt;
	
	void Start () {
		Singleton<AdManager>.Instance.NendBannerHide( string.Empty );
		Singleton<AdManager>.Instance.IconHide();
		Singleton<AdManager>.Instance.RectangleHide( string.Empty );

		StartCoroutine ("_Start");

	}
	
	IEnumerator _Start(){
		// Waits one frame before toggling the toolbar and close button.
		yield return 0;
		BottomToolbarAnchor.SetActive (true);
		UpScreenCloseBtn.SetActive (false);
	}
	
	public void TapAction(){
	}
	
	public void CloseAction()
	{
		StartCoroutine ("SceneChangeAction");
	}
	
	IEnumerator SceneChangeAction()
	{
		BottomToolbarAnchor.SetActive (false);
		// The three-second pause happens after the toolbar is hidden and before the scene change.
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("St01");
	}
	
}	
