/*
 * Slides the object back and forth 1.2 units along x from where it starts, until a trigger tagged
 * "Player" enters; after that, each physics step zeroes the rigidbody's velocity instead of moving
 * it.
 */
using UnityEngine;

public class WheelMoveSmallLength : MonoBehaviour {

	private Vector3 source;
	private Vector3 destination;
	private float speed = .5f;
	public  bool isCollided;
	public Rigidbody wheelGroupRigidBody;
	public bool isWheelMovingOnXaxis;

	void Start () {
		isCollided = false;
		wheelGroupRigidBody = GetComponent<Rigidbody>();
		source = transform.position;
		if(isWheelMovingOnXaxis){
			// True sends the far end toward negative x, false toward positive x.
			destination = new Vector3(transform.position.x - 1.2f, transform.position.y, transform.position.z);
		}else{
			destination = new Vector3(transform.position.x + 1.2f, transform.position.y, transform.position.z);
		}
	}

	void FixedUpdate(){
		if (isCollided) {
			print ("Collided");
			wheelGroupRigidBody.velocity = Vector3.zero;
		} else if (!isCollided) {
			// PingPong of time times 0.5 runs 0 to 1 and back, so one round trip takes 4 seconds.
			transform.position = Vector3.Lerp (source, destination, Mathf.PingPong (Time.time * speed, 1));
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			// Nothing in this class clears the flag again.
			isCollided = true;
		}
	}
}
