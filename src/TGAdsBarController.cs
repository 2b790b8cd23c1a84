/*
 * Fills a bar of ad buttons and title labels from the TGCustomAds list, and opens an app's link
 * when its button is tapped by name. Start deactivates every button, gives each slot a placeholder
 * TGApp, and then either fills the slots or hides the bar. SetIconsVisible toggles the buttons and
 * refills them when shown. TappedOnButton reads the slot info that UpdateAds stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TGAdsBarController : MonoBehaviour {

	public GameObject[] m_buttons;
	public TextMesh[] m_titles;
	public bool m_bVisible = true;
	private ArrayList m_allButtonImages = new ArrayList();
	private ArrayList m_appInfos = new ArrayList();
	private TGCustomAds m_customAds;

	void Start () {
		GameObject customadsParent = GameObject.FindGameObjectWithTag("TGCustomAds");
		m_customAds = (customadsParent == null) ? null : customadsParent.GetComponent<TGCustomAds>();
		
		// m_titles needs at least as many entries as m_buttons, since both arrays are indexed by
		// i.
		for (int i=0; i<m_buttons.Length; i++)
		{
			m_buttons[i].SetActive(false);
			m_titles[i].text = string.Empty;
			m_allButtonImages.Add(0);
			m_appInfos.Add (new TGApp());
		}
		
		// pull feature apps
		if(m_customAds != null && m_customAds.m_appsWithIcon.Count > 0)
		{
			UpdateAds (); 
		}
		else 
		{
			SetIconsVisible(false);
		}
	}
	
	public void SetIconsVisible(bool bVisible) {
		m_bVisible = bVisible;
		for (int i=0; i<m_buttons.Length; i++)
		{
			m_buttons[i].SetActive(bVisible);
		}

		if (m_bVisible) {
			UpdateAds();
		}
	}
	
	public void UpdateAds()
	{	
		if (m_customAds == null) {
			return;
		}

		List<TGApp> appsWithIcon = m_customAds.m_appsWithIcon;

		if (appsWithIcon.Count > 0) {
			try {
				int index = -1;
				// Apps fill slots in list order up to the smaller count; with 12 apps and 9
				// buttons, apps 0 to 8 are shown.
				int displayCount = (appsWithIcon.Count > m_buttons.Length) ? m_buttons.Length : appsWithIcon.Count;
				for (int i = 0; i < appsWithIcon.Count; i++) {
					TGApp app = appsWithIcon[i];
					
					index++;
					if (index >= displayCount) {
						break;
					}
					
					GameObject thisButton = m_buttons[index];
					thisButton.SetActive(true);
					
					if (app.m_imageTexture2D != null) {
						Material newMat = new Material(thisButton.renderer.material);
						thisButton.renderer.material = newMat;
						thisButton.renderer.material.mainTexture = app.m_imageTexture2D;
						// Both ButtonState textures are set to the icon here, or cleared below, so
						// neither keeps an earlier image.
						thisButton.GetComponent<ButtonState>().m_texture1 = app.m_imageTexture2D;
						thisButton.GetComponent<ButtonState>().m_texture2 = app.m_imageTexture2D;
						m_allButtonImages[index] = 1;
					}
					else {
						thisButton.renderer.material.mainTexture = null;
						thisButton.GetComponent<ButtonState>().m_texture1 = null;
						thisButton.GetComponent<ButtonState>().m_texture2 = null;
						m_allButtonImages[index] = 0;
					}
					
					string title = app.m_title;
					// Titles longer than 13 characters keep the first 11 plus "..", so a
					// 20-character title becomes 13 characters.
					if (title.Length > 13) {
						title = title.Remove(11, title.Length - 11);
						title += "..";
					}
					m_titles[index].text = title;
					m_appInfos[index] = app;
				}
			}
			catch(System.Exception e) {
				Debug.Log ("Exception Catch in TGAdsBarController::UpdateAds: " + e.Message);
			}
		}
	}
	
	public void TappedOnButton(string hitName) {
		int index = -1;
		// Names AppImage1 to AppImage9 map to slots 0 to 8; any other name leaves index at -1, and
		// nothing opens.
		if (hitName == "AppImage1") {
			index = 0;
		}
		else if (hitName == "AppImage2") {
			index = 1;
		}
		else if (hitName == "AppImage3") {
			index = 2;
		}
		else if (hitName == "AppImage4") {
			index = 3;
		}
		else if (hitName == "AppImage5") {
			index = 4;
		}
		else if (hitName == "AppImage6") {
			index = 5;
		}
		else if (hitName == "AppImage7") {
			index = 6;
		}
		else if (hitName == "AppImage8") {
			index = 7;
		}
		else if (hitName == "AppImage9") {
			index = 8;
		}
		
		if (index >= 0) {
			TGApp app = (TGApp)m_appInfos[index];
			if (app.m_applink != null) {
				Utilities.OpenURL(app.m_applink);
			}
		}
	}
}
