/*
 * Moves three spikes back and forth along x with fixed steps each frame. The first two move one
 * way while the third moves the opposite way. The first spike's x captured in Start sets both
 * turning points: it moves out until it is 1.10 past that x, then back until it is at or below it.
 * Steps are not scaled by Time.deltaTime, so the speed follows the frame rate.
 */
using UnityEngine;

public class HorizontalPushersController : MonoBehaviour {

	public GameObject spikeUpOne;
	public GameObject spikeUpTwo;
	public GameObject spikeUpThree;

	/// <summary>
	/// The outward step is larger than the return step, so a 1.10 run takes about 32 frames outward
	/// and about 55 back.
	/// </summary>
	float movingUpSpeed = 0.035f;
	float movingDownSpeed = 0.020f;

	bool isMovingUp;

	Vector3 spikeUpOneSourcePosition;

	// Use this for initialization
	void Start () {
		spikeUpOneSourcePosition = spikeUpOne.transform.position;
		// Starting false puts the first frame in the return branch, where x is still at its start,
		// so that frame only flips to moving out.
		isMovingUp = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (isMovingUp) {
			// The limit is tested before stepping, so the spike can end up to one step past 1.10
			// before it turns.
			if (spikeUpOne.transform.position.x >= spikeUpOneSourcePosition.x + 1.10f) {
				isMovingUp = false;
			} else {
				spikeUpOne.transform.position = new Vector3(spikeUpOne.transform.position.x + movingUpSpeed,
					spikeUpOne.transform.position.y, spikeUpOne.transform.position.z);

				spikeUpTwo.transform.position = new Vector3(spikeUpTwo.transform.position.x + movingUpSpeed,
					spikeUpTwo.transform.position.y, spikeUpTwo.transform.position.z);

				// The third spike takes the negated step, mirroring the first two.
				spikeUpThree.transform.position = new Vector3(spikeUpThree.transform.position.x - movingUpSpeed,
					spikeUpThree.transform.position.y, spikeUpThree.transform.position.z);
			}
		} else {
			if (spikeUpOne.transform.position.x <= spikeUpOneSourcePosition.x) {
				isMovingUp = true;
			} else {
				spikeUpOne.transform.position = new Vector3(spikeUpOne.transform.position.x - movingDownSpeed,
					spikeUpOne.transform.position.y, spikeUpOne.transform.position.z);

				spikeUpTwo.transform.position = new Vector3(spikeUpTwo.transform.position.x - movingDownSpeed,
					spikeUpTwo.transform.position.y, spikeUpTwo.transform.position.z);

				spikeUpThree.transform.position = new Vector3(spikeUpThree.transform.position.x + movingDownSpeed,
					spikeUpThree.transform.position.y, spikeUpThree.transform.position.z);
			}
		}
	}
}
