/*
 * Shows and toggles the sound, music and vibration settings stored in PlayerPrefs. A value of 0
 * means on and 1 means off, so a key that was never set counts as on. Each press handler writes
 * the new value, then calls actualizePics, which applies the stored values to the icons, the
 * listener volume and the music source.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour
{
    public Sprite loud;
    public Sprite mute;

    public Sprite yes;
    public Sprite no;

    public Image music;
    public Image sound;
    public Image vibrate;

    public GameObject gWithMusic;



    void Awake()
    {


        actualizePics();
    }

    public void actualizePics()
    {
        //sound on/off button
        if (PlayerPrefs.GetInt("sound") == 0)//sound on
        {
            sound.sprite = loud;
            // AudioListener.volume is global, so this mutes or unmutes all audio, music included.
            AudioListener.volume = 1;

        }
        else
        {
            //sound is off
            sound.sprite = mute;
            AudioListener.volume = 0;

        }

        //music on/off button

        if (PlayerPrefs.GetInt("music") == 0)//music on
        {
            music.sprite = loud;

            // Music is switched by enabling or disabling the AudioSource on gWithMusic.
            gWithMusic.GetComponent<AudioSource>().enabled = true;

        }
        else
        {
            //music is off
            music.sprite = mute;
            gWithMusic.GetComponent<AudioSource>().enabled = false;

        }


        //vibrate button

        if (PlayerPrefs.GetInt("vibrate") == 0)//vibration on
        {
            vibrate.sprite = yes;

        }
        else
        {
            //vibration is off
            vibrate.sprite = no;

        }
    }

    public void soundPressed()
    {
        if (PlayerPrefs.GetInt("sound") == 0)//sound on
        {
            // Sound and music are switched together: turning sound off also turns music off, and
            // turning sound on turns music back on.
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("music", 1);

        }
        else
        {

            PlayerPrefs.SetInt("music", 0);

            PlayerPrefs.SetInt("sound", 0);
        }
        actualizePics();



    }

    public void musicPressed()
    {
        // Music can only be turned back on while sound is on. When sound is off, this press leaves
        // the settings unchanged.
        if (PlayerPrefs.GetInt("music") == 0)//music on
        {
            PlayerPrefs.SetInt("music", 1);


        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {

            PlayerPrefs.SetInt("music", 0);

        }
        actualizePics();



    }

    /// <summary>
    /// Only stores the flag and updates the icon. RocketBullet reads it before vibrating.
    /// </summary>
    public void vibratePressed()
    {
        if (PlayerPrefs.GetInt("vibrate") == 0)//vibration on
        {
            PlayerPrefs.SetInt("vibrate", 1);


        }
        else
        {

            PlayerPrefs.SetInt("vibrate", 0);

        }
        actualizePics();



    }
}
