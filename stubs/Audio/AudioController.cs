// Stand-in for the audio kit's static AudioController: it prints what is played and stopped
// (sound is the device's).
using UnityEngine;

public static class AudioController {
	public static void Play(string audioID) {
		Engine.Print("sound: " + audioID);
	}

	public static void PlayMusic(string audioID) {
		Engine.Print("music: " + audioID);
	}

	public static void Stop(string audioID) {
		Engine.Print("sound stopped: " + audioID);
	}

	public static void StopMusic() {
		Engine.Print("music stopped");
	}
}
