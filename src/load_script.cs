/*
 * Shows a loading screen for one frame and then loads the scene named in
 * GlobalInstance.SCENEAFTER. It moves the persistent side sprites created in the logo scene to x
 * ±632 at normal scale. Those sprites must exist. Once the new scene is requested, it frees memory
 * and clears IsLoading.
 */
using UnityEngine;
using System.Collections;

public class load_script : MonoBehaviour {
	

	
	void Start () {
		Resources.UnloadUnusedAssets();
		exSprite addLeft = GameObject.Find ("addLeft").GetComponent<exSprite>();
		exSprite addRight = GameObject.Find ("addRight").GetComponent<exSprite>();
		addLeft.transform.position = new Vector3(-632,0,750);
		addRight.transform.position = new Vector3(632,0,750);
		addLeft.transform.localScale = new Vector3 (1, 1, 1);
		addRight.transform.localScale = new Vector3 (1, 1, 1);
		Instantiate(Resources.Load("loading/BG",typeof(exSprite)),new Vector3(0,0,900),Quaternion.identity);
		Instantiate(Resources.Load("loading/loadingText",typeof(UIButton)),new Vector3(0,-250,850),Quaternion.identity);
		if(this != null)
			StartCoroutine(changeScene());
	}
	void Update () {
		
	}

	IEnumerator changeScene(){
		// Waiting for the end of the frame lets the loading background and text draw once before
		// the blocking load starts.
		yield return new WaitForEndOfFrame();
		Application.LoadLevel(GlobalInstance.Instance.SCENEAFTER);
		System.GC.Collect(); 
		Resources.UnloadUnusedAssets();
		SaveValue.Instance.IsLoading = false;
		yield return null;
	}
}
