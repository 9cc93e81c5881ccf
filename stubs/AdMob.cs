// Stand-in of the AdMob plug-in: shows no ads, prints what it would show and raises its events at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Singletone<T> where T : new() {
	static T _instance;
	public static T instance { get { if(_instance == null) _instance = new T(); return _instance; } }
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class AdBanner {
	public TextAnchor anchor;
	public bool visible;
	public void Show(){ visible = true; Debug.Log("ad: banner shown at " + anchor); }
	public void Hide(){ visible = false; Debug.Log("ad: banner hidden at " + anchor); }
}

public class AndroidAdMobController {
	public List<AdBanner> banners = new List<AdBanner>();
	Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public void Init(string bannerUnitId, string interstitialUnitId){
		Debug.Log("ad: init " + bannerUnitId + ", " + interstitialUnitId);
	}
	public AdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size){
		AdBanner banner = new AdBanner();
		banner.anchor = anchor;
		banners.Add(banner);
		banner.Show();
		return banner;
	}
	public void DestroyBanner(AdBanner banner){
		banners.Remove(banner);
		Debug.Log("ad: banner removed at " + banner.anchor);
	}
	public void LoadInterstitialAd(){ raise("on_interstitial_ad_loaded"); }
	public void ShowInterstitialAd(){
		Debug.Log("ad: interstitial shown");
		raise("on_interstitial_ad_closed");
	}
	public void addEventListener(string name, Action listener){
		if(!listeners.ContainsKey(name)) listeners[name] = new List<Action>();
		listeners[name].Add(listener);
	}
	public void removeEventListener(string name, Action listener){
		if(listeners.ContainsKey(name)) listeners[name].Remove(listener);
	}
	void raise(string name){
		if(listeners.ContainsKey(name))
			foreach(Action listener in listeners[name].ToArray()) listener();
	}
}
