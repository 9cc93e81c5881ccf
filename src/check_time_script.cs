/*
 * Each frame, awards one achievement after 30 minutes of real play time and watches for the Escape
 * key. On Escape it pauses sound, closes the news panel or freezes time, and spawns a blur
 * overlay, a prompt and yes/no buttons. Yes quits the application, showing an AdMob interstitial
 * first in demo mode when one is ready. No undoes the pause and destroys the four spawned objects.
 * isPause, SC and the spawned objects carry state from Update to the button handlers.
 */
using UnityEngine;

public class check_time_script : MonoBehaviour {
	MainScreen_Script					mss;
	Sound_Script						SC;
	UIButtonMaxi						yesButton;
	UIButtonMaxi						noButton;
	UIButtonMaxi						blur;
	SpriteText							txt;
	/// <summary>
	/// Records whether time was already frozen when Escape was pressed, so No does not unpause a
	/// game that was paused before.
	/// </summary>
	bool								isPause = false;

	
	/// <summary>
	/// Listeners are added and removed in matching pairs, only in demo mode with AdMob available,
	/// so the ready flag follows the ad's load/close events.
	/// </summary>
	void OnEnable() {
		if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", LoadedInterstitialAd);
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", ClosedInterstitialAd);
		}
	}

	void OnDisable() {
		if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			Singletone <AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_loaded", LoadedInterstitialAd);
			Singletone <AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed",ClosedInterstitialAd);
		}
	}

	void LoadedInterstitialAd() {
		GlobalInstance.Instance.IsInterstitialReady = true;
	}

	void ClosedInterstitialAd() {
		GlobalInstance.Instance.IsInterstitialReady = false;
	}
	
	void DismissInterstitialAd() {
		Application.Quit();
	}

	
	// Update is called once per frame
	void Update () {
		// 1800 seconds of realtimeSinceStartup is 30 minutes. The achievement flag check keeps
		// this from firing again each frame once it is set.
		if (!SaveValue.Instance.ACHIEVEMENT[SaveValue.Instance.IDAch[7]] && Time.realtimeSinceStartup > 1800.0f) {
			SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[7]);
			SaveValue.Instance.TIME_NOW = null;
		}
		// The blur is named "blurObj" below, so this lookup keeps a second dialog from opening
		// while one is showing.
		if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("blurObj") == null && !SaveValue.Instance.IsLoading) {
			isPause = false;
			if (GameObject.Find("SoundController")!=null) {
				if (Time.timeScale==0) isPause = true;
				else isPause = false;
				
				if (GameObject.Find("SoundController").GetComponent<Sound_Script>()!=null) {
					SC = GameObject.Find("SoundController").GetComponent<Sound_Script>();
					SC.PauseGame();
				} else SC = null;
			} else SC = null;
			
			if (GameObject.Find("Controller").GetComponent<MainScreen_Script>() != null) {
				mss = GameObject.Find("Controller").GetComponent<MainScreen_Script>();
				if (mss.showNews) {
					float pos = 0.5f;
					if (mss.animNews!=null) {
						float posX = mss.tombolNews.transform.position.x; 
						float posY = mss.tombolNews.transform.position.y;
						mss.animNews.End();
						mss.tombolNews.transform.position = new Vector3(posX, posY, mss.tombolNews.transform.position.z);
						mss.animNews = null;
						// The value handed to AnimatePosition.Do grows with the distance left to
						// travel. posY 134 gives (388-134)/254 = 1, and posY 261 gives 0.5.
						pos = (388.0f - posY) / 254.0f;
					}
					mss.showNews = !mss.showNews;
					// setTimeScale runs when the slide ends, so time freezes only after the news
					// button is back in place.
					AnimatePosition.Do(mss.tombolNews.gameObject, EZAnimation.ANIM_MODE.To, 
						new Vector3(mss.tombolNews.transform.localPosition.x, 443f, mss.tombolNews.transform.localPosition.z),  
						EZAnimation.spring, pos, 0f,null,setTimeScale);
	                KatalogPrefab.showKatalog = false;
                    Katalog_Base.hideConProblem(true);
				}
			} else {
				Time.timeScale = 0f;
			}
			float myX = GameObject.Find("Main Camera").transform.position.x; 
			float myY = GameObject.Find("Main Camera").transform.position.y;

			// z 250 puts the blur behind the prompt and buttons at z 200.
			blur = Instantiate(Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3(myX,myY,250), Quaternion.identity) as UIButtonMaxi;
			blur.name="blurObj";
			FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0.7f), EZAnimation.linear, 0f, 0);

			txt = Instantiate(Resources.Load("other/text40", typeof(SpriteText)), new Vector3(myX,myY,200), Quaternion.identity) as SpriteText;
			txt.anchor = SpriteText.Anchor_Pos.Upper_Center; txt.maxWidth = 700; txt.SetCharacterSize(30); txt.Text = "Apakah Anda ingin keluar dari permainan?";

			yesButton = Instantiate(Resources.Load("other/yes", typeof(UIButtonMaxi)), new Vector3(-120f + myX, -60f + myY, 200), Quaternion.identity) as UIButtonMaxi;
			yesButton.SetValueChangedDelegate(klikYes);
			noButton = Instantiate(Resources.Load("other/no", typeof(UIButtonMaxi)), new Vector3(120f + myX,-60f + myY,200), Quaternion.identity) as UIButtonMaxi;
			noButton.SetValueChangedDelegate(klikNo);
		}
	}

	void setTimeScale(EZAnimation anim) { Time.timeScale = 0; }

	void klikYes (IUIObject obj)
	{
		if (SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play();
		// Clearing both delegates stops further taps from running either handler again while
		// quitting.
		yesButton.SetValueChangedDelegate(null); noButton.SetValueChangedDelegate(null);
		if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			if (Application.internetReachability!=NetworkReachability.NotReachable && GlobalInstance.Instance.IsInterstitialReady) {
				// Quitting is deferred until the ad is closed.
				Singletone<AndroidAdMobController>.instance.addEventListener ("on_interstitial_ad_closed", DismissInterstitialAd);
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd ();
			} else {
				// With no connection or no loaded ad, the app quits at once.
				DismissInterstitialAd();
			}
		} else {
			Application.Quit();
		}
    }

	void klikNo (IUIObject obj) {
		if (!isPause) {
			Time.timeScale = 1;
			if (SC!=null) SC.ContinueGame();
		}
		// All four objects must still exist here; each is created together in one Escape press.
		Destroy(blur.gameObject);
		Destroy(txt.gameObject);
		Destroy(yesButton.gameObject);
		Destroy(noButton.gameObject);
	}
}
