/*
 * Slides four lasers along x in a repeating cycle. Lasers one and two move together, while three
 * and four move the opposite way. Laser one's x from Start bounds the cycle: it steps out until it
 * is 1.70 past that x, then steps back until it is at or below it. The same 0.06 step is used both
 * ways and is not scaled by frame time.
 */
using UnityEngine;

public class LaserMover : MonoBehaviour
{
	public GameObject LaserOne;
	public GameObject LaserTwo;

	public GameObject LaserThree;
	public GameObject LaserFour;

	/// <summary>
	/// At 0.06 per frame, each 1.70 leg takes about 29 frames.
	/// </summary>
	float movingSpeed = 0.06f;

	bool isMovingUp;

	Vector3 LaserOneSourcePosition;

	// Use this for initialization
	void Start () {
		LaserOneSourcePosition = LaserOne.transform.position;
		// Starting in the return branch at the start position means the first frame only flips the
		// direction.
		isMovingUp = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (isMovingUp) {
			// The limit is tested before moving, so laser one can finish less than one step past
			// 1.70 before it turns back.
			if (LaserOne.transform.position.x >= LaserOneSourcePosition.x + 1.70f) {
				isMovingUp = false;
			} else {
				LaserOne.transform.position = new Vector3(LaserOne.transform.position.x + movingSpeed,
					LaserOne.transform.position.y, LaserOne.transform.position.z);

				LaserTwo.transform.position = new Vector3(LaserTwo.transform.position.x + movingSpeed,
					LaserTwo.transform.position.y, LaserTwo.transform.position.z);

				// Lasers three and four take the negated step, mirroring one and two.
				LaserThree.transform.position = new Vector3(LaserThree.transform.position.x - movingSpeed,
					LaserThree.transform.position.y, LaserThree.transform.position.z);

				LaserFour.transform.position = new Vector3(LaserFour.transform.position.x - movingSpeed,
					LaserFour.transform.position.y, LaserFour.transform.position.z);
			}
		} else {
			if (LaserOne.transform.position.x <= LaserOneSourcePosition.x) {
				isMovingUp = true;
			} else {
				LaserOne.transform.position = new Vector3(LaserOne.transform.position.x - movingSpeed,
					LaserOne.transform.position.y, LaserOne.transform.position.z);

				LaserTwo.transform.position = new Vector3(LaserTwo.transform.position.x - movingSpeed,
					LaserTwo.transform.position.y, LaserTwo.transform.position.z);

				LaserThree.transform.position = new Vector3(LaserThree.transform.position.x + movingSpeed,
					LaserThree.transform.position.y, LaserThree.transform.position.z);

				LaserFour.transform.position = new Vector3(LaserFour.transform.position.x + movingSpeed,
					LaserFour.transform.position.y, LaserFour.transform.position.z);
			}
		}
	}
}
