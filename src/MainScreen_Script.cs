/*
 * Builds and runs the main menu. Start sets up the persistent music and click sound without making
 * duplicates, destroys the game music if it is still present, creates the blur overlay and calls
 * getReady. getReady spawns the buttons and picks how the blur clears, either a full fade or a
 * partial fade behind a tips dialog that Update finishes once the dialog reports it was closed.
 * Each menu button follows the same two-step pattern: the click handler removes itself, plays the
 * press animation, and an animation-complete handler records SCENEBEFORE and changes scene. The
 * news button slides a panel up and down, and enableKlik blocks new taps while a slide is running.
 */
using UnityEngine;
using System.Collections;

public class MainScreen_Script : MonoBehaviour {

	public bool isAllowed;
	/// <summary>
	/// False while the news panel is sliding; moveFinished sets it back to true.
	/// </summary>
	private bool enableKlik = true;

	private UIButton facebook, twitter, google, buyFull, rateUs, disableAds;
	private exSprite title,titleShadow, BG_Profile, BG_NewProfile;
	private UIButtonMaxi play, option, more, blur;
	private UIButton exit, btnAcc, btnApply, btnCancelProfile, btnAdd, btnCancelNewProfile;
	private UITextField fieldNamaUser;
	private PackedSprite labelAcc;
	private AudioSource BGM_Main;
	private string username;

	public exSprite FreeImg;
	public UIButtonMaxi tombolNews;
    public UIButton newsUpdate;
	public AnimatePosition animNews;
	public bool showNews;

	private bool isPC(){
		return false;
	}	
	private bool isIOS(){
		return false;
	}
	private bool isAndroid(){
		return true;
	}
	
	void ChooseBuyProduct(IUIObject obj){
		MaxiLauncher newLauncher = Instantiate(Resources.Load("Launcher/Launcher", typeof(MaxiLauncher))) as MaxiLauncher;
		newLauncher.name = "Launcher";
		newLauncher.Init(BuyFromGP,BuyFromSaldo);
	}
	void BuyFromGP(){
		MainScript_IAB.Instance.buyInApp(null);
	}
	void BuyFromSaldo(){
		GlobalInstance.Instance.DestroyBanner();
		PlayerPrefs.SetString ("IsFree", "2");
		GlobalInstance.Instance.ChangeScene("Logo - Maximize");
	}
	
	void Start(){
		if(SaveValue.Instance.IsLoading){
			SaveValue.Instance.IsLoading = false;
		}
		// The remove-ads button exists only in the demo build and only when ads are available. It
		// opens a launcher that offers two purchase paths.
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			disableAds = Instantiate(Resources.Load("Main/btnDisableAds", typeof(UIButton))) as UIButton;
			disableAds.name = "disableAds";
			disableAds.SetValueChangedDelegate(ChooseBuyProduct);
		}
		// FirstLoad is cleared at once, so the bottom banner is shown on the first main-screen
		// visit only.
		if(GlobalInstance.Instance.FirstLoad){
			GlobalInstance.Instance.FirstLoad = false;
			GlobalInstance.Instance.ShowBanner(TextAnchor.LowerCenter);
		}
		
		SaveValue.Instance.newGame();
		KatalogPrefab.showKatalog = false;
		// The game scene's music object has to be destroyed here when returning from a game, or it
		// would keep playing on top of the menu music.
		if(GlobalInstance.Instance.SCENEBEFORE == "PushTheBox - Game" && GameObject.Find("BGM-Game(Clone)") != null){
			Destroy(GameObject.Find("BGM-Game(Clone)"));
		}

