/*
 * Runs a two-player match and keeps its state in static fields, so other components such as Bullet
 * and deepGround call its static methods without a reference. Awake copies inspector references
 * into those statics, spawns both player prefabs, hands them to UIManager and CameraBehaviour, and
 * starts a Ready, Steady, Go countdown during which both players are inactive. The hit methods
 * take lives, play a sound and push the tank upward; the Heart variants skip the sound and the
 * push. Both kinds refresh the two life labels, toggle a Steam effect at three lives or fewer, and
 * call lost at zero. The static methods need Awake to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Hoster : MonoBehaviour
{
    /// <summary>
    /// Shared across the scene; deepGround writes these directly before calling the Heart variants.
    /// </summary>
    public static int livePlayer1;
    public static int livePlayer2;
    public int lives;
    public Text livesPlayer1;
    public Text livesPlayer2;
    public GameObject endCanvas;
    public static GameObject endCanvasS;

    public GameObject info;
    public static GameObject information;
    public GameObject standart;
    public static GameObject standartS;
    public Text ready1;
    public Text ready2;

    public static Text ready1S;
    public static Text ready2S;

    private static Text liveP1;
    private static Text liveP2;

    public GameObject player1;
    public GameObject player2;

    /// <summary>
    /// Instances spawned in Awake; each must have a child named "Player 1" with a Rigidbody and a
    /// "Steam" child, including p2.
    /// </summary>
    private static GameObject p1;
    private static GameObject p2;

    public float yForce;
    public static float yForceS;

    private static AudioSource aud;
    public AudioClip hit;
    private static AudioClip hitS;

    public Button pauseButton;
    public GameObject backPressed;

    /// <summary>
    /// Set by lost and reset at the end of Awake.
    /// </summary>
    public static bool end;
    void Awake()
    {
        hitS = hit;
        aud = GetComponent<AudioSource>();

        standartS = standart;
        livePlayer1 = lives;
        livePlayer2 = lives;
        endCanvasS = endCanvas;
        yForceS = yForce;
        information = info;

        p1 = Instantiate(player1);
        p2 = Instantiate(player2);
        UIManager.player1 = p1;
        UIManager.player2 = p2;
        // The camera follows child 0 of each spawned player.
        GetComponent<CameraBehaviour>().player1Transform = p1.transform.GetChild(0);
        GetComponent<CameraBehaviour>().player2Transform = p2.transform.GetChild(0);

        ready1S = ready1;
        ready2S = ready2;
        ready1S.text = "READY";
        ready2S.text = "READY";
        ready1S.GetComponent<Animation>().Play("readySteadyGo");
        ready2S.GetComponent<Animation>().Play("readySteadyGo");
        // Players stay inactive until the Go coroutine fires at 2 seconds.
        p1.SetActive(false);
        p2.SetActive(false);

        liveP1 = livesPlayer1;
        liveP2 = livesPlayer2;
        // Passing 0 fills both labels and sets the Steam state without taking a life or playing
        // the sound, but the upward push is still applied.
        reduceLiveP1(0);
        reduceLiveP2(0);
        // Kept off until Go, so the match cannot be paused during the countdown.
        pauseButton.enabled = false;
        CountDown();
        end = false;
    }

    /// <summary>
    /// All three coroutines start together and each waits from now, so Steady fires at 1 s, Go at 2
    /// s, and the text clears at 3.5 s.
    /// </summary>
    public void CountDown()
    {
        StartCoroutine(Steady());
        StartCoroutine(Go());
        StartCoroutine(Finish());
    }
    /// <summary>
    /// Closes the back popup and resumes by reactivating both players.
    /// </summary>
    public void backClosedClicked()
    {
        p1.SetActive(true);
        p2.SetActive(true);
        backPressed.GetComponent<Animation>().Play("closeAnim");
    }
    public void quitClicked()
    {
        p1.SetActive(true);
        p2.SetActive(true);
        backPressed.GetComponent<Animation>().Play("closeAnim");
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is Android's back key; while it is held this runs every frame, freezing play by
        // deactivating both players and showing the popup.
        if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            p1.SetActive(false);
            p2.SetActive(false);
            backPressed.active = true;
            backPressed.GetComponent<Animation>().Play("popUp");
        }
    }
    IEnumerator Steady()
    {
        yield return new WaitForSeconds(1f);
        ready1S.text = "Steady";
        ready2S.text = "Steady";
        ready1S.GetComponent<Animation>().Play("readySteadyGo");
        ready2S.GetComponent<Animation>().Play("readySteadyGo");
    }
    IEnumerator Go()
    {
        yield return new WaitForSeconds(2f);
        ready1S.text = "Go!!!";
        ready2S.text = "Go!!!";
        ready1S.GetComponent<Animation>().Play("readySteadyGo");
        ready2S.GetComponent<Animation>().Play("readySteadyGo");
        p1.SetActive(true);
        p2.SetActive(true);
        pauseButton.enabled = true;
    }
    IEnumerator Finish()
    {
        yield return new WaitForSeconds(3.5f);
        ready1S.text = string.Empty;
        ready2S.text = string.Empty;
    }
    public static void reduceLiveP1(int i)
    {
        if (i > 0)
        {
            aud.PlayOneShot(hitS);
        }
        p1.transform.Find("Player 1").GetComponent<Rigidbody>().AddForce(new Vector3(0, yForceS, 0));
        // Example: 5 lives and a hit of 1 show 4; at 3 the Steam effect appears; at 0 lost(1)
        // runs.
        livePlayer1 -= i;
        liveP1.text = string.Empty + livePlayer1;
        liveP2.text = string.Empty + livePlayer2;
        if (livePlayer1 <= 3)
        {
            p1.transform.Find("Player 1").transform.Find("Steam").gameObject.active = true;
        }
        else
        {
            p1.transform.Find("Player 1").transform.Find("Steam").gameObject.active = false;
        }
        if (livePlayer1 <= 0)
        {
            lost(1);
        }
    }
    /// <summary>
    /// Same as reduceLiveP1 but without the hit sound and the upward push.
    /// </summary>
    public static void reduceLiveP1Heart(int i)
    {
        livePlayer1 -= i;
        liveP1.text = string.Empty + livePlayer1;
        liveP2.text = string.Empty + livePlayer2;
        if (livePlayer1 <= 3)
        {
            p1.transform.Find("Player 1").transform.Find("Steam").gameObject.active = true;
        }
        else
        {
            p1.transform.Find("Player 1").transform.Find("Steam").gameObject.active = false;
        }
        if (livePlayer1 <= 0)
        {
            lost(1);
        }
    }
    /// <summary>
    /// i is the losing player: 1 plays the p2Won animation, any other value plays p1Won.
    /// </summary>
    public static void lost(int i)
    {
        end = true;
        standartS.SetActive(false);
        endCanvasS.SetActive(true);
        endCanvasS.GetComponent<Animation>().Play("popUp");
        p1.SetActive(false);
        p2.SetActive(false);
        if (i == 1)
        {
            information.GetComponent<Animation>().Play("p2Won");
        }
        else
        {
            information.GetComponent<Animation>().Play("p1Won");
        }
    }
    public static void reduceLiveP2(int i)
    {
        if (i > 0)
        {
            aud.PlayOneShot(hitS);
        }
        p2.transform.Find("Player 1").GetComponent<Rigidbody>().AddForce(new Vector3(0, yForceS, 0));
        livePlayer2 -= i;
        liveP1.text = string.Empty + livePlayer1;
        liveP2.text = string.Empty + livePlayer2;
        if (livePlayer2 <= 3)
        {
            p2.transform.Find("Player 1").transform.Find("Steam").gameObject.active = true;
        }
        else
        {
            p2.transform.Find("Player 1").Find("Steam").gameObject.active = false;
        }
        if (livePlayer2 <= 0)
        {
            lost(2);
        }
    }
    public static void reduceLiveP2Heart(int i)
    {
        livePlayer2 -= i;
        liveP1.text = string.Empty + livePlayer1;
        liveP2.text = string.Empty + livePlayer2;
        if (livePlayer2 <= 3)
        {
            p2.transform.Find("Player 1").transform.Find("Steam").gameObject.active = true;
        }
        else
        {
            p2.transform.Find("Player 1").Find("Steam").gameObject.active = false;
        }
        if (livePlayer2 <= 0)
        {
            lost(2);
        }
    }
}
