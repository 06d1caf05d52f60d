/*
 * Handles one projectile's trigger contacts. Wood takes one life from its Wood component and
 * destroys the bullet. Stone and vertical or horizontal walls reflect the velocity and mirror the
 * child model's yaw, and a second such contact destroys it. Touching the opposing player's tag
 * takes one life through Hoster's static methods and may vibrate. The opposing player's shield
 * destroys it, and a dWall contact clears loud so OnDestroy spawns no particle effect. Gun sets
 * player1 when it spawns the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Never read or written in this class.
    /// </summary>
    private bool otherThingTouched;
    public bool player1;
    /// <summary>
    /// Set after the first bounce off stone or a wall; the next such contact destroys the bullet.
    /// </summary>
    private bool bounced;
    private Rigidbody rigidbody;
    private Transform childTransform;

    public ParticleSystem destroyEffect;
    /// <summary>
    /// Starts true in Start and is cleared only by a dWall contact.
    /// </summary>
    private bool loud;

    // Start is called before the first frame update
    void Start()
    {
        loud = true;
        // Child 0 holds the visible model; its yaw is mirrored on each bounce so it keeps pointing
        // along the reflected velocity.
        childTransform = gameObject.transform.GetChild(0).transform;
        rigidbody = GetComponent<Rigidbody>();
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Wood"))
        {
            other.GetComponent<Wood>().reduceLive(1);
            Destroy(this.gameObject);
        }else if(other.tag.Equals("Stone"))
        {
            if(bounced)
            {
                Destroy(this.gameObject);
            }
            bounced = true;
            Vector3 relPos = other.gameObject.transform.position - transform.position;
            // Angle between the direction to the stone's centre and the bullet's forward axis.
            // From 45 to 135 degrees the stone lies to the side, so x is reversed; otherwise it
            // lies ahead or behind, so z is reversed. For example, relPos (1, 0, 0.2) with forward
            // (0, 0, 1) gives about 79 degrees and flips x.
            float angle = Vector3.Angle(relPos, transform.forward);
            if(angle > 45 && angle < 135)
            {
                rigidbody.velocity = new Vector3(- rigidbody.velocity.x, 0, rigidbody.velocity.z);
                // Mirrors the model's yaw to match the x flip, e.g. 30 becomes 150.
                childTransform.eulerAngles = new Vector3(0, 180 - childTransform.transform.eulerAngles.y, 0);
            }
            else 
            {
                // Mirrors the model's yaw to match the z flip, e.g. 30 becomes 330.
                childTransform.eulerAngles = new Vector3(0, 360 - childTransform.transform.eulerAngles.y, 0);
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, - rigidbody.velocity.z);
            }
        }
        
        // This chain is separate from the Wood/Stone chain above, so a stone contact is also
        // checked against these tags.
        if (other.tag.Equals("Wall"))
        {
            Destroy(this.gameObject);
        }else if(other.tag.Equals("Player1") && !player1)
        {
            Hoster.reduceLiveP1(1);
            // PlayerPrefs.GetInt returns 0 for a missing key, so vibration is on unless "vibrate"
            // is saved as nonzero.
            if(PlayerPrefs.GetInt("vibrate") == 0)
            {
                Handheld.Vibrate();
            }
            Destroy(this.gameObject);
        }else if (other.tag.Equals("Player2") && player1)
        {
            Hoster.reduceLiveP2(1);
            if (PlayerPrefs.GetInt("vibrate") == 0)
            {
                Handheld.Vibrate();
            }
            Destroy(this.gameObject);
        }else if (other.tag.Equals("verticalWall"))
        {
            if (bounced)
            {
                Destroy(this.gameObject);
            }
            childTransform.eulerAngles = new Vector3(0, 180 - childTransform.transform.eulerAngles.y, 0);
            rigidbody.velocity = new Vector3(- rigidbody.velocity.x, 0, rigidbody.velocity.z);
            bounced = true;
        }
        else if (other.tag.Equals("horizontalWall"))
        {
            if (bounced)
            {
                Destroy(this.gameObject);
            }
            childTransform.eulerAngles =  new Vector3(0, 360 - childTransform.transform.eulerAngles.y, 0);
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, - rigidbody.velocity.z);
            bounced = true;
        }
        else if(other.tag.Equals("shieldPlayer1") && !player1)
        {
            Destroy(this.gameObject);
        }
        else if(other.tag.Equals("shieldPlayer2") && player1)
        {
            Destroy(this.gameObject);
        }
        else if(other.tag.Equals("dWall"))
        {
            loud = false;
        }
    }
    public void OnDestroy()
    {
        // Spawns the destroy effect where the bullet ended, for every kind of destruction except
        // after a dWall contact.
        if (loud)
        {
            ParticleSystem instance = Instantiate(destroyEffect);
            instance.transform.position = transform.position;
        }

    }
}
