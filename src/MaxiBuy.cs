using UnityEngine;

public class MaxiBuy {
	static MaxiBuy instance;
	public static MaxiBuy Instance {
		get { if(instance == null) instance = new MaxiBuy(); return instance; }
	}
	string appId;

	public void Init(string appId, string name){
		this.appId = appId;
	}
	// What the balance server says for this app.
	public bool HaveBuy {
		get { return Store.Confirms(appId); }
	}
}
