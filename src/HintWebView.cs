/*
 * Shows a stage hint web page in a WebViewObject placed below this object's screen position. Awake
 * sets up the view and hides the frame. Start must run before Init so that top is set, and Init
 * loads the page only once. Show and Hide swap the rectangle ad with the view; Show runs its
 * coroutine after the view appears, and Hide runs its coroutine before the view disappears.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour {

	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private bool isanswer = true;

	public Func<IEnumerator> show_delegate;
	public Func<IEnumerator> hide_delegate;

	private WebViewObject webviewobj;
	private bool isinit = false;
	private int top;

	/// <summary>
	/// Without a WebViewObject, IsView is forced back to false. IsView is static, so every instance
	/// sees the last value set.
	/// </summary>
	public bool IsVisibility {
		get { return IsView; }
		set {
			IsView = value;
			if(webviewobj != null) {
				webviewobj.SetVisibility( value );
			} else {
				IsView = false;
				Debug.LogWarning("HintWebView---->WebViewObject Err!!");
			}
			if(frame != null) {
				frame.SetActive(IsView);
			}
		}
	}
	public static bool IsView { get; private set; }

	void Awake() {
		webviewobj = gameObject.GetComponent<WebViewObject>();
		if(webviewobj != null) {
			webviewobj.Init((msg) => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		}
		if(frame != null) {
			frame.SetActive(false);
		}
	}

	void Start() {
		Camera c = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 p = c.WorldToScreenPoint(transform.position);
		// Screen y counts up from the bottom, so the top margin is height minus y, rounded up: a
		// height of 1280 and a y of 999.5 give 281.
		top = Mathf.CeilToInt(Screen.height - p.y);
	}

	public void Init(int id) {
		// isinit is set only after LoadURLWithData returns, so a throw there leaves Init free to
		// try again.
		if(webviewobj != null && !isinit) {
			try {
				string url = string.Concat(
					ServerExamination.BaseURL,
					"/hint.php",
					"?os=",
					"android",
					"&stage=",
					id,
					"&adenable=",
					AdManager.IsAd ? "adon" : "adoff",
					"&answer=",
					isanswer ? "on" : "off"
				);

				webviewobj.LoadURLWithData(url);

				try {
					isinit = true;
					// The top margin is the frame's distance from the screen top, worked out in Start.
					webviewobj.SetMargins(0, top, 0, 0);
				} catch(Exception ex) {
					string msg = PublicMethod.StringBuild("HintWebView---->Init SetMargins Err!!\n", ex.Message);
					Debug.LogWarning(msg);
				}
			} catch(Exception e) {
				string msg = PublicMethod.StringBuild("HintWebView---->Init LoadURLWithData Err!!\n", e.Message);
				Debug.LogWarning(msg);
			}
		}
	}

	public void Show() {
		IsVisibility = true;
		Singleton<AdManager>.Instance.RectangleHide(string.Empty);
		//WebView演出
		if(show_delegate != null) {
			StartCoroutine(IShowEventStart());
		}
	}

	private IEnumerator IShowEventStart() {
		yield return StartCoroutine(show_delegate());
	}

	public void Hide() {
		Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		StartCoroutine(IHideEventStart());
	}

	private IEnumerator IHideEventStart() {
		//WebView演出
		if(hide_delegate != null) {
			// The hide coroutine finishes before the view is hidden, so it plays on a visible
			// view.
			yield return StartCoroutine(hide_delegate());
		}
		IsVisibility = false;
	}
}
