// Stand-in of the store: Google Play billing and the balance ("saldo") purchase server; both answer unpaid unless a test sets a purchase.
using System;
using UnityEngine;

public static class Store {
	static bool boughtGooglePlay = false, boughtSaldo = false;

	public static void Purchase(string sku, Action<bool> done){
		Debug.Log("store: Google Play purchase of " + sku + (boughtGooglePlay ? " paid" : " not paid"));
		done(boughtGooglePlay);
	}
	public static void Restore(string sku, Action<bool> done){
		Debug.Log("store: Google Play restore of " + sku + (boughtGooglePlay ? " bought" : " not bought"));
		done(boughtGooglePlay);
	}
	public static bool Confirms(string appId){ return boughtSaldo; }
	// Tests only (InternalsVisibleTo "Tests"): nothing else may set a purchase.
	internal static void SetBought(bool googlePlay, bool saldo){
		boughtGooglePlay = googlePlay;
		boughtSaldo = saldo;
	}
}
