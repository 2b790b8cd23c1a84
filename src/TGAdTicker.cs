/*
 * Cycles an icon through the TGCustomAds app list, showing a new app every m_interval seconds.
 * Clicking an object tagged TGAdTicker opens the link of the app currently shown. The renderer
 * stays hidden, and clicks are ignored, until the first app has been shown.
 */
using UnityEngine;

public class TGAdTicker : MonoBehaviour {
	public float m_interval = 2.0f;
	private float m_timeToChange = 0.0f;
	
	private int m_index = -1;
	private TGApp m_currentApp;
	private TGCustomAds m_customAds;
	private bool m_bUpdated = false;
	
	// Use this for initialization
	void Start () {
		GameObject customadsParent = GameObject.FindGameObjectWithTag("TGCustomAds");
		m_customAds = (customadsParent == null) ? null : customadsParent.GetComponent<TGCustomAds>();
		this.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		m_timeToChange -= Time.deltaTime;
		// m_timeToChange starts at 0, so the first app appears on the first frame once icons
		// exist.
		if (m_timeToChange < 0) {
			m_timeToChange = m_interval;
			if(m_customAds != null)
			{
				if(m_customAds.m_appsWithIcon.Count > 0)
				{
					this.renderer.enabled = true;
					m_bUpdated = true;
					m_index++;
					// Wraps to 0 past the end, which also covers a list that has shrunk since the
					// last change.
					if(m_index > m_customAds.m_appsWithIcon.Count - 1)
					{
						m_index = 0;
					}
					m_currentApp = m_customAds.m_appsWithIcon[m_index];
					this.renderer.material.mainTexture = m_currentApp.m_imageTexture2D;
				}
			}
		}
		
		if (!m_bUpdated) {
			return;
		}
		
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000)) {
				if(hit.transform.tag == "TGAdTicker") {
					if(m_currentApp != null &&  m_currentApp.m_applink != null)
					{
						Utilities.OpenURL(m_currentApp.m_applink);
					}
				}
			}
		}
	}
}
