/*
 * A breakable obstacle. If the assigned rigidbody is moving faster than 19 when the player enters,
 * it plays a crash, hides itself and shows Obstacle for two seconds through Invoke.
 */
using UnityEngine;

public class Obstacle_Controller : MonoBehaviour {
	public GameObject Obstacle;
	public Rigidbody rb;
	public AudioClip wood_crash_sound;

	void Start () {
		Obstacle.SetActive(false);
	}
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Player"){
			if (rb.velocity.magnitude > 19) {
				print (rb.velocity.magnitude);
				AudioSource.PlayClipAtPoint (wood_crash_sound, transform.position);
				gameObject.SetActive(false);
				Obstacle.SetActive(true);
				Invoke ("hideObstacle", 2f);
			}
		}
	}
	void hideObstacle()
	{
		Obstacle.SetActive(false);
	}
}
