using UnityEngine;

// The game scene's music, kept across levels as "BGM-Game(Clone)".
public class Sound_Script : MonoBehaviour {

	AudioSource BGM_Game() {
		return GameObject.Find("BGM-Game(Clone)").GetComponent<AudioSource>();
	}

	public void PauseGame() {
		BGM_Game().Pause();
	}

	public void ContinueGame() {
		BGM_Game().UnPause();
	}

	public void StopGame() {
		BGM_Game().Stop();
	}
}
