using UnityEngine;

/// <summary>
/// Slides the wheel back and forth between its start point and an offset of 8 on z or 9 on x,
/// freezing on player contact.
/// </summary>
public class WheelMove : MonoBehaviour
{
    Vector3 source;
    Vector3 destination;
    float speed = 0.35f, zMoveMagnitude = 8f, xMoveMagnitude = 9f;
    public bool isCollided;
    public Rigidbody wheelGroupRigidBody;


    public bool isWheelMovingOnZaxis; //if wheel will move back and forth on z axis
    public bool is_Z_opposite; //For wheels rotating in opposite direction segment

    public bool is_X_opposite; //For wheels rotating in opposite direction segment



    // Use this for initialization
    void Start()
    {
        isCollided = false;
        wheelGroupRigidBody = GetComponent<Rigidbody>();
        // Start position is captured once; destination is derived from it.
        source = transform.position;

        if (isWheelMovingOnZaxis) {

            if (is_Z_opposite)
            {
                // Flipping the sign reverses direction: default moves toward -z by 8, opposite
                // toward +z by 8.
                zMoveMagnitude = zMoveMagnitude * -1f;

            }

            destination = new Vector3(transform.position.x, transform.position.y, transform.position.z - zMoveMagnitude);
        } else {

            if (is_X_opposite) {
                // Default moves +9 on x; opposite moves -9.
                xMoveMagnitude = xMoveMagnitude * -1f;
            }
            destination = new Vector3(transform.position.x + xMoveMagnitude, transform.position.y, transform.position.z);
		}
        }
		
	

	void FixedUpdate() {
        if (isCollided)
        {
            wheelGroupRigidBody.velocity = Vector3.zero;
        }
        else if (!isCollided)
        {
            // PingPong over Time.time * 0.35 takes about 2.86 s per leg; position is set directly,
            // so physics velocity is unused while moving.
            transform.position = Vector3.Lerp(source, destination, Mathf.PingPong(Time.time * speed,1f));
        }

    }

    /// <summary>
    /// Once set, isCollided is never cleared here, so the wheel stays stopped.
    /// </summary>
    void OnTriggerEnter(Collider col) {

		if (col.gameObject.tag == "Player") {
            isCollided = true;
            //wheel body reaching player will be stuck.
		}

	}
}
