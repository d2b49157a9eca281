// A stand-in for the ad service, not an ad SDK: it loads and shows no real ad, it only says what it did.
using UnityEngine;

public class scriptAdManager : MonoBehaviour {

	public static scriptAdManager instance;
	static bool loaded;

	void Start(){
		instance=this;
	}

	public void ReqInt(){
		loaded=true;
		print("Ad: interstitial loaded");
	}

	public void ShowInt(){
		print(loaded?"Ad: interstitial shown":"Ad: no interstitial loaded");
		loaded=false;
	}
}
