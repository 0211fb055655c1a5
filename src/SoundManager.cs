using UnityEngine;

/// <summary>
/// Plays sound effects through the AudioController.
/// </summary>
public class SoundManager : MonoBehaviour {

	public void PlaySE(string name) {
		AudioController.Play(name);
	}
}
