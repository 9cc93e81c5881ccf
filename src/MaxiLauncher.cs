/*
 * Routes a click on any child button of this popup. btnGooglePlay runs the first action; any other
 * button runs the second only once MaxiBuy reports a purchase. The popup destroys itself after
 * every click.
 */
using UnityEngine;
using System;

public class MaxiLauncher : MonoBehaviour {

	Action fromGooglePlay, fromBalance;

	public void Init(Action fromGooglePlay, Action fromBalance){
		this.fromGooglePlay = fromGooglePlay;
		this.fromBalance = fromBalance;
		foreach(UIButton btn in GetComponentsInChildren<UIButton>())
			btn.SetValueChangedDelegate(klikButton);
	}
	void klikButton(IUIObject obj){
		if(obj.name == "btnGooglePlay")
			fromGooglePlay();
		else if(MaxiBuy.Instance.HaveBuy)
			fromBalance();
		else
			Debug.Log("saldo: not bought");
		Destroy(gameObject);
	}
}
