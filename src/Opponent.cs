using UnityEngine;

/// <summary>
/// An obstacle of a pattern; m_bLastChild marks the pattern's last one. Running into it ends the
/// run.
/// </summary>
public class Opponent : MonoBehaviour
{
	public bool m_bLastChild;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().TriggeredDueToPlayer();
		}
	}
}
