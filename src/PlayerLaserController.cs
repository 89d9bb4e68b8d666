/*
 * Swaps the player for a breakable object when it enters a Laser trigger. It plays a blast,
 * disables its collider, hides itself and its shadow, and shows breakablePlayer, which LateUpdate
 * keeps at the player's position. Start makes two clones. For a special ball, HideTrash runs two
 * seconds later, hides the shown object and, on its first two runs, switches breakablePlayer to
 * the next clone, so later deaths show a fresh copy.
 */
using UnityEngine;
public class PlayerLaserController : MonoBehaviour
{
	public GameObject breakablePlayer;
    public GameObject playerShadow;
    public AudioClip laserBlast;

	private int deathCount;
    private GameObject[] copyOfBreakable = new GameObject[2];

    void Start()
    {
        gameObject.GetComponent<Collider>().enabled = true;
        copyOfBreakable[0] = Instantiate(breakablePlayer);
        copyOfBreakable[1] = Instantiate(breakablePlayer);
    }

    void LateUpdate()
    {
        breakablePlayer.transform.position = transform.position;
    }

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Laser"){
			AudioSource.PlayClipAtPoint(laserBlast, transform.position);
			breakablePlayer.transform.position = transform.position;
			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.SetActive(false);
			breakablePlayer.gameObject.SetActive(true);
			playerShadow.SetActive(false);

			if(Constants.IS_SPECIAL_BALL)
            {
                Invoke("HideTrash", 2);
            }
		}
	}

    void HideTrash()
	{
        breakablePlayer.gameObject.SetActive(false);

        if(deathCount < 2)
        {
            // deathCount 0 selects clone 0 and 1 selects clone 1. From 2 onward, the last clone
            // stays assigned.
            breakablePlayer = copyOfBreakable[deathCount];
        }

        deathCount++;
	}
}
