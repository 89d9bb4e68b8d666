using UnityEngine;

/// <summary>
/// Same back-and-forth as WheelMove but with a single shorter offset of 5 on either axis and faster
/// speed.
/// </summary>
public class WheelMoveMediumLength : MonoBehaviour
{
    Vector3 source;
    Vector3 destination;
    float speed = 0.5f, moveMagnitude = 5f;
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
            source = transform.position;

        if (isWheelMovingOnZaxis) {

            if (is_Z_opposite)
            {
                // One field serves both axes; only the branch for the active axis flips it.
                moveMagnitude = moveMagnitude * -1f;

            }

            destination = new Vector3(transform.position.x, transform.position.y, transform.position.z - moveMagnitude);
        } else {

            if (is_X_opposite) {
                moveMagnitude = moveMagnitude * -1f;
            }
            // Example: start x 2 gives destination x 7, or -3 when opposite.
            destination = new Vector3(transform.position.x + moveMagnitude, transform.position.y, transform.position.z);
		}
        }
		
	

	void FixedUpdate() {
        if (isCollided)
        {
            // Logs every physics step after a hit, not just once.
            print("Collided");
            wheelGroupRigidBody.velocity = Vector3.zero;
        }
        else if (!isCollided)
        { 
            // Speed 0.5 makes each leg take 2 s.
            transform.position = Vector3.Lerp(source, destination, Mathf.PingPong(Time.time * speed, 1f));


        }
    }

    void OnTriggerEnter(Collider col) {

		if (col.gameObject.tag == "Player") {
            // Stays true for the object's lifetime, keeping the wheel stopped.
            isCollided = true;
            //wheel body reaching player will be stuck.
		}

	}
}
