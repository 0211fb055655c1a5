// Stand-ins for the tk2d-style sprite kit: tk2dSprite (the current sprite's name, colour and
// bounds), tk2dSpriteAnimator and tk2dUIMask; drawing is the device's.
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSprite : MonoBehaviour {
	private readonly tk2dSpriteDefinition current = new tk2dSpriteDefinition();
	public Color color = Color.white;
	/// <summary>Size of the sprite in world units (pixels).</summary>
	public Vector3 size = new Vector3(100, 100, 0);

	public void SetSprite(string name) {
		current.name = name;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() {
		if (current.name == null) {
			current.name = gameObject.name;
		}
		return current;
	}

	public Bounds GetUntrimmedBounds() {
		return new Bounds(Vector3.zero, size);
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string playing;

	public void Play(string clip) {
		playing = clip;
	}

	public void Play() {
		playing = gameObject.name;
	}

	public void Stop() {
		playing = null;
	}
}

public class tk2dUIMask : MonoBehaviour {
}
