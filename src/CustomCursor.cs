/*
 * Draws a software cursor. Awake starts a coroutine that loads cursor2.png from
 * StreamingAssets/UsedCursor into normalCursor. SetCurrentCursor hides the system cursor and
 * chooses the texture, and OnGUI paints that texture at the mouse position. All state is static,
 * so any script can call the static methods, but drawing happens only in an instance's OnGUI.
 */
using UnityEngine;
using System.Collections;

public class CustomCursor : MonoBehaviour {
	
	#region static variable
	
	private static Texture2D normalCursor;
	private static Texture2D normalCursor1;
	private static Texture2D leftCursor;
	private static Texture2D rightCursor;
	private static Texture2D upCursor;
	private static Texture2D downCursor;
	private static Texture2D upDownCursor;
	private static Texture2D leftRightCursor;
	private static Texture2D itemCursor;
	private static Texture2D itemCursor1;
	private static Texture2D talkCursor;
	private static Texture2D zoomCursor;
	private static Texture2D mgCursor;
	private static Texture2D helpCursor;

	private static Texture2D cursor;
	
	private static bool hideCursor = false;
	
	private static float size = 40;
	
	#endregion
	
	#region monobehaviour
	
	// Use this for initialization
	void Awake () {
			StartCoroutine(this.LoadCursor());
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	IEnumerator LoadCursor() {
		WWW www;
        www = new WWW("file://" + Application.dataPath + "/StreamingAssets/UsedCursor/" + "cursor2" + ".png");
		yield return www;
		// Loading is asynchronous: if SetCurrentCursor(0) runs before this line, cursor stays null
		// and nothing is drawn until it is called again.
		normalCursor = www.texture;
	}
	
	#endregion
	
	#region static method
	
	public static void HideCursor(bool hide) {
		hideCursor = hide;
	}
	
	public static bool HideCursor() {
		return hideCursor;
	}
	
	/// <summary>
	/// Only index 0 is handled; any other idx still hides the system cursor but keeps the previous
	/// texture.
	/// </summary>
	public static void SetCurrentCursor(int idx) {
		 
		Screen.showCursor = false;
		switch(idx) {
			case 0: // normal
				cursor = normalCursor;		
			
				break;

		}
	}
	
	#endregion
	
	void OnGUI() {
		// Input.mousePosition counts y from the bottom and GUI from the top, so y is flipped:
		// mouse (100, 50) on a 600-high screen draws a 40x40 texture with its top-left at (100,
		// 550).
		if (cursor != null && !hideCursor) 
			GUI.DrawTexture(new Rect(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), size, size), cursor);
	}
}
