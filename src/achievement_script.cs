/*
 * Builds the achievements screen. Start fills 25 localized titles (judul) and descriptions
 * (keterangan). getReady then creates a background, a header item, a back button and one list item
 * per achievement, and adds them to scrollList in that order. An unlocked achievement, per
 * SaveValue.Instance.ACHIEVEMENT, shows frame i+1 on its icon, and rows alternate in alpha. Two
 * chained end-of-frame coroutines first move the list to z 800 and then attach the back handler.
 * The back handler plays the button's animation and changes to Option - Screen when it completes.
 */
using UnityEngine;
using System.Collections;

public class achievement_script : MonoBehaviour {
	
	public GameObject itemsParent;
	public UIScrollList scrollList;
	
	private AnimatePosition objMove;
	private UIButtonMaxi back;
	private SpriteText title;
	
	/// <summary>
	/// Slot 0 holds the header and slots 1 to 25 the achievements, so achievement i is stored at
	/// i+1.
	/// </summary>
	private UIListItem[] listItem = new UIListItem[26];
	private Vector3 inputPos;
	
	/// <summary>
	/// Indexed by achievement number 0 to 24, in parallel with keterangan and
	/// SaveValue.Instance.ACHIEVEMENT.
	/// </summary>
	private string[] judul = new string[25];
	private string[] keterangan = new string[25];
	
	void Start () {
		
		judul[0] = TextManager.GetText("MEET_OIN_OINK");
		judul[1] = TextManager.GetText("SAVE_THE_HOSTAGES");
		judul[2] = TextManager.GetText("TRAP_THE_GUARD");
		judul[3] = TextManager.GetText("THE_EXPERT");
		judul[4] = TextManager.GetText("INVISIBLE_OIN_OINK");
		judul[5] = TextManager.GetText("BEST_SCORER");
		judul[6] = TextManager.GetText("30_MINUTES");
		judul[7] = TextManager.GetText("CLEAR_ALL_LEVEL");
		judul[8] = TextManager.GetText("ONE_DRAG");
		judul[9] = TextManager.GetText("BARN");
		judul[10] = TextManager.GetText("WAREHOUSE");
		judul[11] = TextManager.GetText("ABANDONED_WAREHOUSE");
		judul[12] = TextManager.GetText("BASEMENT");
		judul[13] = TextManager.GetText("THE_DUNGEON");
		judul[14] = TextManager.GetText("CAUGHT_IN_ACT");
		judul[15] = TextManager.GetText("SPIKE_TRAP");
		judul[16] = TextManager.GetText("BACON");
		judul[17] = TextManager.GetText("LEFT_BEHIND");
		judul[18] = TextManager.GetText("TELEPORT");
		judul[19] = TextManager.GetText("HIDE_AND_SEEK");
		judul[20] = TextManager.GetText("THE_CAMERA");
		judul[21] = TextManager.GetText("TURN_OFF_LASER");
		judul[22] = TextManager.GetText("TREADMILL");
		judul[23] = TextManager.GetText("BOMB_BOX");
		judul[24] = TextManager.GetText("PUSH_THE_BOX");
		
		keterangan[0] = TextManager.GetText("PLAY_FIRST_LEVEL");
		keterangan[1] = TextManager.GetText("SAVE_ALL_HOSTAGES_5_LEVEL");
		keterangan[2] = TextManager.GetText("BLOCK_5_GUARD");
		keterangan[3] = TextManager.GetText("SAVE_ALL_HOSTAGES_ALL_LEVEL");
		keterangan[4] = TextManager.GetText("PASS_5_LEVEL_WITHOUT_NOTICED_GUARD");
		keterangan[5] = TextManager.GetText("MAKE_HIGHSCORE_5_LEVEL");
		keterangan[6] = TextManager.GetText("PLAY_FOR_30_MINUTES");
		keterangan[7] = TextManager.GetText("PLAY_ALL_LEVEL");
		keterangan[8] = TextManager.GetText("COMPLETE_LEVEL_ONE_DRAG");
		keterangan[9] = TextManager.GetText("CLEAR_LEVEL_1-12");
		keterangan[10] = TextManager.GetText("CLEAR_LEVEL_13-36");
		keterangan[11] = TextManager.GetText("CLEAR_LEVEL_37-60");
		keterangan[12] = TextManager.GetText("CLEAR_LEVEL_61-80");
		keterangan[13] = TextManager.GetText("CLEAR_LEVEL_81-100");
		keterangan[14] = TextManager.GetText("CAUGHT_BY_GUARD_5_TIMES");
		keterangan[15] = TextManager.GetText("STUCK_BY_TRAP_10_TIMES");
		keterangan[16] = TextManager.GetText("BURNT_5_TIMES");
		keterangan[17] = TextManager.GetText("DO_NOT_SAVE_ANY_PRISONER");
		keterangan[18] = TextManager.GetText("FIRST_USING_TELEPORT");
		keterangan[19] = TextManager.GetText("HIDE_IN_CARDBOX_20_TIMES");
		keterangan[20] = TextManager.GetText("DO_NOT_CAUGHT_BY_CAMERA_5_TIMES");
		keterangan[21] = TextManager.GetText("TURN_OFF_LASER_10_TIMES");
		keterangan[22] = TextManager.GetText("WALKING_AGAINST_ESCALATOR_20_TIMES");
		keterangan[23] = TextManager.GetText("BLOW_UP_5_BOMB_BOX");
		keterangan[24] = TextManager.GetText("PUSH_200_WOOD_BOX");
		
		getReady();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void getReady() {
		
		// Opening this screen clears the new-achievement flag.
		if (SaveValue.Instance.GotNewAch) {
			SaveValue.Instance.GotNewAch = false;
		}
		
		Instantiate(Resources.Load("Achievement/Ach-BG", typeof(exSprite)));
		
		listItem[0] = Instantiate(Resources.Load("Achievement/listItem1", typeof(UIListItem))) as UIListItem;
		listItem[0].name = "Achievement0";
		UIButton[] tempListItemOn = listItem[0].GetComponentsInChildren<UIButton>();
		// The loop starts at 1, so the first UIButton found in the header keeps its color; each
		// later one is set to 0.55 alpha instantly, because the duration is 0.
		for (int i = 1; i < tempListItemOn.Length; i++) {
			FadeSprite.Do(tempListItemOn[i], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.55f), EZAnimation.linear, 0, 0);
		}
		SpriteText[] tempListText = listItem[0].GetComponentsInChildren<SpriteText>();
		tempListText[0].Text = TextManager.GetText("ACHIEVEMENT");
		
		scrollList.AddItem(listItem[0]);
		
		back = Instantiate(Resources.Load("Achievement/back", typeof(UIButtonMaxi))) as UIButtonMaxi;
		
		for (int i = 0; i < 25; i++) {
			
			// Each item is created at z 1000, with the same prefab every time, before it is added
			// to the list.
			listItem[i+1] = Instantiate(Resources.Load("Achievement/listItem2", typeof(UIListItem)), new Vector3(0,0,1000), Quaternion.identity) as UIListItem;
			listItem[i+1].name = "Achievement" + (i+1);
			UIButtonMaxi[] tempButtonMaxi = listItem[i+1].GetComponentsInChildren<UIButtonMaxi>();
			
			// An unlocked achievement i stops its first UIButtonMaxi on frame i+1, for example
			// achievement 0 on frame 1; a locked one keeps the prefab's frame.
			if (SaveValue.Instance.ACHIEVEMENT[i]) {
				tempButtonMaxi[0].gotoAndStop(i+1);
			}
			
			UIButton[] tempItemButtons = listItem[i+1].GetComponentsInChildren<UIButton>();
			// The third UIButton of each row gets 0.7 alpha on even i and 0.55 on odd i, so
			// achievement 0 gets 0.7 and achievement 1 gets 0.55.
			if (i%2==0) {
				FadeSprite.Do(tempItemButtons[2], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.7f), EZAnimation.linear, 0, 0);
			}
			else {
				FadeSprite.Do(tempItemButtons[2], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.55f), EZAnimation.linear, 0, 0);
			}
			
