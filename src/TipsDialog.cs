/*
 * A dialog whose first child button destroys it and sets the static isDestroy flag.
 */
using UnityEngine;

public class TipsDialog : MonoBehaviour {
	public static bool isDestroy = false;
	public static string pathCommon = "Katalog/";

	void Start(){
		GetComponentsInChildren<UIButton>()[0].SetValueChangedDelegate(klikClose);
	}
	void klikClose(IUIObject obj){
		isDestroy = true;
		Destroy(gameObject);
	}
}
