/*
 * Rocket projectile that destroys wood and stone it touches. It damages the opposing player by 5
 * and destroys itself when it hits that player or a wall. A particle effect is spawned wherever it
 * is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RocketBullet : MonoBehaviour
{
    public bool player1;
    private Rigidbody rigidbody;
    private Transform childTransform;
    public ParticleSystem destroyEffect;

    // Use this for initialization
    void Start()
    {
        childTransform = transform.GetChild(0).transform;
        rigidbody = GetComponent<Rigidbody>();
        // A vibrate setting of 0 means on, and an unset key reads as 0, so the phone vibrates by
        // default.
        if (PlayerPrefs.GetInt("vibrate") == 0)
        {
            Handheld.Vibrate();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Wood and stone are destroyed without destroying the rocket, so it carries on through
        // them.
        if (other.tag.Equals("Wood"))
        {
            Destroy(other.gameObject);
        }
        else if (other.tag.Equals("Stone"))
        {
            Destroy(other.gameObject);
        }
        // player1 marks which side fired, so the rocket ignores its own shooter.
        if (other.tag.Equals("Player1") && !player1)
        {
            Hoster.reduceLiveP1(5);
            Destroy(gameObject);
        }
        else if (other.tag.Equals("Player2") && player1)
        {
            Hoster.reduceLiveP2(5);
            Destroy(gameObject);
        }
        else if (other.tag.Equals("verticalWall") || other.tag.Equals("horizontalWall"))
        {
            Destroy(gameObject);
        }
    }

    public void OnDestroy()
    {
        // OnDestroy runs however the rocket is removed, so every branch above that destroys it
        // also spawns the effect.
        ParticleSystem effect = Instantiate(destroyEffect);
        effect.transform.position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
