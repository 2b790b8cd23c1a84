using UnityEngine;

/// <summary>
/// The menu: the back key pauses it and opens the rating dialog, which resumes it when closed.
/// </summary>
public class MenuController : MonoBehaviour
{
	public bool m_bPaused;
	public GameObject m_ratingScreenPrefab;

	void Update()
	{
		if (!m_bPaused && Input.GetKeyDown(KeyCode.Escape))
		{
			m_bPaused = true;
			Instantiate(m_ratingScreenPrefab);
		}
	}

	public void ContinueFromPausedState()
	{
		Debug.Log("ContinueFromPausedState");
		m_bPaused = false;
	}
}
