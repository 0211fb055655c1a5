using UnityEngine;

/// <summary>
/// The one instance of T in the scene; when there is none, one is made on a new object.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)Object.FindObjectOfType(typeof(T));
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
