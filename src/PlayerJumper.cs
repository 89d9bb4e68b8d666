/*
 * Bobs the object between its start position and 0.3 units above it at PingPong speed 1.9, and
 * keeps the particle active. Every LateUpdate also starts a coroutine that sets the shared
 * IS_LEVEL_COMPLETE flag after two seconds, so the flag turns true about two seconds after the
 * first frame.
 */
using System.Collections;
using UnityEngine;

public class PlayerJumper : MonoBehaviour
{
    public GameObject particle;

	private float jumpHeight = 0.3f;
	private float jumpSpeed = 1.9f;
    private float jumpDelay = 2f;
	private Vector3 playerSourcePosition;
	private Vector3 playerDestinationPosition;

	void Start () {
		playerSourcePosition = transform.position;
		playerDestinationPosition = new Vector3 (transform.position.x, transform.position.y + jumpHeight, transform.position.z);
	}

    void LateUpdate()
    {
        particle.SetActive(true);
		transform.position = Vector3.Lerp (playerSourcePosition, playerDestinationPosition, Mathf.PingPong (Time.time * jumpSpeed, 1));
		StartCoroutine (playerTargetReachedAnimation(jumpDelay));
    }

	IEnumerator playerTargetReachedAnimation(float delay){
		yield return new WaitForSeconds (delay);
		Constants.IS_LEVEL_COMPLETE = true;
	}
}
