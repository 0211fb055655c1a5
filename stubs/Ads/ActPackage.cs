// Stand-in for the cross-promotion panel (ActPackage): it records whether it is displayed, and its
// close button is shown while it is.
using UnityEngine;

public class ActPackage : MonoBehaviour {
	public bool displayed;
	public GameObject closeButton;

	public bool EnableDisplay() {
		return true;
	}

	public void Display() {
		displayed = true;
		closeButton.SetActive(true);
		Engine.Print("ad: cross-promotion panel shown");
	}

	public void Close() {
		displayed = false;
		closeButton.SetActive(false);
		Engine.Print("ad: cross-promotion panel closed");
	}
}
