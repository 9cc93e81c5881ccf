using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class resetGamePlay : MonoBehaviour {
	
	public Camera cam;
	
	public UIButtonMaxi check;
	private UIButtonMaxi blur;
	private UIButtonMaxi swine_box;
	private UIButtonMaxi back;
	
	private AnimatePosition animSwine_Box;
	public PackedSprite[] optionLine = new PackedSprite[3];
	
	/// <summary>
	/// Box waypoints: 64 units left of each line's x, plus 64 right of the last line, visited in
	/// index order.
	/// </summary>
	float[] jalurPos = new float[4];
	/// <summary>
	/// Frame each line was last set to, 1 for the line under the pointer; a line is set again only
	/// when its entry is 0 or it is hidden.
	/// </summary>
	int[] idxFrame = new int[3];
	
	Vector3 kursorPos;
	/// <summary>
	/// Stays 0 while waiting for input; after that it counts the legs started along jalurPos, and
	/// any nonzero value stops OnGUI from reading input.
	/// </summary>
	int idxJalurPos;
	/// <summary>
	/// True until the swine box is clicked; false lets OnGUI handle the drag.
	/// </summary>
	bool blhKlik;
	
	// Use this for initialization
	void Start () {
		blhKlik = true;
		idxFrame[0] = 0;
		idxFrame[1] = 0;
		idxFrame[2] = 0;
		
		optionLine[0].Hide(true); optionLine[1].Hide(true); optionLine[2].Hide(true);
		
		jalurPos[0] = optionLine[0].transform.position.x - 64;
		jalurPos[1] = optionLine[1].transform.position.x - 64;
		jalurPos[2] = optionLine[2].transform.position.x - 64;
		jalurPos[3] = optionLine[2].transform.position.x + 64;
		idxJalurPos = 0;
		
		getReady();
	}
	
	void OnGUI() {
		
		if (!blhKlik && idxJalurPos == 0) {
			
			// With no touch down the result is judged at once; because this runs on every OnGUI
			// call while armed, it also runs before any drag starts.
			if (Input.touchCount == 0) {
				checkInputEvent();
			}
			else {
				// Input.mousePosition is used as the pointer while a touch is down, and the check
				// sprite follows it at z 750.
				kursorPos = cam.ScreenToWorldPoint(Input.mousePosition);
				check.transform.position = new Vector3(kursorPos.x, kursorPos.y, 750);
				
				// Left of the first line, within its height band, hides all three lines and so
				// cancels the drag so far.
				if (kursorPos.x < optionLine[0].transform.position.x - 64) { 
					if (kursorPos.y > optionLine[0].transform.position.y - 64) { 
						if (kursorPos.y < optionLine[0].transform.position.y + 64) { 
							optionLine[0].Hide(true); optionLine[1].Hide(true); optionLine[2].Hide(true);
							return;
						}
					}
				}
				
				if (kursorPos.x > optionLine[0].transform.position.x - 64) { 
					if (kursorPos.x < optionLine[0].transform.position.x + 64) { 
						if (kursorPos.y > optionLine[0].transform.position.y - 64) { 
							if (kursorPos.y < optionLine[0].transform.position.y + 64) { 
								if (idxFrame[0] == 0 || optionLine[0].IsHidden()) {
									
									optionLine[0].PlayAnim(0); optionLine[0].StopAnim(); optionLine[0].SetCurFrame(1); idxFrame[0] = 1;
									optionLine[0].Hide(false);
									
									optionLine[1].Hide(true);
									optionLine[2].Hide(true);
								}
								return;
							}
						}
					}
				}
				
				if (kursorPos.x > optionLine[1].transform.position.x - 64) { 
					if (kursorPos.x < optionLine[1].transform.position.x + 64) { 
						if (kursorPos.y > optionLine[1].transform.position.y - 64) { 
							if (kursorPos.y < optionLine[1].transform.position.y + 64) { 
								if (idxFrame[1] == 0 || optionLine[1].IsHidden()) {
									
									optionLine[0].PlayAnim(0); optionLine[0].StopAnim(); optionLine[0].SetCurFrame(0); idxFrame[0] = 0;
									optionLine[0].Hide(false);
									optionLine[1].PlayAnim(0); optionLine[1].StopAnim(); optionLine[1].SetCurFrame(1); idxFrame[1] = 1;
									optionLine[1].Hide(false);
									
									optionLine[2].Hide(true);
								}
								return;
							}
						}
					}
				}
				
				if (kursorPos.x > optionLine[2].transform.position.x - 64) { 
					if (kursorPos.y > optionLine[2].transform.position.y - 64) { 
						if (kursorPos.y < optionLine[2].transform.position.y + 64) { 
							if (optionLine[2].IsHidden()) {

								optionLine[0].PlayAnim(0); optionLine[0].StopAnim(); optionLine[0].SetCurFrame(0); idxFrame[0] = 0;
								optionLine[0].Hide(false);
								optionLine[1].PlayAnim(0); optionLine[1].StopAnim();optionLine[1].SetCurFrame(0); idxFrame[1] = 0;
								optionLine[1].Hide(false);
								optionLine[2].PlayAnim(0); optionLine[2].StopAnim(); optionLine[2].SetCurFrame(1); idxFrame[2] = 1;
								optionLine[2].Hide(false);

							}
						}
					}
				}
			}
		}
	}
	
	void getReady() {
		
		Instantiate(Resources.Load("option/Option-BG", typeof(exSprite)), new Vector3(0,0,900), Quaternion.identity);
		
		blur = Instantiate(Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3(0,0,750), Quaternion.identity) as UIButtonMaxi;
		back = Instantiate(Resources.Load("option/back", typeof(UIButtonMaxi)), new Vector3(-400, 300, 800), Quaternion.identity) as UIButtonMaxi;
		swine_box = Instantiate(Resources.Load("option/Swine", typeof(UIButtonMaxi)), new Vector3(-325, -150, 800), Quaternion.identity) as UIButtonMaxi;
		swine_box.transform.eulerAngles = new Vector3(0, 0, 90);
		swine_box.SetValueChangedDelegate(klikSwine_Box);

		if (this != null) {
			StartCoroutine(delayDisplay());
		}

	}
	
	IEnumerator delayDisplay() {
		yield return new WaitForEndOfFrame();
		blur.transform.position = new Vector3(0,0,850);
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.5f), EZAnimation.linear, 0, 0);
		
		StartCoroutine(delayDelegate());
	}
	
	IEnumerator delayDelegate() {
		yield return new WaitForEndOfFrame();
		back.SetValueChangedDelegate(klikBack);
	}
	
	void klikSwine_Box(IUIObject obj) {
		if (blhKlik) blhKlik = false;
	}
	
	void checkInputEvent() {
		
		if (optionLine[2].IsHidden()) {
			optionLine[0].Hide(true); optionLine[1].Hide(true);
			blhKlik = true;
		}
		else {
			if (!swine_box.IsAnimating()) {

				swine_box.playAnimCode("jalan");
				
				// First leg, to jalurPos[0]; idxJalurPos becomes 1, which turns off input
				// handling, and OnTheWay starts each later leg.
				animSwine_Box = AnimatePosition.Do(swine_box.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(jalurPos[idxJalurPos], -150, 800), EZAnimation.linear, 0.7f, 0, null, OnTheWay);
				idxJalurPos++;
			}
		}
		
		check.transform.position = new Vector3(check.transform.position.x, check.transform.position.y, 850);
		
	}
	
	void OnTheWay(EZAnimation anim) {
		
		if (idxJalurPos < 4) {
			
			if (this != null) {
				animSwine_Box = AnimatePosition.Do(swine_box.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(jalurPos[idxJalurPos], -150, 800), EZAnimation.linear, 0.7f, 0, null, OnTheWay);
				FadeSprite.Do(optionLine[idxJalurPos-1], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.6f, 0);
				idxJalurPos++;
			}
			
	    }
		else {
			
			if (this != null) {
				animSwine_Box.End();
				swine_box.StopAnim();
				
				// Reached only when idxJalurPos is 4, after all four legs; the flag is set before
				// the data reset runs.
				SaveValue.Instance.RESETGAME = true;
				gameDataSaveLoad.resetGameData();
				
				GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
				GlobalInstance.Instance.ChangeScene("Option - Screen");
			}
		
		}
	}
	
	void klikBack(IUIObject obj) {
		if (SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play();
		// Removing the handler first stops repeated clicks; the scene change waits for delayBack
		// when animation 0 completes.
		back.SetValueChangedDelegate(null);
		back.SetAnimCompleteDelegate(delayBack);
		back.playAnimCode(0);
	}
	
	void delayBack(SpriteBase spr) {
		back.SetAnimCompleteDelegate(null);
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Option - Screen");
	}
	
}
