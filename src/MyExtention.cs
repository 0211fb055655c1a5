global using MyExtentions;
using UnityEngine;

namespace MyExtentions {
	/// <summary>
	/// Shorthands used by the stage scripts.
	/// </summary>
	public static class MyExtention {

		//tk2dスプライトのアルファ変更
		public static void SetColor(this tk2dSprite sprite, float alpha) {
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
		}

		//コンポーネントのオブジェクトを表示切替
		public static void SetActive(this Component component, bool active) {
			component.gameObject.SetActive(active);
		}

		//オブジェクトを非表示
		public static void Disable(this GameObject obj) {
			obj.SetActive(false);
		}
	}
}
