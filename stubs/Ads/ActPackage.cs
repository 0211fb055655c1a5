// Stand-in for the cross-promotion panel (ActPackage): it records whether it is displayed.
using UnityEngine;

public class ActPackage : MonoBehaviour {
	public bool displayed;

	public bool EnableDisplay() {
		return true;
	}

	public void Display() {
		displayed = true;
		Engine.Print("ad: cross-promotion panel shown");
	}

	public void Close() {
		displayed = false;
		Engine.Print("ad: cross-promotion panel closed");
	}
}
