/*
 * Shows a full-screen ad for the app data held by the object tagged "TGCustomAds", and lets the
 * player close it or open its link. ShowAds(true) takes the ad only when one is marked ready,
 * moves this object on screen at x = 0, and starts caching the next ad; hiding moves it to x =
 * -100. While m_bAdsDisplaying is set, Update reads the Escape key, touches or the mouse. Pressing
 * and releasing on a "Button"-tagged object hides the ad, and the image button also opens
 * m_appRemoteLink. Closing by Escape, the close button or the image button notifies the
 * TGCustomAds component found in Start.
 */
using UnityEngine;

public class FullScreenAdController : MonoBehaviour
{
  public GameObject m_imageGO;

  public string m_imageRemoteLink;
  public string m_appRemoteLink;

  public bool m_bAdsDisplayed = false;
  public bool m_bAdsDisplaying = false;

  /// <summary>
  /// Looked up once in Start by tag and may be null, so every close callback checks it first.
  /// </summary>
  private TGCustomAds m_customAds;

  void Start ()
  {
    GameObject go = GameObject.FindGameObjectWithTag("TGCustomAds");
    m_customAds = (go == null) ? null : go.GetComponent<TGCustomAds>();
    
    // hide graphics from display until we enable ads
    gameObject.transform.position = new Vector3(-100.0f,
                                                      gameObject.transform.position.y,
                                                      gameObject.transform.position.z);
  }

  void Update ()
  {
    // All input is ignored while no ad is showing.
    if(!m_bAdsDisplaying)
        return;

    // Escape closes the ad and notifies the ad manager the same way the close button does.
    if(Input.GetKeyDown(KeyCode.Escape))
    {
        ShowAds(false);

        if(m_customAds != null)
            m_customAds.OnCustomFullScreenAdClose();
    }
    else
    {
        HandleTouchActions();
    }
  }

  private void HandleTouchActions()
  {
    // On these platforms only the first touch is read; elsewhere the left mouse button stands in
    // for it.
    if(Application.platform == RuntimePlatform.Android ||
       Application.platform == RuntimePlatform.IPhonePlayer ||
       Application.platform == RuntimePlatform.WP8Player)
    {
        if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            TouchDownAt(Input.GetTouch(0).position);
        }
        if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            TouchUpAt(Input.GetTouch(0).position);
        }
        if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            TouchCanceled(Input.GetTouch(0).position);
        }
    }
    else
    {
        if (Input.GetMouseButtonDown(0))
        {
            TouchDownAt(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            TouchUpAt(Input.mousePosition);
        }
    }
  }

  private void TouchDownAt(Vector3 position)
  {
      // Only colliders within 1000 units along the main camera's ray through the touch point can
      // be pressed.
      Ray ray = Camera.main.ScreenPointToRay(position);
      RaycastHit hit;
      if(Physics.Raycast(ray, out hit, 1000.0f))
      {
          // button
          if(hit.transform.tag == "Button")
          {
              // check sprite state component
              ButtonState bs = hit.transform.GetComponent<ButtonState>();
              bs.TouchDown();
          }
      }
  }

  private void TouchUpAt(Vector3 position)
  {
      Ray ray = Camera.main.ScreenPointToRay(position);
      RaycastHit hit;
      if(Physics.Raycast(ray, out hit, 1000.0f))
      {
          // button
          if(hit.transform.tag == "Button")
          {
              ButtonState bs = hit.transform.GetComponent<ButtonState>();
              // The release acts only when the hit button's m_bPressed flag is set, and the ad is
              // hidden before checking which button it was.
              if(bs.m_bPressed)
              {
                  ShowAds(false);
                  if(hit.transform.name == "CloseButton")
                  {
                      if(m_customAds != null)
                            m_customAds.OnCustomFullScreenAdClose();
                  }
                  else if(hit.transform.name == "FullScreenAdImageButton")
                  {
                      // The link was copied from the ad's app data in ShowAds.
                      Utilities.OpenURL(m_appRemoteLink);
                      if(m_customAds != null)
                            m_customAds.OnCustomFullScreenAdClose();
                  }
              }
          }
      }



      // reset button states
      GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
      // Every "Button"-tagged object is reset after each release, even when the ray hit nothing.
      for(int i = 0; i < buttons.Length; i++)
      {
          ButtonState bs = buttons[i].GetComponent<ButtonState>();
          if(bs!=null)
            bs.TouchUp();
      }
  }

  /// <summary>
  /// Does the same reset as the end of TouchUpAt, for a touch the system cancels.
  /// </summary>
  private void TouchCanceled(Vector3 position)
  {
    // reset button states
    GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
    for(int i = 0; i < buttons.Length; i++)
    {
        ButtonState bs = buttons[i].GetComponent<ButtonState>();
        if(bs!=null)
          bs.TouchUp();
    }
  }
  
  public void ShowAds(bool bShow)
  {
      // Set first, then cleared again below if no ad is ready.
      m_bAdsDisplaying = bShow;
      if(bShow)
      {
          bool bAdShown = false;
          GameObject go = GameObject.FindGameObjectWithTag("TGCustomAds");
          
          if(go!=null)
          {
              TGCustomAds ads = go.GetComponent<TGCustomAds>();
              // Both the ready flag and the app data must be present; otherwise the ad stays
              // hidden.
              if(ads.m_fullScreenAdsReady && ads.m_appForFullScreenAd != null)
              {
                  bAdShown = true;
                  gameObject.transform.position = new Vector3(0.0f,
                                                      gameObject.transform.position.y,
                                                      gameObject.transform.position.z);
                  m_bAdsDisplayed = true;
                  // The one texture goes to the material and to both ButtonState textures, so the
                  // image looks the same pressed or not.
                  m_imageGO.renderer.material.mainTexture = ads.m_appForFullScreenAd.m_fullScreenImageTexture2D;
                  m_imageGO.GetComponent<ButtonState>().m_texture1 = ads.m_appForFullScreenAd.m_fullScreenImageTexture2D;
                  m_imageGO.GetComponent<ButtonState>().m_texture2 = ads.m_appForFullScreenAd.m_fullScreenImageTexture2D;
                 
                  m_appRemoteLink = ads.m_appForFullScreenAd.m_applink;
                  // Clearing the ready flag means a cached ad is shown once, until
                  // CacheNextFullScreenAds provides another.
                  ads.m_fullScreenAdsReady = false;
                  ads.CacheNextFullScreenAds();
              }
          }
          
          // Callers can read m_bAdsDisplaying after ShowAds(true) to learn whether an ad actually
          // appeared.
          if(!bAdShown)
          {
              m_bAdsDisplaying = false;
              gameObject.transform.position = new Vector3(-100.0f,
                                                      gameObject.transform.position.y,
                                                      gameObject.transform.position.z);
          }
      }
      else
      {
          // hide graphics from display
          gameObject.transform.position = new Vector3(-100.0f,
                                                      gameObject.transform.position.y,
                                                      gameObject.transform.position.z);
      }
  }
}
