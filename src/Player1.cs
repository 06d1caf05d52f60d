/*
 * Drives a player's rigidbody from a joystick's vector and angle, and handles pickups by tag:
 * heart, shield, speed, rocket and machine gun. Start caches the components that Update uses.
 * OnTriggerEnter destroys each picked item and starts timed coroutines that undo temporary
 * effects. The coroutines are started by string name, so those strings must match the method
 * names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player1 : MonoBehaviour
{
    public float speedFactor;
    public Button joyStick;
    public float minSpeed;
    private Rigidbody rigidbody;
    private JoyStick joyStickComponent;
    public int player;
    public GameObject shield;
    public int shieldLifeTime;
    public int fastLifeTime;
    private bool fastActivated = false;
    public bool rocketItem = false;
    public float mgLifeTime;
    private AudioSource aud;
    public AudioClip itemCollected;
    // Use this for initialization
    void Start()
    {
        aud = GetComponent<AudioSource>();
        rigidbody = GetComponent<Rigidbody>();
        joyStickComponent = joyStick.GetComponent<JoyStick>();
    }

    // Update is called once per frame
    void Update()
    {
        // An angle of -1 on the joystick means stop. Any other value lets movement through, but
        // only while the stick is pressed.
        if (joyStick.GetComponent<JoyStick>().angle != -1)
        {
            if (joyStickComponent.pressed)
            {
                // Velocity is the stick vector scaled by speedFactor, plus minSpeed along the
                // angle so small deflections still move. Example: vectorX 0.5, speedFactor 4,
                // angle 0, minSpeed 1, deltaTime 0.02 gives 0.5·4·1.02 + 1·1.02 = 3.06.
                float velocityX = joyStickComponent.vectorX * speedFactor * (1 + Time.deltaTime) + Mathf.Cos(joyStickComponent.angle) * minSpeed * (1 + Time.deltaTime);
                float velocityZ = joyStickComponent.vectorY * speedFactor * (1 + Time.deltaTime) + Mathf.Sin(joyStickComponent.angle) * minSpeed * (1 + Time.deltaTime);
                // The current vertical velocity is kept so gravity still applies.
                rigidbody.velocity = new Vector3(velocityX, rigidbody.velocity.y, velocityZ);


                // Quaternion.EulerAngles takes radians, which matches the joystick's Atan2 angle.
                // The angle is negated to turn about the y axis.
                rigidbody.rotation = Quaternion.EulerAngles(0, -joyStickComponent.angle, 0);
            }
        }
        else
        {
            // Zeroes horizontal motion but keeps vertical velocity.
            rigidbody.velocity = new Vector3(0, this.GetComponent<Rigidbody>().velocity.y, 0);
        }

    }



    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("heart"))
        {
            aud.PlayOneShot(itemCollected);
            if (player == 1)
            {
                // Passes -5 to the Hoster method for this player. Any player value other than 1 is
                // treated as player 2.
                Hoster.reduceLiveP1Heart(-5);
            }
            else
            {
                Hoster.reduceLiveP2Heart(-5);
            }
            Destroy(other.gameObject);

        }
        else if (other.tag.Equals("shieldItem"))
        {
            aud.PlayOneShot(itemCollected);
            Destroy(other.gameObject);
            shield.SetActive(true);
            // Stopping first restarts the timer, so a second shield pickup gives a full new
            // lifetime instead of ending when the earlier timer does.
            StopCoroutine("waitForSecondsShield");
            StartCoroutine("waitForSecondsShield");

        }
        else if (other.tag.Equals("fastItem"))
        {
            aud.PlayOneShot(itemCollected);
            Destroy(other.gameObject);
            // Only one speed boost runs at a time. Extra pickups while it is active are used up
            // with no effect, so speedFactor is doubled once and halved once.
            if (!fastActivated)
            {
                GameObject g = transform.Find("FastEffect").gameObject;
                g.SetActive(true);
                fastActivated = true;
                speedFactor = speedFactor * 2;
                StartCoroutine("waitForSecondsFast");
            }
        }
        else if (other.tag.Equals("rocketItem"))
        {
            aud.PlayOneShot(itemCollected);
            // Rocket and machine gun exclude each other. The rocket is granted only when no
            // machine gun is active, and the item is destroyed either way.
            if (!GetComponentInChildren<Gun>().mgItem)
            {
                transform.Find("Gun").transform.Find("RocketHead").gameObject.active = true;
                GetComponentInChildren<Gun>().rocketItem = true;
            }

            Destroy(other.gameObject);
        }
        else if (other.tag.Equals("mgItem"))
        {
            aud.PlayOneShot(itemCollected);
            // The machine gun is granted only without a rocket, and its timer restarts on each
            // pickup.
            if (!GetComponentInChildren<Gun>().rocketItem)
            {
                transform.Find("Gun").transform.Find("MachineGun").gameObject.active = true;
                GetComponentInChildren<Gun>().mgItem = true;
                StopCoroutine("waitForSecondsMg");
                StartCoroutine("waitForSecondsMg");
            }

            Destroy(other.gameObject);
        }
    }

    IEnumerator waitForSecondsShield()
    {
        // WaitForSeconds runs on scaled time, so a paused game also pauses these timers.
        yield return new WaitForSeconds(shieldLifeTime);
        shield.SetActive(false);
    }

    IEnumerator waitForSecondsFast()
    {
        yield return new WaitForSeconds(fastLifeTime);
        GameObject g = transform.Find("FastEffect").gameObject;
        g.SetActive(false);
        // Halving reverses the doubling made at pickup.
        speedFactor = speedFactor / 2;
        fastActivated = false;
    }

    IEnumerator waitForSecondsMg()
    {
        yield return new WaitForSeconds(mgLifeTime);
        transform.Find("Gun").transform.Find("MachineGun").gameObject.active = false;
        GetComponentInChildren<Gun>().mgItem = false;

    }
}
