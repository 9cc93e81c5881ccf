/*
 * Buys or restores the full_version product through Store, but only between Init and killMe. A
 * paid result stores IsFree as "2", removes every banner and restarts from Logo - Maximize through
 * the Loading scene.
 */
using UnityEngine;

public class MainScript_IAB {
	static MainScript_IAB instance;
	public static MainScript_IAB Instance {
		get { if(instance == null) instance = new MainScript_IAB(); return instance; }
	}
	const string SKU = "full_version";
	bool billingReady = false;

	public void Init(){ billingReady = true; }
	public void killMe(){ billingReady = false; }

	public void buyInApp(IUIObject obj){
		if(billingReady) Store.Purchase(SKU, purchased);
	}
	public void restoreInApp(IUIObject obj){
		if(billingReady) Store.Restore(SKU, purchased);
	}
	void purchased(bool paid){
		if(!paid) return;
		PlayerPrefs.SetString("IsFree", "2");
		GlobalInstance.Instance.DestroyBanner();
		GlobalInstance.Instance.ChangeScene("Logo - Maximize");
	}
}
