/*
 * Each LateUpdate drives the camera's rigidbody toward the midpoint of the two player transforms.
 * The camera is raised to minHeight plus heightConstant times the players' distance, so it climbs
 * as they separate. The velocity is twice the remaining offset, and it is zeroed when below
 * minVelocity, so small offsets leave the camera still. Hoster assigns both transforms in its
 * Awake.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    public Transform player1Transform;
    public Transform player2Transform;

    public float minVelocity;

    public float minHeight;
    private float actualDistancePlayers;
    public float heightConstant;

    private Rigidbody rigid;
    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void LateUpdate()
    {
        actualDistancePlayers = Vector3.Distance(player1Transform.position, player2Transform.position);
        Vector3 wishVector = player2Transform.position + 0.5f * (player1Transform.position - player2Transform.position);
        // Example: players 10 apart, minHeight 5, heightConstant 0.5 give a target height of 10.
        wishVector = new Vector3(wishVector.x, minHeight + actualDistancePlayers * heightConstant, wishVector.z);

        Vector3 velocity = (wishVector - this.transform.position) * 2;
        if(velocity.magnitude > minVelocity)
        {
            rigid.velocity = velocity;
        }
        else
        {
            rigid.velocity = new Vector3(0, 0, 0);
        }
    }
}
