/*
 * Each frame reads aim and fire state from a JoyStickGun component on the joyStick button, turns
 * the gun to face the stick, and fires one of three projectile kinds. Normal shots need both
 * cooldowns expired and the fire flag at 1, which the gun resets to 0. After munitionAmount shots
 * a longer reload starts. A held rocket item fires a single rocket and is then consumed. With an
 * mg item, machine-gun bullets stream at mgReloadTime intervals while mgFire holds. Every spawned
 * projectile receives isPlayer1 so its hit checks know its owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour
{
    public Button joyStick;
    public GameObject bullet;
    public GameObject rocketBullet;
    public GameObject mgBullet;
    public float mgBulletSpeed;
    public float bulletSpeed;

    public float mgReloadTime;
    /// <summary>
    /// Counts down only while the mg is firing; it starts at 0, so the first mg shot is immediate.
    /// </summary>
    private float mgReloadTimef;

    public float rocketBulletSpeed;

    public bool isPlayer1;

    private JoyStickGun joyStickGunComponent;

    public float reloadTime;
    public float reloadTimePerBullet;
    public int munitionAmount;

    /// <summary>
    /// Shots left in the current magazine; it refills to munitionAmount when it reaches 0.
    /// </summary>
    private int munitionAmountf;

    /// <summary>
    /// Both timers start at 0 and are decremented every frame, so the first normal shot needs no
    /// wait.
    /// </summary>
    private float reloadTimef;
    private float reloadTimePerBulletf;

    public bool rocketItem;
    public bool mgItem;

    public Color blue;
    public Color red;
    public Color endTrail;

    private GameObject tankHead;

    public GameObject spawnPoint;
    AudioSource aud;
    public AudioClip normalShot;
    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        joyStickGunComponent = joyStick.GetComponent<JoyStickGun>();
        munitionAmountf = munitionAmount;
        tankHead = transform.Find("tankHead").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Converts the radian Atan2 result to degrees and negates it, e.g. stick straight up (x 0,
        // y 1) gives pi/2 and so -90.
        float angle = (-Mathf.Atan2(joyStickGunComponent.vectorY, joyStickGunComponent.vectorX) * 360) / (2 * Mathf.PI);
        reloadTimef -= Time.deltaTime;
        reloadTimePerBulletf -= Time.deltaTime;

        if (joyStickGunComponent.fire == 1 && reloadTimef < 0 && reloadTimePerBulletf < 0)
        {
            // While an mg item is held without a rocket, a fire press does nothing here; mg shots
            // come only from the block below.
            if (!rocketItem && !mgItem)
            {
                munitionAmountf--;
                reloadTimePerBulletf = reloadTimePerBullet;
                // Example with munitionAmount 3: shots leave 2, 1, then 0, at which point the long
                // reload starts and the magazine refills to 3.
                if (munitionAmountf == 0)
                {
                    reloadTimef = reloadTime;
                    munitionAmountf = munitionAmount;
                }
                // Clearing the flag makes one press yield one shot.
                joyStickGunComponent.fire = 0;

                GameObject bullet1 = Instantiate(bullet);
                aud.PlayOneShot(normalShot);
                // The bullet prefab's second child must carry the TrailRenderer; its start colour
                // marks the owner.
                TrailRenderer trail = bullet1.transform.GetChild(1).GetComponent<TrailRenderer>();
                if (isPlayer1)
                {


                    trail.startColor = blue;
                    trail.endColor = endTrail;
                }
                else
                {
                    trail.startColor = red;
                    trail.endColor = endTrail;
                }




                bullet1.transform.position = spawnPoint.transform.position;
                bullet1.GetComponent<Bullet>().player1 = isPlayer1;
                bullet1.transform.GetChild(0).transform.eulerAngles = new Vector3(0, angle + 180, 0);
                // Velocity lies in the XZ plane along the stick angle taken as radians. The (1 +
                // deltaTime) factor scales speed with frame time, e.g. speed 10 at 0.02 s becomes
                // 10.2.
                bullet1.GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Cos(joyStickGunComponent.angle) * bulletSpeed * (1 + Time.deltaTime), 0, Mathf.Sin(joyStickGunComponent.angle) * bulletSpeed * (1 + Time.deltaTime));
                tankHead.GetComponent<Animation>().Play("tankHeadShot");
            }
            else if (rocketItem)
            {
                // A rocket item is consumed by a single shot, and rocket shots ignore the normal
                // shot cooldowns.
                rocketItem = false;
                joyStickGunComponent.fire = 0;

                GameObject bullet1 = Instantiate(rocketBullet);
                Transform rocketTransform = bullet1.transform;
                rocketTransform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
                bullet1.GetComponent<RocketBullet>().player1 = isPlayer1;
                rocketTransform.GetChild(0).transform.eulerAngles = new Vector3(rocketTransform.rotation.x, angle + 180, rocketTransform.rotation.z);
                bullet1.GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Cos(joyStickGunComponent.angle) * rocketBulletSpeed * (1 + Time.deltaTime), 0, Mathf.Sin(joyStickGunComponent.angle) * rocketBulletSpeed * (1 + Time.deltaTime));
                // Hides the rocket model on the tank once the item is used.
                this.transform.Find("RocketHead").gameObject.active = false;
            }
        }
        // The cooldown pauses rather than resets when firing stops. For example, mgReloadTime 0.1
        // gives about ten shots per second while held.
        if (mgItem && joyStickGunComponent.mgFire)
        {

            mgReloadTimef -= Time.deltaTime;

            if (mgReloadTimef < 0)
            {
                mgReloadTimef = mgReloadTime;
                GameObject bullet1 = Instantiate(mgBullet);
                bullet1.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
                bullet1.GetComponent<MgBullet>().player1 = isPlayer1;
                bullet1.transform.GetChild(0).transform.eulerAngles = new Vector3(0, angle + 180, 0);
                bullet1.GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Cos(joyStickGunComponent.angle) * mgBulletSpeed * (1 + Time.deltaTime), 0, Mathf.Sin(joyStickGunComponent.angle) * mgBulletSpeed * (1 + Time.deltaTime));
            }

        }
        // Applied every frame, whether or not a shot is fired.
        transform.eulerAngles = new Vector3(0, angle, 0);
    }
}
