/*
 * Runs the opening screen. Start makes the blur sprite fully transparent at once. Once
 * ReadyStartGame attaches the click handler, a click fades the sprite back to opaque over 0.7
 * seconds and then switches to the InLevelSelect scene.
 */
using UnityEngine;

public class AnimPembuka_script : MonoBehaviour {
	
	public UIButtonMaxi blur;
	
	void Start () {
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ReadyStartGame() {
		blur.SetValueChangedDelegate(klikToSkip);
	}
	
	void klikToSkip(IUIObject obj) {
		// Clearing the handler first makes later clicks do nothing, so the fade and the scene
		// change start only once.
		blur.SetValueChangedDelegate(null);
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 0.7f, 0, null, StartingGame);
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.BANNER);
		}
	}

	void StartingGame(EZAnimation anim) {
        GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("InLevelSelect");
		GlobalInstance.Instance.MODE = 2;
	}
	
}
