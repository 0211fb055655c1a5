using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the UI sprite on its object: UIFadeIn goes from the given alpha (0-255) to clear, UIFadeOut
/// from it to opaque, each over sec seconds.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class NGUIFade : MonoBehaviour {

	private UISprite sprite {
		get { return GetComponent<UISprite>(); }
	}

	public void UIFadeOn() {
		sprite.enabled = true;
	}

	public void UIFadeOff() {
		sprite.enabled = false;
	}

	public IEnumerator UIFadeIn(float alpha, float sec) {
		yield return StartCoroutine(Fade(alpha / 255f, 0f, sec));
	}

	public IEnumerator UIFadeOut(float alpha, float sec) {
		yield return StartCoroutine(Fade(alpha / 255f, 1f, sec));
	}

	private IEnumerator Fade(float from, float to, float sec) {
		float aTime = 0f;
		while (aTime < sec) {
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp(from, to, aTime / sec));
			aTime += Time.deltaTime;
			yield return 0;
		}
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, to);
	}
}
