/*
 * Drives the start menu: it sends first-time players to the tutorial and shows the shop popup
 * every few launches for players without the super package. It unlocks mode buttons from the
 * PlayerPrefs purchase flags and loads the chosen scene. Purchase flags are read from PlayerPrefs,
 * where other code can also write them, so actualizeLocks and openMyAd reflect whatever flags
 * exist when called. On Android, the back key opens a quit dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class StartUIManager : MonoBehaviour
{

    public ScrollRect scrollRect;

    public GameObject ad;
    public GameObject settings;


    public GameObject noAds;
    public GameObject smallPackage;

    public GameObject superPackage;
    public GameObject proIcon;


    public GameObject saharaPlay;
    public GameObject saharaLock;

    public GameObject beastPlay;
    public GameObject beastLock;

    public GameObject royalPlay;
    public GameObject royalLock;

    public GameObject duellPlay;
    public GameObject duellLock;

    public GameObject backPressed;

    public GameObject boughtSuccsessfully;

    public IAPButton s;
    public IAPListener ial;
    // Use this for initialization
    void Start()
    {
        scrollRect.velocity = Vector2.right * 2000;


        // GetInt returns 0 for a missing key, so a fresh install with no "tutorial" key also goes
        // to the tutorial.
        if (PlayerPrefs.GetInt("tutorial") == 0)
        {
            //first time entering the game
            Application.LoadLevel("Tutorial");
        }

        if (PlayerPrefs.GetInt("Super_Package") == 1)
        {
            proIcon.active = false;

        }

        // Launch counter: values run 0,1,2, and on the 4th start the value 3 opens the ad and
        // resets to 0, which the next line makes 1. The ad then repeats every third start.
        if (PlayerPrefs.GetInt("Super_Package") != 1)
        {
            //not super package
            if (PlayerPrefs.GetInt("myad") == 3)
            {
                openMyAd();
                PlayerPrefs.SetInt("myad", 0);
            }
            PlayerPrefs.SetInt("myad", PlayerPrefs.GetInt("myad") + 1);
        }


        settings.active = true;
        settings.active = false;

        actualizeLocks();
    }

    /// <summary>
    /// Only ever unlocks: Small_Package opens Sahara, and Super_Package opens all four modes;
    /// nothing is locked again here.
    /// </summary>
    public void actualizeLocks()
    {
        if (PlayerPrefs.GetInt("Small_Package") == 1)
        {
            saharaLock.active = false;
            saharaPlay.active = true;

        }
        if (PlayerPrefs.GetInt("Super_Package") == 1)
        {
            saharaLock.active = false;
            saharaPlay.active = true;
            beastLock.active = false;
            beastPlay.active = true;

            royalLock.active = false;
            royalPlay.active = true;

            duellLock.active = false;
            duellPlay.active = true;
        }
    }

    public void tutorialClicked()
    {
        Application.LoadLevel("Tutorial");
    }

    public void standartSceneClicked()
    {
        Application.LoadLevel("StandartMode");
    }

    public void closedAdClicked()
    {

        // Refreshes the locks first, so a package bought inside the popup takes effect when it
        // closes.
        actualizeLocks();
        ad.GetComponent<Animation>().Play("closeAnim");
    }


    /// <summary>
    /// Hides the offers already owned; checks are cumulative, so Super_Package hides all three and
    /// Small_Package also hides the no-ads offer.
    /// </summary>
    public void openMyAd()
    {
        ad.active = true;
        boughtSuccsessfully.active = false;
        ad.GetComponent<Animation>().Play("popUp");

        if (PlayerPrefs.GetInt("Remove_Ads") == 1)
        {
            noAds.active = false;
        }
        if (PlayerPrefs.GetInt("Small_Package") == 1)
        {
            noAds.active = false;
            smallPackage.active = false;
        }
        if (PlayerPrefs.GetInt("Super_Package") == 1)
        {
            noAds.active = false;
            smallPackage.active = false;
            superPackage.active = false;
        }





    }

    public void settingsClicked()
    {
        settings.active = true;
        settings.GetComponent<Animation>().Play("popUp");
    }

    public void settingsClosedClicked()
    {
        settings.GetComponent<Animation>().Play("closeAnim");
    }

    public void beastSceneClicked()
    {
        Application.LoadLevel("BeastMode");
    }

    public void saharaSceneClicked()
    {
        Application.LoadLevel("SaharaMode");
    }


    public void duellSceneClicked()
    {
        Application.LoadLevel("DuellMode");
    }

    public void royalSceneClicked()
    {
        Application.LoadLevel("RoyalMode");
    }




    public void helpSceneClicked()
    {
        Application.LoadLevel("help");
    }

    public void backClosedClicked()
    {
        backPressed.GetComponent<Animation>().Play("closeAnim");
    }

    public void quitClicked()
    {
        backPressed.GetComponent<Animation>().Play("closeAnim");
        // The close animation is started, but Quit is called in the same frame.
        Application.Quit();
    }

    /// <summary>
    /// Sets the flag directly and shows the confirmation; actualizeLocks applies it when the popup
    /// closes.
    /// </summary>
    public void buy_remove_ads()
    {
        PlayerPrefs.SetInt("Remove_Ads", 1);
        Debug.Log("shoul buy remove ads");
        boughtSuccsessfully.active = true;
    }

    public void buy_small_package()
    {
        Debug.Log("You should bought small package");
        PlayerPrefs.SetInt("Small_Package", 1);
        boughtSuccsessfully.active = true;
    }

    public void buy_super_package()
    {
        Debug.Log("You should bought super package");
        PlayerPrefs.SetInt("Super_Package", 1);
        boughtSuccsessfully.active = true;
        // Hides the pro icon immediately, matching the check Start makes on later launches.
        proIcon.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Back-button handling is limited to Android, where Escape is the system back key.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                backPressed.active = true;
                backPressed.GetComponent<Animation>().Play("popUp");

            }
        }
    }
}
