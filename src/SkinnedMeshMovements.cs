/*
 * Moves a rigidbody between randomly chosen waypoints on the horizontal plane at speed, facing
 * where it moves. Within 1 unit of the target it draws another waypoint, which may be the same one
 * again.
 */
using UnityEngine;

public class SkinnedMeshMovements : MonoBehaviour {

    public float speed = 3;
    public Transform[] waypoints;
    private Rigidbody rigidBody;
    private int index;

    private void Start() {
        rigidBody = GetComponent<Rigidbody>();
        NewDestination();
    }

    private void Update() {
        // Determine which direction to rotate towards
        Vector3 targetDirection = speed * Vector3.Normalize(waypoints[index].position - transform.position);
        // The direction is normalized before y is cleared, so a height difference lowers
        // horizontal speed: (0.6, 0.8, 0) at speed 3 becomes (1.8, 0, 0).
        targetDirection.y = 0f;

        // Rotate the enemy to face the target.
        transform.rotation = Quaternion.LookRotation(targetDirection);

        rigidBody.velocity = targetDirection;

        Vector3 offset = waypoints[index].position - transform.position;
        offset.y = 0f;
        if (offset.magnitude < 1) {
            NewDestination();
        }
    }

    private void NewDestination() {
        index = Random.Range(0, waypoints.Length);
        rigidBody.velocity = Vector3.Normalize(waypoints[index].position - transform.position);
    }
}
