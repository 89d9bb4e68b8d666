/*
 * When the player enters this trigger, it teleports them to the paired door, puts the camera 1.5
 * units behind them on z, shows the particle and zeroes the shared sensitivity multiplier to
 * freeze steering. A one-second coroutine plays the exit sound at the second door, restores the
 * multiplier to 0.9 and hides the particle.
 */
using System.Collections;
using UnityEngine;

public class MagicDoorController : MonoBehaviour
{
    public GameObject player;
	public GameObject secondDoor;
	public Camera cam;
	public GameObject particle;
	public AudioClip magicDoorOut;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			player.transform.position = secondDoor.transform.position;
			cam.gameObject.transform.position = new Vector3(cam.gameObject.transform.position.x, cam.gameObject.transform.position.y, player.gameObject.transform.position.z - 1.5f);
			particle.SetActive(true);
			Constants.SENSITIVITY_MULTIPLIER = 0;
			StartCoroutine (particleTimeout(1));
		}
	}

	IEnumerator particleTimeout(float delay) {
		AudioSource.PlayClipAtPoint(magicDoorOut, secondDoor.transform.position);
		yield return new WaitForSeconds(delay);
		Constants.SENSITIVITY_MULTIPLIER = 0.9f;
		particle.SetActive(false);
	}
}