			SpriteText[] tempItemText = listItem[i+1].GetComponentsInChildren<SpriteText>();
			
			// The first SpriteText child gets the description at character size 25 and the second
			// gets the title, so this relies on the prefab's child order.
			tempItemText[0].SetCharacterSize(25);
			tempItemText[0].Text = keterangan[i];
			tempItemText[1].Text = judul[i];
			
			scrollList.AddItem(listItem[i+1]);			
		}
		
		// The Unity null check skips the coroutine if this component has already been destroyed.
		if (this != null) {
			StartCoroutine(delayDisplay());
		}
	}
	
	IEnumerator delayDisplay() {
		yield return new WaitForEndOfFrame();
		// Runs one frame after all items are added; only z changes, to 800.
		scrollList.transform.position = new Vector3(scrollList.transform.position.x, scrollList.transform.position.y, 800);
		StartCoroutine(delayDelegate());
	}
	
	IEnumerator delayDelegate() {
		yield return new WaitForEndOfFrame();
		// The handler is attached one frame later still, so the back button does not respond
		// during setup.
		back.SetValueChangedDelegate(klikBack);
	}
	
	void klikBack(IUIObject obj) {
		if (SaveValue.Instance.SOUND) GlobalInstance.Instance.KLIKBUTTON.Play();
		// Removing the handler before the animation plays stops repeated clicks from restarting
		// it; the scene change waits for delayBack when animation 0 completes.
		back.SetValueChangedDelegate(null);
		back.SetAnimCompleteDelegate(delayBack);
		back.playAnimCode(0);
	}
	
	void delayBack(SpriteBase spr) {
		// Unhooking keeps delayBack from running again before the scene is replaced.
		back.SetAnimCompleteDelegate(null);
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Option - Screen");
	}
	
}
