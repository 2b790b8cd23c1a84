/*
 * Shows a rating dialog with a panel of featured apps and turns pointer input into button presses.
 * Start finds the TGCustomAds component by tag and blanks every slot with a placeholder TGApp.
 * CheckAndUpdateApps then fills the slots from a shuffled copy of the ad list. Each frame, Update
 * either schedules DestroyScreen on Escape or sends the first touch or the left mouse button
 * through raycasts to ButtonState components. Leaving through Cancel, Review or Escape resumes any
 * GameController and MenuController found by tag before the object is destroyed, while Quit exits
 * the application.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RatingScreenController : MonoBehaviour {
	public RatingScreenFeaturedApp[] m_AppGOs;
	/// <summary>
	/// Filled in Start in the same order as m_AppGOs, so slot i here, entry i of m_appInfos and
	/// m_AppGOs[i] all refer to the same slot, which TouchUpAt relies on.
	/// </summary>
	private List<RatingScreenFeaturedApp> m_AppGOsRandom = new List<RatingScreenFeaturedApp>();
	public GameObject m_cancelButton;
	public GameObject m_quitButton;
	public GameObject m_reviewButton;
	public GameObject m_appUX;
	public GameObject m_dialogUX;
	/// <summary>
	/// One entry per slot: 1 when an icon texture was applied to that slot, otherwise 0.
	/// </summary>
	private ArrayList m_allButtonImages = new ArrayList();
	/// <summary>
	/// One TGApp per slot; unfilled slots keep a placeholder whose m_applink is null, so tapping
	/// them opens nothing.
	/// </summary>
	private ArrayList m_appInfos = new ArrayList();
	private TGCustomAds m_customAds;
	/// <summary>
	/// Set on Escape so DestroyScreen is scheduled only once and all further input is ignored.
	/// </summary>
	private bool m_bDestoyed;
	public bool m_bRatingEnabled = true;

	void Start() {
		// Without the review button, the quit and cancel buttons are placed one unit left and one
		// unit right of this object's x.
		if (!m_bRatingEnabled) {
			m_reviewButton.SetActive(false);
			m_quitButton.transform.position = new Vector3 (transform.position.x - 1, m_quitButton.transform.position.y, m_quitButton.transform.position.z);
			m_cancelButton.transform.position = new Vector3 (transform.position.x + 1, m_cancelButton.transform.position.y, m_cancelButton.transform.position.z);
		}

		GameObject customadsParent = GameObject.FindGameObjectWithTag ("TGCustomAds");
		m_customAds = (customadsParent == null) ? null : customadsParent.GetComponent<TGCustomAds>();

		for (int i=0; i<m_AppGOs.Length; i++)
		{
			m_AppGOsRandom.Add(m_AppGOs[i]);
		}

		// Both lists get exactly one entry per slot here, because CheckAndUpdateApps and TouchUpAt
		// assign and read them by slot index.
		for (int i = 0; i < m_AppGOsRandom.Count; i++) {
			RatingScreenFeaturedApp currentGO = m_AppGOsRandom[i];
			currentGO.m_appTitle.text = string.Empty;
			currentGO.m_appDescription.text = string.Empty;
			m_allButtonImages.Add(0);
			m_appInfos.Add(new TGApp());
		}

		CheckAndUpdateApps();
	}

	void CheckAndUpdateApps()
	{		
		// With no ad component, no icons or no slots, the app panel is hidden and the dialog is
		// moved up 3.5 units to fill the space.
		if (m_customAds == null || m_customAds.m_appsWithIcon.Count == 0 || m_AppGOs.Length == 0) {
            m_appUX.SetActive(false);
			m_dialogUX.transform.position = new Vector3(m_dialogUX.transform.position.x, m_dialogUX.transform.position.y + 3.5f, m_dialogUX.transform.position.z);
		} else {
			ArrayList appsWithIcon = new ArrayList();
			for (int i = 0; i < m_customAds.m_appsWithIcon.Count; i++) {
				appsWithIcon.Add(m_customAds.m_appsWithIcon[i]);
			}

			ArrayList appsWithIconRandom = new ArrayList();
			// Shuffles by repeatedly moving a randomly chosen element from the copy into the new
			// list until the copy is empty.
			while (appsWithIcon.Count > 0) {
				int randomIndex = TGUnityUtilities.RandomNumber(0, appsWithIcon.Count - 1);
				appsWithIconRandom.Add(appsWithIcon[randomIndex]);
				appsWithIcon.RemoveAt(randomIndex);
			}
			
			// The smaller of icon count and slot count; for example, 5 apps and 3 slots fill slots
			// 0 to 2 and the other two apps are dropped.
			int count = (m_customAds.m_appsWithIcon.Count > m_AppGOsRandom.Count) ? m_AppGOsRandom.Count : m_customAds.m_appsWithIcon.Count;
			int index = -1;
			for (int i = 0; i < appsWithIconRandom.Count; i++) {
				TGApp app = (TGApp)appsWithIconRandom[i];
				
				index++;
				if (index >= count) {
					break;
				}
				
				RatingScreenFeaturedApp thisApp = m_AppGOsRandom[index];
				
				if (app.m_imageTexture2D != null) {
					Material newMat = new Material(thisApp.m_image.renderer.material);
					thisApp.m_image.renderer.material = newMat;
					thisApp.m_image.renderer.material.mainTexture = app.m_imageTexture2D;
					m_allButtonImages[index] = 1;
				}
				else {
					thisApp.m_image.renderer.material.mainTexture = null;
					m_allButtonImages[index] = 0;
				}
				
				string title = app.m_title;
				// Titles longer than 22 characters keep the first 20 plus "..", so a 30-character
				// title becomes 22 characters; descriptions are cut the same way at 33 and 31.
				if (title.Length > 22) {
					title = title.Remove(20, title.Length - 20);
					title += "..";
				}

				string description = app.m_description;
				if (description.Length > 33) {
					description = description.Remove(31, description.Length - 31);
					description += "..";
				}
				
				thisApp.m_appTitle.text = title;
				thisApp.m_appDescription.text = description;
				m_appInfos[index] = app;
			}
		}
	}

	void DestroyScreen()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject) {
			gameControllerObject.GetComponent<GameController>().ContinueFromPausedState();
		}
		GameObject menuControllerObject = GameObject.FindGameObjectWithTag("MenuController");
		if (menuControllerObject) {
			menuControllerObject.GetComponent<MenuController>().ContinueFromPausedState();
		}
		
		Destroy(gameObject, 0.1f);
	}
	
	void Update() {
		if (m_bDestoyed) {
			return;
		}

		// Escape starts a delayed close; the early return skips touch handling for this frame.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			m_bDestoyed = true;
			Invoke("DestroyScreen", 0.1f);			
			return;
		}		
		
		HandleTouchActions();
	}
	
	void HandleTouchActions() {
		// Check to see if the device supports multi-touch before using the API.
		if(Application.platform == RuntimePlatform.IPhonePlayer || 
		   Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.WP8Player)
		{
	        if(Input.touchCount > 0)		
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began) {	
					TouchDownAt(Input.GetTouch(0).position);
				}		
			}		
	        if(Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
					TouchUpAt(Input.GetTouch(0).position);
				}
			}
			if(Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Canceled) {
					TouchCanceled(Input.GetTouch(0).position);
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0)) {
				TouchDownAt(Input.mousePosition);
			}
			
			if (Input.GetMouseButtonUp(0)) {
				TouchUpAt(Input.mousePosition);
			}
		}
	}
	
	void TouchDownAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		// Only objects tagged "Button" within 1000 units along the main camera's ray react, and
		// they are expected to carry a ButtonState.
		if (Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState bs = hit.transform.GetComponent<ButtonState>();
				bs.TouchDown();
			}
		}
	}
	
	void TouchUpAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState bs = hit.transform.GetComponent<ButtonState>();
				// A release acts only on a button whose ButtonState is in the pressed state.
				if (bs.m_bPressed) {
					// Featured slots are matched by GameObject name, and index i into m_appInfos
					// lines up because both slot lists follow m_AppGOs order.
					for (int i = 0; i < m_AppGOs.Length; i++) {
						if (m_AppGOs[i].gameObject.name == hit.transform.name) {
							TGApp app = (TGApp)m_appInfos[i];
							if (app.m_applink != null) {
								Utilities.OpenURL(app.m_applink);
							}
							break;
						}
					}
					if (hit.transform.name == "CancelButton") {
						GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
						if (gameControllerObject) {
							gameControllerObject.GetComponent<GameController>().ContinueFromPausedState();
						}
						GameObject menuControllerObject = GameObject.FindGameObjectWithTag("MenuController");
						if (menuControllerObject) {
							menuControllerObject.GetComponent<MenuController>().ContinueFromPausedState();
						}
						
						// These return paths skip the button reset below because the screen or the
						// application is closing.
						DestroyObject(gameObject, 0.1f);
						return;
					}
					else if (hit.transform.name == "QuitButton") {
						Application.Quit();
						return;
					}
					else if (hit.transform.name == "ReviewButton") {
						GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
						if (gameControllerObject) {
							gameControllerObject.GetComponent<GameController>().ContinueFromPausedState();
						}
						GameObject menuControllerObject = GameObject.FindGameObjectWithTag("MenuController");
						if (menuControllerObject) {
							menuControllerObject.GetComponent<MenuController>().ContinueFromPausedState();
						}
						
						DestroyObject(gameObject, 0.1f);	
						Utilities.GotoRating();
						return;
					}
				}		
			}		
		}
		
		// Every release, whether or not it hit anything, returns all Button-tagged ButtonStates to
		// the up state.
		GameObject[] allButtons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < allButtons.Length; i++) {
			ButtonState bs = allButtons[i].GetComponent<ButtonState>();
			if(bs != null) {
				bs.TouchUp();
			}
		}
	}

	void TouchCanceled(Vector3 position) {
		// The position is ignored; a cancelled touch only resets all buttons.
		GameObject[] allButtons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < allButtons.Length; i++) {
			ButtonState bs = allButtons[i].GetComponent<ButtonState>();
			if(bs != null) {
				bs.TouchUp();
			}
		}
	}
}
