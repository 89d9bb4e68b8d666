/*
 * Spins the key about x. On a Player touch it shows its particle object, plays a sound, sets a
 * static collected flag and deactivates itself.
 */
using UnityEngine;

public class KeyRotator : MonoBehaviour
{
	public AudioClip keyCollect;
	public GameObject keyParticle;
	
	// Use this for initialization
	void Start ()
	{
		keyParticle.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 180 degrees per second about x, scaled by frame time.
		transform.Rotate(new Vector3(180,0,0) * Time.deltaTime);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			keyParticle.SetActive (true);
			AudioSource.PlayClipAtPoint (keyCollect, transform.position);
			// An object tagged Key sets the first flag; any other tag sets the second.
			if (gameObject.tag == "Key") {
				Constants.IS_KEY_COLLECTED = true;
			} else {
				Constants.IS_SECOND_KEY_COLLECTED = true;
			}
			gameObject.SetActive (false);
		}
	}
}
