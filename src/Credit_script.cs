/*
 * Shows the credits screen. It fills fourteen labels with localized text, then replays the panel's
 * bring-in transition again and again. Repeat is added as a temporary transition delegate and sets
 * urut to 1 when a transition ends. The next Update sees that value, resets it, adds Repeat again
 * and calls BringIn. A mouse press returns to Option - Screen, but only once isReady has been set
 * by two chained end-of-frame coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Credit_script : MonoBehaviour {
	
	public UIPanel panel;
	public List<SpriteText> arrLabel = new List<SpriteText>();
	
	int urut;
	bool isReady;
	
	void Start () {
		SetText();
		urut = 0;
		panel.AddTempTransitionDelegate(Repeat);
		panel.BringIn();
		StartCoroutine(delayReady1());
	}
	
	// Update is called once per frame
	void Update () {
		
		// isReady stays false until two end-of-frame waits have passed, so a press in the first
		// frames after Start is ignored; the timeScale check also ignores presses while time is
		// scaled.
		if(Input.GetMouseButtonDown(0) && Time.timeScale == 1 && isReady) {
			GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
			GlobalInstance.Instance.ChangeScene("Option - Screen");
		}
		
		switch(urut) {
		case 0:
			break;
			
		case 1:
			urut = 0;
			// Repeat is added again before each BringIn, which keeps the loop going.
			panel.AddTempTransitionDelegate(Repeat);
			panel.BringIn();
			break;
		}
	}
	
	void Repeat(UIPanelBase panel, EZTransition transition) {
		urut = 1;
	}
	
	IEnumerator delayReady1() {
		yield return new WaitForEndOfFrame();
		StartCoroutine(delayReady2());
	}
	
	IEnumerator delayReady2() {
		yield return new WaitForEndOfFrame();
		isReady = true;
	}
	
	/// <summary>
	/// arrLabel needs at least 14 entries, indices 0 to 13; a shorter list throws when the missing
	/// index is read.
	/// </summary>
	void SetText() {
		arrLabel[0].Text = TextManager.GetText("PRODUCER");
		arrLabel[1].Text = TextManager.GetText("EXECUTIVE_PRODUCER");
		arrLabel[2].Text = TextManager.GetText("CO-EXECUTIVE_PRODUCER");
		arrLabel[3].Text = TextManager.GetText("PRODUCTION_MANAGER");
		arrLabel[4].Text = TextManager.GetText("PROJECT_LEADER");
		arrLabel[5].Text = TextManager.GetText("GAME_CONCEPT&DESIGN");
		arrLabel[6].Text = TextManager.GetText("ARTIST");
		arrLabel[7].Text = TextManager.GetText("POST_PRODUCTION_MANAGER");
		arrLabel[8].Text = TextManager.GetText("LEAD_PROGRAMMER");
		arrLabel[9].Text = TextManager.GetText("PROGRAMMER");
		arrLabel[10].Text = TextManager.GetText("MUSIC_SFX");
		arrLabel[11].Text = TextManager.GetText("MARKETING");
		arrLabel[12].Text = TextManager.GetText("SPECIAL_THANKS");
		arrLabel[13].Text = TextManager.GetText("GOD_FAMILY_FRIENDS");		
	}
	
}
