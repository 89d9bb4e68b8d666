/*
 * Moves four spikes along x in a repeating cycle. Left one and right two share one direction,
 * while left two and right one take the other. Left one travels out 0.035 per frame until it is
 * 0.90 past its start, then returns 0.020 per frame until it is back at or before that start.
 * Steps ignore Time.deltaTime, so the cycle runs faster at higher frame rates.
 */
using UnityEngine;

public class HorizontalSpikeCrunchController : MonoBehaviour
{
	public GameObject spikeLeftOne;
	public GameObject spikeLeftTwo;

	public GameObject spikeRightOne;
	public GameObject spikeRightTwo;

	/// <summary>
	/// Over 0.90 of travel, the outward run takes about 26 frames and the return about 45.
	/// </summary>
	float movingUpSpeed = 0.035f;
	float movingDownSpeed = 0.020f;

	bool isMovingUp;

	/// <summary>
	/// Both turning points are measured from the first left spike's start position.
	/// </summary>
	Vector3 spikeLeftOneSourcePosition;

	// Use this for initialization
	void Start () {
		spikeLeftOneSourcePosition = spikeLeftOne.transform.position;
		// The first frame falls into the return branch at the start position and only flips the
		// direction.
		isMovingUp = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (isMovingUp) {
			// Only left one is tested; the other spikes move in the same frames by the same
			// amounts, so their positions follow from its.
			if (spikeLeftOne.transform.position.x >= spikeLeftOneSourcePosition.x + 0.90f) {
				isMovingUp = false;
			} else {
				spikeLeftOne.transform.position = new Vector3(spikeLeftOne.transform.position.x + movingUpSpeed,
					spikeLeftOne.transform.position.y, spikeLeftOne.transform.position.z);

				// Left two takes the negated step, so the left pair draws together or apart each
				// frame.
				spikeLeftTwo.transform.position = new Vector3(spikeLeftTwo.transform.position.x - movingUpSpeed,
					spikeLeftTwo.transform.position.y, spikeLeftTwo.transform.position.z);

				spikeRightOne.transform.position = new Vector3(spikeRightOne.transform.position.x - movingUpSpeed,
					spikeRightOne.transform.position.y, spikeRightOne.transform.position.z);

				spikeRightTwo.transform.position = new Vector3(spikeRightTwo.transform.position.x + movingUpSpeed,
					spikeRightTwo.transform.position.y, spikeRightTwo.transform.position.z);
			}
		} else {
			// Using <= rather than == ends the return even when a float step lands slightly past
			// the start.
			if (spikeLeftOne.transform.position.x <= spikeLeftOneSourcePosition.x) {
				isMovingUp = true;
			} else {
				spikeLeftOne.transform.position = new Vector3(spikeLeftOne.transform.position.x - movingDownSpeed,
					spikeLeftOne.transform.position.y, spikeLeftOne.transform.position.z);

				spikeLeftTwo.transform.position = new Vector3(spikeLeftTwo.transform.position.x + movingDownSpeed,
					spikeLeftTwo.transform.position.y, spikeLeftTwo.transform.position.z);

				spikeRightOne.transform.position = new Vector3(spikeRightOne.transform.position.x + movingDownSpeed,
					spikeRightOne.transform.position.y, spikeRightOne.transform.position.z);

				spikeRightTwo.transform.position = new Vector3(spikeRightTwo.transform.position.x - movingDownSpeed,
					spikeRightTwo.transform.position.y, spikeRightTwo.transform.position.z);
			}
		}
	}
}
