using UnityEngine;

/// <summary>
/// Runs the player along +x at the GameController's m_speed while the game is not paused.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public bool m_bPaused;
	private GameController m_gameController;

	void Start()
	{
		m_gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void Update()
	{
		if (m_bPaused)
			return;
		transform.Translate(new Vector3(m_gameController.m_speed * Time.deltaTime, 0, 0));
	}
}
