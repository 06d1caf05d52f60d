/*
 * Handles a projectile's collisions by tag: it destroys itself on anything it can hit, and deals
 * one point of damage through Hoster to the opposing player only. The player1 flag decides which
 * side fired it, so it passes through its own player and shield. Its OnDestroy spawns the destroy
 * particle effect wherever it was removed. Untagged or unlisted objects leave it untouched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MgBullet : MonoBehaviour
{
    /// <summary>
    /// True for shots of player 1: they damage and stop at Player2 and shieldPlayer2; false
    /// reverses both.
    /// </summary>
    public bool player1;
    private Rigidbody rigidbody;
    private Transform childTransform;
    public ParticleSystem destroyEffect;
    // Use this for initialization
    void Start()
    {
        childTransform = transform.GetChild(0).transform;
        rigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Wood"))
        {
            Destroy(gameObject);
        }
        else if (other.tag.Equals("Stone"))
        {
            Destroy(gameObject);
        }
        // A new if-chain, but no tag can match both chains, so at most one Destroy runs per
        // contact.
        if (other.tag.Equals("Wall"))
        {
            Destroy(gameObject);
        }
        else if (other.tag.Equals("Player1") && !player1)
        {
            Hoster.reduceLiveP1(1);
            Destroy(gameObject);
        }
        else if (other.tag.Equals("verticalWall"))
        {
            Destroy(gameObject);
        }
        else if (other.tag.Equals("horizontalWall"))
        {
            Destroy(gameObject);
        }
        else if (other.tag.Equals("Player2") && player1)
        {
            Hoster.reduceLiveP2(1);
            Destroy(gameObject);
        }
        else if (other.tag.Equals("shieldPlayer1") && !player1)
        {
            Destroy(gameObject);
        }
        else if (other.tag.Equals("shieldPlayer2") && player1)
        {
            Destroy(gameObject);
        }
    }

    public void OnDestroy()
    {
        ParticleSystem effect = Instantiate(destroyEffect);
        // The effect starts at the origin, so it is moved to the bullet's last position.
        effect.transform.position = transform.position;
    }
}
