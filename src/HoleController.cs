/*
 * Plays the playerFallInHole clip at the hole's position whenever an object tagged Player enters
 * this trigger.
 */
using UnityEngine;
public class HoleController : MonoBehaviour
{

	public AudioClip playerFallInHole;
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			AudioSource.PlayClipAtPoint (playerFallInHole, transform.position);
		}
	}
}
