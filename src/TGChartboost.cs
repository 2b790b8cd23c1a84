/*
 * Wraps Chartboost interstitials at the default location. Start subscribes to the cache and close
 * events and requests an ad. Both events are forwarded to the TGCustomAds on the same GameObject,
 * and each close caches the next ad. Readiness checks return false, and show requests do nothing,
 * until Initialize has run.
 */
using UnityEngine;
using ChartboostSDK;

public class TGChartboost : MonoBehaviour {
	private bool m_bInitialized;
	
	void Start () {
		Initialize();
	}
	
	public void Initialize () {
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		m_bInitialized = true;
		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public bool IsAdsReady() {
		if (m_bInitialized) {
			return Chartboost.hasInterstitial(CBLocation.Default);
		}
		return false;
	}

	public void ShowInterstitial () {
		if (m_bInitialized) {
			if (Chartboost.hasInterstitial(CBLocation.Default)) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
		}
	}
	
	void didCloseInterstitial(CBLocation location){
		Debug.Log ("TGChartboost::didCloseInterstitialEvent: " + location);
		GetComponent<TGCustomAds>().OnInterstitialClosed();
		Chartboost.cacheInterstitial(location);
	}
	
	void didCacheInterstitial(CBLocation location){
		Debug.Log ("TGChartboost::didCacheInterstitialEvent: " + location);
		GetComponent<TGCustomAds>().OnInterstitialLoaded();
	}
}
