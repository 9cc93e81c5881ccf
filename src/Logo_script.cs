/*
 * Runs the one-time startup work for the logo scene and then hands off to the main menu.
 * getStarted calls FirstCall, which creates the persistent timer and side sprites and starts
 * either the demo's purchase and ad services or shuts the purchase helper down, then fades the
 * blur overlay out. nextScreen later waits three seconds, fades the blur back to opaque and loads
 * the main screen. The blur is shared by both fades, so it must be moved back on-screen before the
 * second fade starts.
 */
using UnityEngine;
using System.Collections;

public class Logo_script : MonoBehaviour {

	public UIButtonMaxi blur;
	exSprite addLeft,addRight;
	void FirstCall(){
		MaxiBuy.Instance.Init("YOUR_APP_ID","Bobby Bola Push The Box");
		// TIME_NOW is created only when missing and kept across scene loads;
		// MainScreen_Script.Start repeats this check, so whichever scene runs first creates the
		// single copy.
		if(SaveValue.Instance.TIME_NOW == null){
			SaveValue.Instance.TIME_NOW = Instantiate(Resources.Load("CountTime",typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity) as GameObject;
			DontDestroyOnLoad (SaveValue.Instance.TIME_NOW);
		}
		
		if(SaveValue.Instance.IN_DEMO){
			MainScript_IAB.Instance.Init();
			Singletone<AndroidAdMobController>.instance.Init("YOUR_ADMOB_AD_UNIT_ID_1","YOUR_ADMOB_AD_UNIT_ID_2");
			Singletone<AndroidAdMobController>.instance.LoadInterstitialAd();
			Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter,GADBannerSize.BANNER);
			Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.BANNER);
		}else{
			MainScript_IAB.Instance.killMe();
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
		SaveValue.Instance.IsLoading = true;
		if(SaveValue.Instance.FULLSCREEN){
			Screen.fullScreen = true;
		}
		TextManager.LoadLanguage();
		// Both sprites are rebuilt if either is missing. The exact names matter because
		// load_script finds them by name and fails if they are absent.
		if(GameObject.Find("addLeft")==null||GameObject.Find("addRight")==null){	
			addLeft = Instantiate(Resources.Load("Main/addLeft", typeof(exSprite))) as exSprite;
			addRight = Instantiate(Resources.Load("Main/addRight", typeof(exSprite))) as exSprite;
			addLeft.gameObject.name = "addLeft";
			addRight.gameObject.name = "addRight";
			DontDestroyOnLoad(addLeft);
			DontDestroyOnLoad(addRight);	
		}
	}
	void Update () {
	}
	void getStarted(){
		FirstCall();
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0,null,focusToScreen);
	}

	void focusToScreen (EZAnimation anim){
		// The transparent blur is parked far off to the side at x -3000; delayNextScreen puts it
		// back at x 0 before fading it in again.
		blur.transform.position = new Vector3(-3000,0,500);
	}

	void nextScreen(){
		if(this != null)
			StartCoroutine(delayNextScreen());
	}

	IEnumerator delayNextScreen(){
		yield return new WaitForSeconds(3);
		blur.transform.position = new Vector3(0,0,500);
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 1, 0,null,toMainScreen);
	}

	void toMainScreen(EZAnimation anim){
		// The current scene name is stored before leaving so the main screen can tell where it
		// came from.
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		Application.LoadLevel("Main - Screen");
	}
}
