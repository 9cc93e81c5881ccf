/*
 * Pause menu, level controls and zoom for the game scene, as one part of Main_Script.
 * klikMenuAtGame stops time and builds a pause panel, latarBata, at the camera's spot with the
 * best score and four buttons. Each button first plays its press animation and acts only when that
 * animation completes: continue tears the panel down and brings back camera and sound, skip moves
 * on a level, and select-level and main menu leave through the Loading scene. Zooming out saves
 * the camera spot and widens the view, and a tap or release zooms back in.
 */
using UnityEngine;
using System.Collections;

public partial class Main_Script : MonoBehaviour {

	/// <summary>
	/// Waits until the frame ends, then acts only if the game scene is still the one loaded.
	/// </summary>
	IEnumerator delayReady()
	{
		yield return new WaitForEndOfFrame();

		if(Application.loadedLevelName == "PushTheBox - Game")
		{
			if(isStopped)
			{
				isStopped = false;
			}
			gamePlayReady();
		}
	}

	/// <summary>
	/// In mode 2 the camera is centred on swine and Camera_script is set to follow it. In every
	/// mode blur2 then fades to clear over 1.5 seconds, and overBlur runs when the fade ends.
	/// </summary>
	IEnumerator delayCheckCam()
	{
		yield return new WaitForEndOfFrame();

		if(Application.loadedLevelName == "PushTheBox - Game")
		{
			if(gameMode == 2)
			{
				cam.transform.position = new Vector3(swine.transform.position.x, swine.transform.position.y, 0);
				cam.GetComponent<Camera_script>().permission = true;
				cam.GetComponent<Camera_script>().once = true;
				cam.GetComponent<Camera_script>().checkToMove();
			}
		}

		FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 1.5f, 0, null, overBlur);
	}

	/// <summary>
	/// Acts only when no level change is pending, the level is the last one played and the opening
	/// blur has ended.
	/// </summary>
	void klikMenuAtGame(IUIObject obj)
	{
		if(!next)
		{
			if(SaveValue.Instance.LastLevelPlay == level)
			{
				if(isEndBlur)
				{
					GlobalInstance.Instance.ShowBanner(TextAnchor.UpperCenter);

					if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
					SC.PauseGame();
					Time.timeScale = 0;
					// Moves the UI camera far to the left while the panel is up; delayContinue
					// puts it back at the origin.
					UIcam.transform.position = new Vector3(-3000, 0, 0);

					// In mode 1 the panel sits at the origin. In mode 2 it sits at the current
					// camera spot, after leaving any zoom (384 is the normal view size) and
					// stopping the camera from following.
					if(gameMode == 1)
					{
						saveCamX = 0;
						saveCamY = 0;
					}
					else if(gameMode == 2)
					{
						if(isZooming)
						{
							isZooming = false;
							zoomWithKeyDown = false;
							cam.orthographicSize = 384;
						}
						
						cam.GetComponent<Camera_script>().permission = false;
						saveCamX = cam.transform.position.x;
						saveCamY = cam.transform.position.y;
						cam.transform.position = new Vector3(saveCamX, saveCamY, 0);
					}

					// The panel background depends on mode and jenisLatar: Set1 to Set3 in mode 1,
					// Set4 or Set5 in mode 2. Any other value keeps the previous tmpTeks.
					if(gameMode == 1)
					{
						if(jenisLatar == 1)tmpTeks = "Set1";
						else if(jenisLatar == 2)tmpTeks = "Set2";
						else if(jenisLatar == 3)tmpTeks = "Set3";
					}
					else if(gameMode == 2)
					{
						if(jenisLatar == 1)tmpTeks = "Set4";
						else if(jenisLatar == 2)tmpTeks = "Set5";
					}

					// latarBata is the parent of every panel item below, so destroying it removes
					// the whole panel at once.
					latarBata = Instantiate(Resources.Load("select-level/" + tmpTeks, typeof(exSprite)), new Vector3(saveCamX, saveCamY, 490), Quaternion.identity) as exSprite;

					// The label is shifted by the size of the score: 115 for 0, 80 below 1000, 55
					// from 1000 up. A score of 1500 with the camera at x 100 puts it at x 155.
					// Scores are indexed by level - 1.
					if(SaveValue.Instance.Score[level - 1] == 0)
					{
						bestScoreText = Instantiate(Resources.Load("other/text40", typeof(SpriteText)), new Vector3(115 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}
					else if(SaveValue.Instance.Score[level - 1] < 1000)
					{
						bestScoreText = Instantiate(Resources.Load("other/text40", typeof(SpriteText)), new Vector3(80 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}
					else
					{
						bestScoreText = Instantiate(Resources.Load("other/text40", typeof(SpriteText)), new Vector3(55 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}

					bestScoreText.Text = TextManager.GetText("BEST_SCORE", true) + " :";
					bestScoreText.SetCharacterSize(40);
					bestScoreText.Anchor = SpriteText.Anchor_Pos.Middle_Right;
					bestScoreText.transform.parent = latarBata.transform;

					// The number uses the same three ranges and sits 20 to the right of the label
					// in each case.
					if(SaveValue.Instance.Score[level - 1] == 0)
					{
						scoreTeks = Instantiate(Resources.Load("other/text70", typeof(SpriteText)), new Vector3(135 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}
					else if(SaveValue.Instance.Score[level - 1] < 1000)
					{
						scoreTeks = Instantiate(Resources.Load("other/text70", typeof(SpriteText)), new Vector3(100 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}
					else
					{
						scoreTeks = Instantiate(Resources.Load("other/text70", typeof(SpriteText)), new Vector3(75 + saveCamX, 200 + saveCamY, 450), Quaternion.identity) as SpriteText;
					}

					scoreTeks.SetCharacterSize(60);
					scoreTeks.Text = SaveValue.Instance.Score[level - 1] + "";
					scoreTeks.transform.parent = latarBata.transform;

					// The side pieces are pulled in to ±632 at scale 1 around the panel; continue
					// and skip put them back at ±887 and scale 1.5.
					if(gameMode == 2)
					{
						addLeft.transform.position = new Vector3(-632 + saveCamX, saveCamY, 450);
						addRight.transform.position = new Vector3(632 + saveCamX, saveCamY, 450);
						addLeft.transform.localScale = new Vector3(1, 1, 1);
						addRight.transform.localScale = new Vector3(1, 1, 1);
					}

					// Buttons are stacked 100 apart from y +100 down to -200 at z 1000;
					// delayButtonView moves them to z 450 a frame later.
					continueBut = Instantiate(Resources.Load("other/continueBut", typeof(UIButtonMaxi)), new Vector3(saveCamX, 100 + saveCamY, 1000), Quaternion.identity) as UIButtonMaxi;
					continueBut.SetValueChangedDelegate(continueGame);
					continueBut.transform.parent = latarBata.transform;

					// Skip gets its delegate only below. In the demo the next level must be within
					// MaxFreeLevel: with 15, level 14 may skip and level 15 is shown on frame 2
					// with no delegate. In the full version only level 100 cannot skip.
					skipLevelBut = Instantiate(Resources.Load("other/skipLevelBut", typeof(UIButtonMaxi)), new Vector3(saveCamX, saveCamY, 1000), Quaternion.identity) as UIButtonMaxi;
					skipLevelBut.transform.parent = latarBata.transform;

					selectLevelBut = Instantiate(Resources.Load("other/selectLevelBut", typeof(UIButtonMaxi)), new Vector3(saveCamX, -100 + saveCamY, 1000), Quaternion.identity) as UIButtonMaxi;
					selectLevelBut.SetValueChangedDelegate(selectLevel);
					selectLevelBut.transform.parent = latarBata.transform;
					
					buttonMenu = Instantiate(Resources.Load("other/mainMenuBut", typeof(UIButtonMaxi)), new Vector3(saveCamX, -200 + saveCamY, 1000), Quaternion.identity) as UIButtonMaxi;
					buttonMenu.SetValueChangedDelegate(ToMainMenu);
					buttonMenu.transform.parent = latarBata.transform;

					if(SaveValue.Instance.IN_DEMO)
					{
						if(level + 1 <= GlobalInstance.Instance.MaxFreeLevel)
						{
							skipLevelBut.SetValueChangedDelegate(skipNowLevel);
						}
						else
						{
							skipLevelBut.gotoAndStop(2);
						}
					}
					else
					{
						if(level == 100)
						{
							skipLevelBut.gotoAndStop(2);
						}
						else
						{
							skipLevelBut.SetValueChangedDelegate(skipNowLevel);
						}
					}

					// Unity's null check is false once this component is destroyed, so no
					// coroutine is started on a dead object.
					if(this != null)
					{
						StartCoroutine(delayButtonView());
					}

					// A sounding alert is paused and remembered, and the music comes up to
					// MusicVolume / 1.67; a volume of 1 gives about 0.6.
					if(Enemy_Alert != null)
					{
						if(Enemy_Alert.isPlaying && Enemy_Alert.volume > 0)
						{
							holdEnemyAlert = true;
							Enemy_Alert.Pause();
							BGM_Game.volume = SaveValue.Instance.MusicVolume / 1.67f;
						}
					}
				}
			}
		}
	}

	IEnumerator delayButtonView()
	{
		yield return new WaitForEndOfFrame();

		// Only depth changes; x and y stay where the panel put them.
		continueBut.transform.position = new Vector3(continueBut.transform.position.x, continueBut.transform.position.y, 450);
		skipLevelBut.transform.position = new Vector3(skipLevelBut.transform.position.x, skipLevelBut.transform.position.y, 450);
		selectLevelBut.transform.position = new Vector3(selectLevelBut.transform.position.x, selectLevelBut.transform.position.y, 450);
		buttonMenu.transform.position = new Vector3(buttonMenu.transform.position.x, buttonMenu.transform.position.y, 450);
	}

	void continueGame(IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner();
		if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
		Time.timeScale = 1;
		// Clearing the delegate makes further clicks do nothing during the press animation;
		// delayContinue runs once it completes.
		continueBut.SetValueChangedDelegate(null);
		continueBut.SetAnimCompleteDelegate(delayContinue);
		continueBut.playAnimCode(0);
	}

	void delayContinue(SpriteBase spr)
	{
		// The anim delegate is cleared first, so this runs once per press.
		continueBut.SetAnimCompleteDelegate(null);
		Destroy(latarBata.gameObject);

		if(gameMode == 2)
		{
			addLeft.transform.position = new Vector3(-887, 0, 750);
			addRight.transform.position = new Vector3(887, 0, 750);
			addLeft.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			addRight.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		}

		UIcam.transform.position = new Vector3(0, 0, 0);
		cam.transform.position = new Vector3(saveCamX, saveCamY, 0);

		// Follow restarts repeating every 0.001 s with once true, and delayZoomInCheck sets once
		// to false a frame later.
		if(gameMode == 2)
		{
			if(Application.loadedLevelName == "PushTheBox - Game")
			{
				cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");

				cam.GetComponent<Camera_script>().permission = true;
				cam.GetComponent<Camera_script>().once = true;
				cam.GetComponent<Camera_script>().InvokeRepeating("checkToMove", 0, 0.001f);
				StartCoroutine(delayZoomInCheck());
			}
		}

		SC.ContinueGame();

		// The alert resumes only when music is on; the background music is muted while it sounds.
		if(holdEnemyAlert)
		{
			holdEnemyAlert = false;

			if(SaveValue.Instance.MUSIC)
			{
				BGM_Game.volume = 0;
				Enemy_Alert.Play();
			}
		}
	}

	void skipNowLevel(IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner();

		if(gameMode == 2)
		{
			addLeft.transform.position = new Vector3(-887, 0, 750);
			addRight.transform.position = new Vector3(887, 0, 750);
			addLeft.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			addRight.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		}

		if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
		Time.timeScale = 1;
		skipLevelBut.SetValueChangedDelegate(null);
		skipLevelBut.SetAnimCompleteDelegate(delaySkipLevel);
		skipLevelBut.playAnimCode(0);
	}

	void delaySkipLevel(SpriteBase spr)
	{
		skipLevelBut.SetAnimCompleteDelegate(null);
		StartCoroutine(DelayToSkipLevel());
	}

	/// <summary>
	/// After 0.1 s the panel is removed, the moving pieces are parked at x -2000 with their z kept,
	/// the game is stopped, level goes up by one and reset() rebuilds before unused assets are
	/// freed.
	/// </summary>
	IEnumerator DelayToSkipLevel()
	{
		yield return new WaitForSeconds(0.1f);

		Destroy(latarBata.gameObject);

		if(animSwine != null)
		{
			animSwine.Stop();
		}

		cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");
		swine.transform.position = new Vector3(-2000, 0, swine.transform.position.z);
		door.transform.position = new Vector3(-2000, 0, door.transform.position.z);
		doorLever.transform.position = new Vector3(-2000, 0, doorLever.transform.position.z);
		laserLever.transform.position = new Vector3(-2000, 0, laserLever.transform.position.z);
		UIcam.transform.position = new Vector3(-3000, 0, 0);
		cam.transform.position = new Vector3(0, 0, 0);
		SC.StopGame();
		level++;
		reset();
		Resources.UnloadUnusedAssets();

		if(this != null)
		{
			StartCoroutine(delayCleanMemory());
		}
		
		blhKlik = false;
	}

	/// <summary>
	/// In the demo with ads enabled this never loads the level itself: it calls
	/// DismissInterstitialAd straight away when offline or no ad is ready, and otherwise shows the
	/// interstitial. Elsewhere, passing level 100 goes to level select, and any lower level is
	/// loaded at once.
	/// </summary>
	IEnumerator delayCleanMemory()
	{
		yield return new WaitForEndOfFrame();

		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable)
		{
			if(Application.internetReachability == NetworkReachability.NotReachable || !GlobalInstance.Instance.IsInterstitialReady)
			{
				DismissInterstitialAd();
			}
			else
			{
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
			}
		}
		else
		{
			if(level > 100)
			{
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("InLevelSelect");
			}
			else
			{
				loadGame();
			}
		}
	}

	void selectLevel(IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner();
		if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
		Time.timeScale = 1;
		selectLevelBut.SetValueChangedDelegate(null);
		selectLevelBut.SetAnimCompleteDelegate(delaySelectLevelGame);
		selectLevelBut.playAnimCode(0);
	}

	void delaySelectLevelGame(SpriteBase spr)
	{
		// MODE and SCENEBEFORE tell the level select screen which mode and scene it came from.
		GlobalInstance.Instance.MODE = gameMode;
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("InLevelSelect");
	}

	void ToMainMenu(IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner();
		if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
		Time.timeScale = 1;
		buttonMenu.SetValueChangedDelegate(null);
		buttonMenu.SetAnimCompleteDelegate(delayToMainMenu);
		buttonMenu.playAnimCode(0);
	}

	void delayToMainMenu(SpriteBase spr)
	{
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Main - Screen");
	}

	/// <summary>
	/// Same guards as the pause menu; it reloads the game scene through Loading for the current
	/// level.
	/// </summary>
	void klikRefresh(IUIObject obj)
	{
		if(!next)
		{
			if(SaveValue.Instance.LastLevelPlay == level)
			{
				if(isEndBlur)
				{
					if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
					GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
					GlobalInstance.Instance.ChangeScene("PushTheBox - Game");
					GlobalInstance.Instance.LEVELSELECTED = level;
				}
			}
		}
	}

	/// <summary>
	/// Pointer handler: a tap or release while zoomed out by touch, not by key, zooms back in.
	/// Nothing happens while a level change is pending.
	/// </summary>
	void checkInput(ref POINTER_INFO ptr)
	{
		if(!next)
		{
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
			{
				if(isZooming && !zoomWithKeyDown)
				{
					zoomIn();
				}
			}
		}
	}

	void klikZooming(IUIObject obj)
	{
		if(!isZooming && isEndBlur && !zoomWithKeyDown)
		{
			if(SaveValue.Instance.SOUND)GlobalInstance.Instance.KLIKBUTTON.Play();
			zoomOut();
		}
	}

	/// <summary>
	/// Restores the normal view size of 384 at the saved camera spot. In mode 2 on the game scene
	/// the camera goes instead to lastSavePos, swine's position at zoom-out, and following
	/// restarts.
	/// </summary>
	void zoomIn()
	{
		isZooming = false;
		cam.transform.position = new Vector3(saveCamX, saveCamY, 0);
		cam.orthographicSize = 384;

		if(gameMode == 2)
		{
			if(Application.loadedLevelName == "PushTheBox - Game")
			{
				cam.transform.position = lastSavePos;

				cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");

				cam.GetComponent<Camera_script>().permission = true;
				cam.GetComponent<Camera_script>().once = true;
				cam.GetComponent<Camera_script>().InvokeRepeating("checkToMove", 0, 0.001f);
				StartCoroutine(delayZoomInCheck());
			}
		}
	}

	IEnumerator delayZoomInCheck()
	{
		yield return new WaitForEndOfFrame();
		cam.GetComponent<Camera_script>().permission = true;
		cam.GetComponent<Camera_script>().once = false;
		cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");
		cam.GetComponent<Camera_script>().InvokeRepeating("checkToMove", 0, 0.001f);
	}

	/// <summary>
	/// Records swine's position and the camera spot, then centres the camera at the origin with the
	/// wider size 575.
	/// </summary>
	void zoomOut()
	{
		cam.GetComponent<Camera_script>().once = true;
		lastSavePos = swine.transform.position;

		isZooming = true;
		saveCamX = cam.transform.position.x;
		saveCamY = cam.transform.position.y;
		cam.transform.position = new Vector3(0, 0, 0);
		cam.orthographicSize = 575;
	}

	/// <summary>
	/// Toggles rotate mode, frame 1 for on and 0 for off, only before play starts and outside
	/// patrol mode.
	/// </summary>
	void rotateItem(IUIObject obj)
	{
		if(!startPlay)
		{
			if(!modePatroli)
			{
				if(!modeRotate)
				{
					rotate.gotoAndStop(1);
					modeRotate = true;
				}
				else
				{
					rotate.gotoAndStop(0);
					modeRotate = false;
				}
			}
		}
	}
}