		// "BGM-Main(Clone)" is the name Unity gives the instantiated prefab. Finding it means the
		// menu music survived an earlier visit, so it is reused instead of created again.
		if(GameObject.Find("BGM-Main(Clone)") == null){
			gameDataSaveLoad._DataLevel = null;
			if(SaveValue.Instance.TIME_NOW == null){
				SaveValue.Instance.TIME_NOW = Instantiate(Resources.Load("CountTime",typeof(GameObject)),new Vector3(0,0,0),Quaternion.identity) as GameObject;
				DontDestroyOnLoad (SaveValue.Instance.TIME_NOW);
			}
			
			BGM_Main = Instantiate(Resources.Load("main/BGM-Main",typeof(AudioSource)),new Vector3(0,0,0),Quaternion.identity) as AudioSource;
			GlobalInstance.Instance.KLIKBUTTON = Instantiate(Resources.Load("klikButton",typeof(AudioSource)),new Vector3(0,0,0),Quaternion.identity) as AudioSource;
			BGM_Main.Play();
			// Volume is scaled down from the saved setting: a MusicVolume of 1 gives about 0.6,
			// and 0.5 gives about 0.3.
			if(SaveValue.Instance.MUSIC)
				BGM_Main.volume = SaveValue.Instance.MusicVolume	/	1.67f;
			else 
				BGM_Main.volume = 0;
			DontDestroyOnLoad(BGM_Main);
			DontDestroyOnLoad(GlobalInstance.Instance.KLIKBUTTON);
		}else{
			BGM_Main = GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>();
			if(!BGM_Main.isPlaying){
				BGM_Main.Play();
			}
		}
		// The blur starts over the screen at z 500. Each branch in getReady fades it.
		blur = Instantiate(Resources.Load("option/blur",typeof(UIButtonMaxi)),new Vector3(0,0,500),Quaternion.identity) as UIButtonMaxi;

