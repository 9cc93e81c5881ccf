/*
 * Shows a publisher logo image full-screen, fading it in and then out before loading the logo
 * scene. Start reads the image from the platform's streaming-assets path and sets it as the
 * sprite's texture. OnGUI draws it every GUI event tinted by alphaFadeValue, but advances the
 * sequence state only on Repaint events. The states run in order: 0 starts a 2 s standby, 10 fades
 * in, 100 waits for FadeOut after waitingTime, 150 fades out, and 300 loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class publisher_script : MonoBehaviour {
	
	public exSprite logoPublisher;
	Texture2D getTexture;
	private float fadeTime = 2.0F;
	private float waitingTime = 3.0F;
	private float alphaFadeValue = 0.0F;
	private int sequence;
	
	IEnumerator Start () {
		WWW www;
		// Android reads streaming assets from inside the package through a jar:file URL. Other
		// platforms read the Raw folder from disk.
		if(Application.platform == RuntimePlatform.Android)
			www = new WWW("jar:file://"+Application.dataPath+"/StreamingAssets/LogoPublisher/logo_pellara.jpg");
		else
		{
			if (System.IO.File.Exists(Application.dataPath+"/Raw/LogoPublisher/logo_pellara.jpg"))
			{
				Debug.Log("file ditemukan");
			}
			www = new WWW("file://"+Application.dataPath+"/Raw/LogoPublisher/logo_pellara.jpg");
		}
		logoPublisher.transform.localScale = new Vector3(0,0,1);
		sequence = 0;	
		yield return www;
		getTexture = www.texture;
		logoPublisher.renderer.material.mainTexture = getTexture;
	}
	
	
	void OnGUI () {
		GUI.color = new Color (alphaFadeValue,alphaFadeValue,alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), getTexture, ScaleMode.StretchToFill);
		if (Event.current.type != EventType.Repaint) return;
		
		switch (sequence) {
		case 0:
			if(this != null)
				StartCoroutine(standby());
			sequence = 5;
			break;
		case 5:
			break;
		case 10:
			// Each repaint adds deltaTime/fadeTime. At 60 fps that is about 0.0083 per repaint, so
			// the fade takes about 120 repaints, or 2 s.
			alphaFadeValue =Mathf.Clamp01 (alphaFadeValue + Time.deltaTime / fadeTime);
			if(alphaFadeValue >= 1){
				alphaFadeValue = 1;				
				// Moving to state 100 right away keeps later repaints from scheduling FadeOut more
				// than once.
				Invoke("FadeOut",waitingTime);
				sequence = 100;
			}

			break;
		case 100:
			break;
		case 150:
			alphaFadeValue =Mathf.Clamp01 (alphaFadeValue - Time.deltaTime / fadeTime);
			// Clamp01 returns exactly 0 at the bottom, so the equality test does succeed.
			if(alphaFadeValue == 0){
				sequence=300;
			}
			break;
		case 300:
            Application.LoadLevel("Logo - Maximize");
			break;
		}
	}
	
	IEnumerator standby(){
		yield return new WaitForSeconds(2);
		sequence = 10;
	}
	void FadeOut(){
		sequence = 150;
	}
}
