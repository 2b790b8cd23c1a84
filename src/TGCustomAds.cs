using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The cross-promotion source: loads the app list from Resources in Awake, keeps the apps whose
/// icon loads, and picks the next app with a full-screen ad image.
/// </summary>
public class TGCustomAds : MonoBehaviour {
	public string m_appListFile = "TGApps";
	public List<TGApp> m_appsWithIcon = new List<TGApp>();
	public bool m_fullScreenAdsReady;
	public TGApp m_appForFullScreenAd;
	private List<TGApp> m_apps = new List<TGApp>();
	private int m_fullScreenAdIndex = -1;

	void Awake () {
		LoadApps();
		CacheNextFullScreenAds();
	}

	void LoadApps () {
		TextAsset textRef = (TextAsset) Resources.Load(m_appListFile, typeof(TextAsset));
		if (textRef == null) {
			Debug.Log("TGCustomAds: " + m_appListFile + " not found");
			return;
		}
		var appList = Json.Deserialize(textRef.text) as IList;
		if (appList == null) {
			Debug.Log("TGCustomAds: " + m_appListFile + " does not parse");
			return;
		}
		for (int i = 0; i < appList.Count; i++) {
			var appTable = (IDictionary)appList[i];
			TGApp app = new TGApp();
			app.m_pid = (string)appTable["pid"];
			app.m_title = (string)appTable["title"];
			app.m_description = (string)appTable["description"];
			app.m_imageLink = (string)appTable["imageLink"];
			app.m_applink = (string)appTable["applink"];
			app.m_packagename = (string)appTable["packagename"];
			app.m_FullScreenAdImageLink = (string)appTable["FullScreenAdImageLink"];
			app.m_imageTexture2D = (Texture2D) Resources.Load(app.m_imageLink, typeof(Texture2D));
			m_apps.Add(app);
			if (app.m_imageTexture2D != null) {
				m_appsWithIcon.Add(app);
			}
		}
	}

	/// <summary>
	/// Takes the next app after the one last used, wrapping round, whose full-screen image loads.
	/// </summary>
	public void CacheNextFullScreenAds () {
		for (int i = 1; i <= m_apps.Count; i++) {
			int index = (m_fullScreenAdIndex + i) % m_apps.Count;
			TGApp app = m_apps[index];
			Texture2D image = (Texture2D) Resources.Load(app.m_FullScreenAdImageLink, typeof(Texture2D));
			if (image != null) {
				app.m_fullScreenImageTexture2D = image;
				m_fullScreenAdIndex = index;
				m_appForFullScreenAd = app;
				m_fullScreenAdsReady = true;
				return;
			}
		}
	}

	public void OnCustomFullScreenAdClose () {
		Debug.Log("TGCustomAds::OnCustomFullScreenAdClose");
	}

	public void OnInterstitialLoaded () {
		Debug.Log("TGCustomAds::OnInterstitialLoaded");
	}

	public void OnInterstitialClosed () {
		Debug.Log("TGCustomAds::OnInterstitialClosed");
	}
}
