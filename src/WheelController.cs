/*
 * Spins its object. When a Player-tagged collider enters its trigger, it plays a sound, hides the
 * player, its shadow and the wheel, and shows BreakablePlayer. It then schedules HideTrash to hide
 * BreakablePlayer two seconds later.
 */
using UnityEngine;

public class WheelController : MonoBehaviour {

    public GameObject BreakablePlayer;
    public GameObject PlayerShadow;
    public AudioClip wheelCollide;

    // Use this for initialization
    void Start () {
        BreakablePlayer.SetActive(false);	
    }

    // Update is called once per frame
    void Update () {
        // Turns -360 degrees per second about Z: -180 times 2 times the frame time.
        transform.Rotate (new Vector3 (0, 0, -180) * Time.deltaTime*2);

    }
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Player") {
            AudioSource.PlayClipAtPoint (wheelCollide, transform.position);
            col.gameObject.SetActive (false);
            PlayerShadow.SetActive (false);
            BreakablePlayer.gameObject.SetActive (true);
            gameObject.SetActive (false);
            Invoke ("HideTrash", 2f);

        }
    }
    void HideTrash() {
        BreakablePlayer.gameObject.SetActive (false);
    }
	
}
