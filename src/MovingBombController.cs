/*
 * A bomb that hides Flame and Player at start. When the player touches it, it plays an explosion,
 * hides itself, the colliding object and the shadow, shows the flame and the Player object, and
 * then destroys itself.
 */
using UnityEngine;

public class MovingBombController : MonoBehaviour {

	void Start () {
		Flame.SetActive (false);
		Player.SetActive (false);
	}

	void Update () {

	}
	public AudioClip bomb_explosion;
	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player") {
			AudioSource.PlayClipAtPoint (bomb_explosion, transform.position);
			gameObject.SetActive (false);
			col.gameObject.SetActive (false);
			PlayerShadow.SetActive(false);
			Flame.SetActive (true);
			Player.gameObject.SetActive(true);
			Destroy (gameObject);
		}
	}
	public GameObject Flame;
	public GameObject Player;
	public GameObject PlayerShadow;
}
