/*
 * Moves six lasers along z in a repeating cycle. Lasers one to three travel together, while four
 * to six travel the opposite way. Laser one's z from Start sets the range: it moves 0.06 per frame
 * until it is 1.70 past that z, then comes back until it is at or below it. Only laser one is
 * tested; the others receive the same step in the same frames. Steps are per frame, so the speed
 * follows the frame rate.
 */
using UnityEngine;

public class LaserVerticalMover : MonoBehaviour
{
	public GameObject LaserOne;
	public GameObject LaserTwo;
	public GameObject LaserThree;

	public GameObject LaserFour;
	public GameObject LaserFive;
	public GameObject LaserSix;

	/// <summary>
	/// Each 1.70 leg at 0.06 per frame takes about 29 frames.
	/// </summary>
	float movingSpeed = 0.06f;

	bool isMovingUp;

	Vector3 LaserOneSourcePosition;

	// Use this for initialization
	void Start () {
		LaserOneSourcePosition = LaserOne.transform.position;
		// The first frame lands in the return branch at the start z and only flips to moving out.
		isMovingUp = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (isMovingUp) {
			// Here isMovingUp means z increasing for lasers one to three.
			if (LaserOne.transform.position.z >= LaserOneSourcePosition.z + 1.70f) {
				isMovingUp = false;
			} else {
				LaserOne.transform.position = new Vector3(LaserOne.transform.position.x,
					LaserOne.transform.position.y,LaserOne.transform.position.z + movingSpeed);

				LaserTwo.transform.position = new Vector3(LaserTwo.transform.position.x,
					LaserTwo.transform.position.y,LaserTwo.transform.position.z + movingSpeed);

				LaserThree.transform.position = new Vector3(LaserThree.transform.position.x,
					LaserThree.transform.position.y,LaserThree.transform.position.z + movingSpeed);

				// Lasers four to six take the negated step, mirroring the first three.
				LaserFour.transform.position = new Vector3(LaserFour.transform.position.x,
					LaserFour.transform.position.y,LaserFour.transform.position.z - movingSpeed);

				LaserFive.transform.position = new Vector3(LaserFive.transform.position.x,
					LaserFive.transform.position.y,LaserFive.transform.position.z - movingSpeed);

				LaserSix.transform.position = new Vector3(LaserSix.transform.position.x,
					LaserSix.transform.position.y,LaserSix.transform.position.z - movingSpeed);
			}
		} else {
			// Using <= rather than == stops the return even when a float step lands slightly past
			// the start.
			if (LaserOne.transform.position.z <= LaserOneSourcePosition.z) {
				isMovingUp = true;
			} else {
				LaserOne.transform.position = new Vector3(LaserOne.transform.position.x,
					LaserOne.transform.position.y,LaserOne.transform.position.z - movingSpeed);

				LaserTwo.transform.position = new Vector3(LaserTwo.transform.position.x,
					LaserTwo.transform.position.y,LaserTwo.transform.position.z - movingSpeed);

				LaserThree.transform.position = new Vector3(LaserThree.transform.position.x,
					LaserThree.transform.position.y,LaserThree.transform.position.z - movingSpeed);

				LaserFour.transform.position = new Vector3(LaserFour.transform.position.x,
					LaserFour.transform.position.y,LaserFour.transform.position.z + movingSpeed);

				LaserFive.transform.position = new Vector3(LaserFive.transform.position.x,
					LaserFive.transform.position.y,LaserFive.transform.position.z + movingSpeed);

				LaserSix.transform.position = new Vector3(LaserSix.transform.position.x,
					LaserSix.transform.position.y,LaserSix.transform.position.z + movingSpeed);
			}
		}
	}
}
