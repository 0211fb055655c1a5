// Stand-ins for the NGUI-style UI kit's widgets (UIWidget, UILabel, UISprite, UI2DSprite) and
// UIAnchor: they hold the state the scripts set and read; drawing is the device's.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public class AnchorPoint {
		public int absolute;
	}

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	/// <summary>How many times the anchors were applied.</summary>
	public int anchorUpdates;

	public void ResetAndUpdateAnchors() {
		anchorUpdates++;
	}
}

public class UILabel : UIWidget {
	/// <summary>Told of every change of a label's text, so the player can show it.</summary>
	public static Action<UILabel> TextChanged;
	private string _text = string.Empty;

	public string text {
		get { return _text; }
		set {
			string old = _text;
			_text = value;
			if (old != value && TextChanged != null) {
				TextChanged(this);
			}
		}
	}
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UI2DSprite : UIWidget {
}

public class UIAnchor : MonoBehaviour {
	public Vector2 pixelOffset;
}