		getReady();
	}


	void Update(){
		// isDestroy is a one-shot flag. It is cleared before the fade starts, so the blur clears
		// only once per closed tips dialog.
		if(TipsDialog.isDestroy){
			TipsDialog.isDestroy = false;
			FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.3f, 0,null,focusToScreen);
		}
	}
	void getReady(){
	        // The social, rate and buy-full buttons are named to match the checks in klikLink,
	        // which routes them by name.
	        if(isAllowed){
	            facebook = Instantiate(Resources.Load("Main/facebook",typeof(UIButton))) as UIButton;
	            facebook.name = "facebook";
	            facebook.SetValueChangedDelegate(klikLink);
	            twitter = Instantiate(Resources.Load("Main/twitter",typeof(UIButton))) as UIButton;
	            twitter.name = "twitter";
	            twitter.SetValueChangedDelegate(klikLink);
	            google = Instantiate(Resources.Load("Main/google+",typeof(UIButton))) as UIButton;
	            google.name = "google+";
	            google.SetValueChangedDelegate(klikLink);
	            rateUs = Instantiate(Resources.Load("Main/rateUs",typeof(UIButton))) as UIButton;
	            rateUs.name = "rateUs";
	            rateUs.SetValueChangedDelegate(klikLink);
	            buyFull = Instantiate(Resources.Load("Main/buyFull",typeof(UIButton))) as UIButton;
	            buyFull.name = "buyFull";
	            buyFull.SetValueChangedDelegate(klikLink);
	        }
		Instantiate(Resources.Load("Main/Main-BG",typeof(exSprite)),new Vector3(0,0,900),Quaternion.identity);
		play = Instantiate(Resources.Load("Main/play",typeof(UIButtonMaxi)),new Vector3(300,-55,850),Quaternion.identity) as UIButtonMaxi;
		play.SetValueChangedDelegate(klikPlay);
		option = Instantiate(Resources.Load("Main/option",typeof(UIButtonMaxi)),new Vector3(300,-145,850),Quaternion.identity) as UIButtonMaxi;
		option.SetValueChangedDelegate(klikOption);
		if(isPC()){
			exit = Instantiate(Resources.Load("Main/exit",typeof(UIButton)),new Vector3(300,-300,850),Quaternion.identity) as UIButton;
			exit.SetValueChangedDelegate(klikExit);
			FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0,null,focusToScreen);
		}else{
			// The news marker is brought forward to z 799 when there is news. klikTombol treats
			// any z below 800 as raised and pushes it back to 1000.
			if(Katalog_Base.doUpdateNews)
                if(Katalog_Base.isAnyNewsUpdate())
				    newsUpdate.transform.position = new Vector3(newsUpdate.transform.position.x , newsUpdate.transform.position.y , 799);
			if(isIOS() || isAndroid() ){
				more = Instantiate(Resources.Load("Main/more",typeof(UIButtonMaxi)),new Vector3(300,-215,850),Quaternion.identity) as UIButtonMaxi;
				more.SetValueChangedDelegate(klikMore);	
				tombolNews.SetValueChangedDelegate(klikTombol);
				// Counts the played levels among the first 15. For example, with levels 0, 2, 3, 7
				// and 9 played the count is 5, which meets the threshold.
				int jumlahMain = 0;
				for(int i = 0; i<15; i++){
					if(SaveValue.Instance.SudahMain[i])
						jumlahMain++;
				}
				// The tips dialog appears only right after the logo scene. The blur then fades
				// just to 0.3 with no callback and stays in place until Update sees the dialog
				// close.
				if( jumlahMain >= 5 && GlobalInstance.Instance.SCENEBEFORE == "Logo - Maximize"){
					if(Katalog_Base.showTipsDialog){
						GameObject dialog = Instantiate(Resources.Load(TipsDialog.pathCommon+"Maximize_Tips"), new Vector3(0,150,480), Quaternion.identity) as GameObject;
						dialog.name = "Maximize_Tips";
						FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.3f), EZAnimation.linear, 0.7f, 0,null,null);
					}else{
						FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0,null,focusToScreen);
					}
				}else{
					FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0,null,focusToScreen);
				}
			}else{
				FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0,null,focusToScreen);
			}
		}
	}
	
	void klikLink(IUIObject obj){
		if(SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play();
		// The rate link depends on the platform and on whether this is the demo build, so each
		// build opens its own store page.
		if(obj.name == "rateUs"){
			if(isAndroid()){
				if(SaveValue.Instance.IN_DEMO)
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.PushTheBox_Free");
				else
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.PushTheBox");
			}else if(isIOS()){
				if(SaveValue.Instance.IN_DEMO)
					Application.OpenURL("https://itunes.apple.com/us/app/push-the-box-free/idYOUR_FREE_APP_ID?mt=8");
				else
					Application.OpenURL("https://itunes.apple.com/us/app/push-the-box/idYOUR_FULL_APP_ID?mt=8#");
			}
		}else if(obj.name == "facebook"){
			Application.OpenURL("http://www.facebook.com/example.games.studio");
		}else if(obj.name == "twitter"){
			Application.OpenURL("https://twitter.com/examplegames");
		}else if(obj.name == "google+"){
			Application.OpenURL("https://plus.google.com/000000000000000000000");
		}else if(obj.name == "buyFull"){
			// Time is frozen while the buy-full link is checked. waitChecking restores it before
			// opening any page.
			Time.timeScale = 0;
			StartCoroutine(waitChecking());
		}
		
	}
	
	IEnumerator waitChecking () {
		// Opens the configured buy link only if fetching it reports no error. Otherwise it falls
		// back to the full version's store page for the platform.
		WWW returnSQL = new WWW(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		yield return returnSQL;
		Time.timeScale = 1;
		if(returnSQL.error == null){
			Application.OpenURL(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		}else{
			if(isAndroid()){
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.PushTheBox");
			}else if(isIOS()){
				Application.OpenURL("https://itunes.apple.com/us/app/push-the-box/idYOUR_FULL_APP_ID?mt=8#");
			}
		}
		
	}

    void focusToScreen (EZAnimation anim){
		blur.transform.position = new Vector3(-3000,0,500);
	} 

	void klikPlay(IUIObject obj){
		if(SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play();
		// Removing the click delegate stops repeat taps from starting the press animation again.
		// The scene change happens in delayPlay once the animation ends.
		play.SetValueChangedDelegate(null);
		play.SetAnimCompleteDelegate(delayPlay);
		play.playAnimCode(0);
	}
	void delayPlay(SpriteBase spr){
		// Checks whether any level has been played, covering 15 slots in the demo and 100 in the
		// full build. A player with none goes to the opening animation; otherwise the level select
		// opens with MODE 2. The demo also hides the banner before the opening animation.
		play.SetAnimCompleteDelegate(null);
		bool sudahmain = false;
		if(SaveValue.Instance.IN_DEMO){
			for(int i = 0; i<15; i++){
				if( SaveValue.Instance.SudahMain[i]){
					sudahmain = true;
					break;
				}
			}
			if(!sudahmain){
				GlobalInstance.Instance.HideBanner();
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("AnimPembuka");
			}else{
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("InLevelSelect");
				GlobalInstance.Instance.MODE = 2;
			}
		}else{
			for(int i = 0; i<100; i++){
				if( SaveValue.Instance.SudahMain[i]){
					sudahmain = true;
					break;
				}
			}
			if(!sudahmain){
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("AnimPembuka");
			}else{
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("InLevelSelect");
				GlobalInstance.Instance.MODE = 2;
			}
		}
	}
	
	void klikOption(IUIObject obj){
		if(SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play();
		// Same press-then-change pattern as klikPlay, leading to the options screen.
		option.SetValueChangedDelegate(null);
		option.SetAnimCompleteDelegate(delayOption);
		option.playAnimCode(0);
	}
	void delayOption(SpriteBase spr){
		option.SetAnimCompleteDelegate(null);
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Option - Screen");

	}

	void klikExit(IUIObject obj){
		if(SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play();
		// Only the animation-complete delegate is set here. Both delegates are cleared in
		// delayExit just before the app quits.
		exit.SetAnimCompleteDelegate(delayExit);
	}
	void delayExit(SpriteBase spr){
		exit.SetValueChangedDelegate(null);
		exit.SetAnimCompleteDelegate(null);
		Application.Quit();
	}

	void klikMore(IUIObject obj){
		if(SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play();
		// Same pattern as klikPlay, leading to the catalog scene from delayMore.
		more.SetValueChangedDelegate(null);
		more.SetAnimCompleteDelegate(delayMore);
		more.playAnimCode(0);
	}
	void delayMore(SpriteBase spr){
		more.SetValueChangedDelegate(null);
		more.SetAnimCompleteDelegate(null);
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("KatalogScene");
	}


	void klikTombol(IUIObject obj){
		// The first tap after news arrives clears the news flag and resets the button frame. When
		// newsUpdate is set, it saves each product's date under the key ProductDate[i]. The loop
		// covers products flagged as news and stops at the first product that is not.
		if(Katalog_Base.doUpdateNews){
			Katalog_Base.doUpdateNews = false;
            tombolNews.gotoAndStop(0);
            if(Katalog_Base.newsUpdate){
                for(int i=0; i<Katalog_GameSaveLoad._StoreAppData.productList.Length; i++){
                    if(Katalog_GameSaveLoad._StoreAppData.productList[i].productNews){
                        PlayerPrefs.SetString("ProductDate["+i+"]",Katalog_GameSaveLoad._StoreAppData.productList[i].productDate);			
                    }else{
                        break;
                    }
                }
                Katalog_Base.newsUpdate = false;
            }
		}
		// Taps are ignored while a slide is running. Showing moves the button to y 316 and hiding
		// moves it to 443, both with a 0.5 s spring.
		if(enableKlik){
			showNews = !showNews;
			if(showNews){
				animNews = AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x, 316, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0f,null,moveFinished);
	            if(newsUpdate.transform.position.z < 800)
					newsUpdate.transform.position = new Vector3(newsUpdate.transform.position.x , newsUpdate.transform.position.y , 1000);
			}else{
				AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x, 443, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0f,null,moveFinished);
				// When hiding, the catalog is hidden and the connection-problem display is turned
				// on at the start of the slide. When showing, these wait until moveFinished.
				KatalogPrefab.showKatalog = false;
				Katalog_Base.hideConProblem(true);
			}
			enableKlik = false;
		}
	}
	public void moveFinished(EZAnimation obj){
		// Only the showing direction reveals the catalog, and only after the slide ends. Both
		// directions re-enable taps.
		if(showNews){
			animNews = null;
			KatalogPrefab.showKatalog = true;
			Katalog_Base.hideConProblem(false);
		}
		enableKlik = true;
	}
}
