using UnityEngine;

/// <summary>
/// On the goal: the rolling ball that reaches it is swapped for the goal's own ball, whose
/// PlayerJumper marks the level complete.
/// </summary>
public class GoalController : MonoBehaviour
{
	public GameObject player;
	public GameObject playerShadow;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			other.gameObject.SetActive (false);
			playerShadow.SetActive (false);
			player.SetActive (true);
		}
	}
}
