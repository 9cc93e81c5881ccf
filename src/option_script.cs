/*
 * Builds the options screen at runtime by instantiating background, button and slider prefabs from
 * Resources, wiring each to a handler, and saving music and sound settings through SaveValue after
 * every change. The navigation buttons share a two-step flow: the click handler detaches itself,
 * registers an animation-complete callback and plays the press animation, and only that callback
 * records the current scene and changes scene. The music and sound toggles detach and reattach
 * their click handlers around their animations in the same way. In demo mode Start also adds a
 * restore button, and when AdMob is available an interstitial listener is added on enable and
 * removed on disable.
 */
using UnityEngine;
using System.Collections;

public class option_script : MonoBehaviour {

	public UIButton BtnExtraClick;
	private UIButtonMaxi back,progress,credit,ach;
	private UIButtonMaxi music,sound;
	private UIButton restore;
	private UISlider musicBar,sfxBar;
	private GameObject IAPObj;

	/// <summary>
	/// isIOS always returns false and isAndroid always returns true, so waitChecking's fallback
	/// opens the Android store page.
	/// </summary>
	private bool isIOS(){
		return false;
	}
	private bool isAndroid(){
		return true;
	}

	/// <summary>
	/// Uses the same condition as OnDisable, so every listener added here is removed there.
	/// </summary>
	void OnEnable(){
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
		}
	}
	void OnDisable(){
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed", DismissInterstitialAd);
		}
	}
	/// <summary>
	/// Loads the next interstitial after one closes, so that ClickExtraAds can later find an ad
	/// ready.
	/// </summary>
	void DismissInterstitialAd(){
		Singletone<AndroidAdMobController>.instance.LoadInterstitialAd();
	}

	/// <summary>
	/// With a purchase already recorded, this drops the banner, stores "2" under IsFree and reloads
	/// through the logo scene; otherwise it asks the store to restore purchases.
	/// </summary>
	void CheckRestore(IUIObject obj){
		if(MaxiBuy.Instance.HaveBuy){
			GlobalInstance.Instance.DestroyBanner();
			PlayerPrefs.SetString("IsFree", "2");
			GlobalInstance.Instance.ChangeScene("Logo - Maximize");
		}else{
			MainScript_IAB.Instance.restoreInApp(null);
		}
	}
	
	// Use this for initialization
	void Start () {
		if(SaveValue.Instance.IN_DEMO){
			if(GlobalInstance.Instance.AdMobAvailable){
				BtnExtraClick.SetValueChangedDelegate(ClickExtraAds);
			}
			// restore is only created in demo mode, so outside demo it stays null.
			restore = Instantiate(Resources.Load("option/restore",typeof(UIButton)), new Vector3(0,-200,850), Quaternion.identity) as UIButton;
			restore.name = "restore";
			restore.SetValueChangedDelegate(CheckRestore);
		}
		getReady();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void klikLink(IUIObject obj){
		if(SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play ();
		
		// Game time stays frozen until waitChecking's request finishes.
		Time.timeScale = 0;
		StartCoroutine(waitChecking());
	}
	/// <summary>
	/// Requests the buy link first and opens it only if the request returned no error; otherwise it
	/// opens the platform store page. timeScale is reset to 1 before either branch, so the game
	/// resumes even when the request fails.
	/// </summary>
	IEnumerator waitChecking(){
		WWW returnSQL;
		returnSQL = new WWW (Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		
		yield return returnSQL;
		Time.timeScale = 1;
		
		if (returnSQL.error == null) {
			Application.OpenURL(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		}else {
			if(isAndroid())Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.boxgame");
			else if(isIOS())Application.OpenURL("https://itunes.apple.com/us/app/example-box-game/id000000000");
		}
	}

	private void getReady(){
		Instantiate(Resources.Load("option/Option-BG",typeof(exSprite)), new Vector3(0,0,900), Quaternion.identity);

		back = Instantiate(Resources.Load("option/back",typeof(UIButtonMaxi)), new Vector3(-400,300,850), Quaternion.identity) as UIButtonMaxi;
		
		// These buttons are created at z 1000 and moved to z 850 by delayDisplay a frame later.
		progress = Instantiate(Resources.Load("option/reset",typeof(UIButtonMaxi)), new Vector3(0,0,1000), Quaternion.identity) as UIButtonMaxi;
		progress.SetValueChangedDelegate(klikReset);
		
		credit = Instantiate(Resources.Load("option/credit",typeof(UIButtonMaxi)), new Vector3(0,-100,1000), Quaternion.identity) as UIButtonMaxi;
		credit.SetValueChangedDelegate(klikCredit);
		
		ach = Instantiate(Resources.Load("option/achievement",typeof(UIButtonMaxi)), new Vector3(0,100,1000), Quaternion.identity) as UIButtonMaxi;
		ach.SetValueChangedDelegate(klikAch);
		// Shows a badge beside the achievement button while an unseen achievement is flagged.
		if (SaveValue.Instance.GotNewAch){
			Instantiate(Resources.Load("option/gotNew", typeof(UIButton)), new Vector3(170,130,800), Quaternion.identity);
		}
		
		music = Instantiate(Resources.Load("option/music",typeof(UIButtonMaxi)), new Vector3(-150,300,1000), Quaternion.identity) as UIButtonMaxi;
		music.SetValueChangedDelegate(setMusic);
		
		musicBar = Instantiate(Resources.Load("option/slideBar",typeof(UISlider)), new Vector3(60,300,850), Quaternion.identity) as UISlider;
		// The slider calls back by method name, so methodToInvoke must keep matching checkMusicBar
		// exactly.
		musicBar.scriptWithMethodToInvoke = this.gameObject.GetComponent<MonoBehaviour>();
		musicBar.methodToInvoke = "checkMusicBar";
		musicBar.Value = SaveValue.Instance.MusicVolume;
		musicBar.defaultValue = SaveValue.Instance.MusicVolume;
		
		// Frame 2 is the off state; setMusic reads frames 0 and 2 to decide which way to toggle.
		if(!SaveValue.Instance.MUSIC){
			music.gotoAndStop(2);
		}
		
		sound = Instantiate(Resources.Load("option/sound",typeof(UIButtonMaxi)), new Vector3(-150,210,1000), Quaternion.identity) as UIButtonMaxi;
		sound.SetValueChangedDelegate(setSound);
		
		sfxBar = Instantiate(Resources.Load("option/slideBar",typeof(UISlider)), new Vector3(60,210,850), Quaternion.identity) as UISlider;
		sfxBar.scriptWithMethodToInvoke = this.gameObject.GetComponent<MonoBehaviour>();
		sfxBar.methodToInvoke = "checkSoundBar";
		sfxBar.Value = SaveValue.Instance.SoundVolume;
		sfxBar.defaultValue = SaveValue.Instance.SoundVolume;
		
		if(!SaveValue.Instance.SOUND) sound.gotoAndStop(2);
		
		if(this != null) StartCoroutine(delayDisplay());
	}
	/// <summary>
	/// Waits one frame before moving the buttons to z 850, then delayDelegate waits one more frame
	/// before back gets its handler.
	/// </summary>
	IEnumerator delayDisplay() {
		yield return new WaitForEndOfFrame();
		
		progress.transform.position = new Vector3(progress.transform.position.x, progress.transform.position.y, 850);
		credit.transform.position = new Vector3(credit.transform.position.x, credit.transform.position.y, 850);
		ach.transform.position = new Vector3(ach.transform.position.x, ach.transform.position.y, 850);
		music.transform.position = new Vector3(music.transform.position.x, music.transform.position.y, 850);
		sound.transform.position = new Vector3(sound.transform.position.x, sound.transform.position.y, 850);
		
		StartCoroutine(delayDelegate());
	}
	IEnumerator delayDelegate() {
		yield return new WaitForEndOfFrame();
		
		back.SetValueChangedDelegate(klikBack);
	}
	/// <summary>
	/// Removing the click delegate first stops a second tap from restarting the animation; the
	/// scene only changes in delayBack.
	/// </summary>
	void klikBack(IUIObject obj){
		if(SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play ();

		back.SetValueChangedDelegate(null);
		back.SetAnimCompleteDelegate(delayBack);
		back.playAnimCode(0);
	}
	void delayBack(SpriteBase spr){
		back.SetAnimCompleteDelegate(null);
		
		// SCENEBEFORE stores this scene's name before leaving, as each of the four navigation
		// callbacks does.
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Main - Screen");
	}
	
	void klikReset(IUIObject obj){
		if(SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play ();

		progress.SetValueChangedDelegate(null);
		progress.SetAnimCompleteDelegate(delayKlikReset);
		progress.playAnimCode(0);
	}
	void delayKlikReset(SpriteBase spr){
		progress.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("GameProgress - Screen");
	}
	
	void klikCredit(IUIObject obj){
		if(SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play ();

		credit.SetValueChangedDelegate(null);
		credit.SetAnimCompleteDelegate(delayCredit);
		credit.playAnimCode(0);
	}
	void delayCredit(SpriteBase spr){
		credit.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Credit - Screen");
	}
	
	void klikAch(IUIObject obj){
		if(SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play ();

		ach.SetValueChangedDelegate(null);
		ach.SetAnimCompleteDelegate(delayAch);
		ach.playAnimCode(0);
	}
	void delayAch(SpriteBase spr){
		ach.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Achievement - Screen");
	}
	
	/// <summary>
	/// The handler stays detached until waitAnimMusic runs after the animation. Frame 0 means on:
	/// it plays animation 0, mutes BGM-Main(Clone) and saves MUSIC as false. Frame 2 means off: it
	/// plays animation 1 and restores the volume. Any other frame leaves the setting unchanged but
	/// still saves.
	/// </summary>
	void setMusic(IUIObject obj){
		music.RemoveValueChangedDelegate(setMusic);
		music.SetAnimCompleteDelegate(waitAnimMusic);
		
		if(music.GetCurrentFrame() == 0){
			music.playAnimCode(0);
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = 0;
			SaveValue.Instance.MUSIC = false;
		}else if(music.GetCurrentFrame() == 2){
			music.playAnimCode(1);
			// Live volume is the saved volume divided by 1.67, so a saved 1.0 gives about 0.6.
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = SaveValue.Instance.MusicVolume/1.67f;
			SaveValue.Instance.MUSIC = true;
		}

		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Follows setMusic's frame logic but only flips the SOUND flag, which the click handlers check
	/// before playing KLIKBUTTON.
	/// </summary>
	void setSound(IUIObject obj){
		sound.RemoveValueChangedDelegate(setSound);
		sound.SetAnimCompleteDelegate(waitAnimSound);
		
		if(sound.GetCurrentFrame() == 0){
			sound.playAnimCode(0);
			SaveValue.Instance.SOUND = false;
		}else if(sound.GetCurrentFrame() == 2){
			sound.playAnimCode(1);
			SaveValue.Instance.SOUND = true;
		}

		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Reattaches the click handler once the toggle animation finishes, so the button responds
	/// again.
	/// </summary>
	void waitAnimMusic(SpriteBase spr){
		music.SetAnimCompleteDelegate(null);
		music.SetValueChangedDelegate(setMusic);
	}
	
	void waitAnimSound(SpriteBase spr){
		sound.SetAnimCompleteDelegate(null);
		sound.SetValueChangedDelegate(setSound);
	}
	
	/// <summary>
	/// The live volume only changes while music is on, but MusicVolume is always saved, so turning
	/// music back on uses the latest slider value.
	/// </summary>
	void checkMusicBar(){
		if(SaveValue.Instance.MUSIC){
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = musicBar.Value/1.67f;
		}

		SaveValue.Instance.MusicVolume = musicBar.Value;
		SaveValue.Instance.saveToFile();
	}
	
	void checkSoundBar(){
		// Only the saved value changes here; nothing on this screen applies it to an audio source.
		SaveValue.Instance.SoundVolume = sfxBar.Value;
		SaveValue.Instance.saveToFile();
	}

	/// <summary>
	/// Does nothing when no interstitial is ready.
	/// </summary>
	void ClickExtraAds(IUIObject obj){
		if(GlobalInstance.Instance.IsInterstitialReady){
			Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
		}
	}
}
