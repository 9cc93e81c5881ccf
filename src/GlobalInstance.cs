/*
 * Holds game-wide state in one lazily created object: where a scene was left from, where to go
 * next, mode, chosen level, ad flags and the shared click sound. ChangeScene always passes through
 * the Loading scene. The banner calls act on every banner the ad controller holds.
 */
using UnityEngine;

public class GlobalInstance {
	static GlobalInstance instance;
	public static GlobalInstance Instance {
		get { if (instance == null) instance = new GlobalInstance(); return instance; }
	}

	public string SCENEBEFORE, SCENEAFTER;
	public int MODE, LEVELSELECTED;
	public bool FirstLoad = true, AdMobAvailable = true, IsInterstitialReady;
	public AudioSource KLIKBUTTON;
	public int MaxFreeLevel = 15;

	// The loading scene's load_script then loads SCENEAFTER.
	public void ChangeScene(string name) {
		SCENEAFTER = name;
		SaveValue.Instance.IsLoading = true;
		Application.LoadLevel("Loading");
	}

	AndroidAdMobController ads { get { return Singletone<AndroidAdMobController>.instance; } }

	public void ShowBanner(TextAnchor anchor) {
		foreach (AdBanner b in ads.banners) if (b.anchor == anchor) b.Show();
	}
	public void HideBanner() {
		foreach (AdBanner b in ads.banners) b.Hide();
	}
	public void DestroyBanner() {
		// Iterates over a copy, because DestroyBanner removes each banner from the list being
		// walked.
		foreach (AdBanner b in ads.banners.ToArray()) ads.DestroyBanner(b);
	}
}
