/*
 * Moves the object back and forth between its start point and a point 5 units down z (or 6.5 units
 * up x), and stops it for good once a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class BombMove : MonoBehaviour
{
    private Vector3 source;
    private Vector3 destination;
    public bool isCollided;
    public Rigidbody bombGroupRigidBody;
    public bool isBombMovingOnZaxis;

    private float speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        isCollided = false;
        bombGroupRigidBody = GetComponent<Rigidbody>();
        source = transform.position;
        if (isBombMovingOnZaxis)
        {
            destination = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5f);
        }
        else
        {
            destination = new Vector3(transform.position.x + 6.5f, transform.position.y, transform.position.z);
        }
    }

    void FixedUpdate()
    {
        if (isCollided)
        {
            bombGroupRigidBody.velocity = Vector3.zero;
        }
        else if (!isCollided)
        {
            // PingPong runs 0 to 1 and back as time passes, so at speed 0.5 each one-way trip
            // takes 2 seconds. Time.time is counted from game start, not from Start().
            transform.position = Vector3.Lerp(source, destination, Mathf.PingPong(Time.time * speed, 1f));
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Nothing here sets this back to false, so once it is true the position updates stop
            // for good.
            isCollided = true;
        }
    }
}
