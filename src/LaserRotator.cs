/*
 * Start reads isRotatingAntiClockwise once to pick -90 or 90. Update then turns this object and
 * laserBase together about z by that many degrees per second.
 */
using UnityEngine;

public class LaserRotator : MonoBehaviour {
	public GameObject laserBase;
	public bool isRotatingAntiClockwise;
	int rotationAngle;

	void Start ()
	{
		if (isRotatingAntiClockwise) {
			rotationAngle = -90;
		} else {
			rotationAngle = 90;
		}
	}
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,0,rotationAngle) * Time.deltaTime);
		laserBase.transform.Rotate(new Vector3(0,0,rotationAngle) * Time.deltaTime);
	}
}
