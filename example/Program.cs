// The start: plays one seeded session as a player would, printing what the player would see.
using System;
using UnityEngine;

public static class Program
{
    static void Say(string line) => Console.WriteLine("> " + line);

    public static void Main()
    {
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        Engine.Load("StartScene");
        Engine.Frame();
        Say("first launch opens: " + Application.loadedLevelName);
        var tutorial = UnityEngine.Object.FindObjectOfType<Tutorial>();
        for (int step = 1; Application.loadedLevelName == "Tutorial"; step++)
        {
            tutorial.nextClicked();
            Engine.Frame();
            Say("Next " + step + ": " + (step < 9 ? "panel t" + (step + 1) + " open: " + GameObject.Find("t" + (step + 1)).activeSelf : Application.loadedLevelName));
        }
        Engine.Frame();

        var menu = UnityEngine.Object.FindObjectOfType<StartUIManager>();
        menu.settingsClicked();
        var settings = menu.settings.GetComponent<SettingsScript>();
        settings.soundPressed();
        Say("sound off: volume " + AudioListener.volume + ", music playing: " + settings.gWithMusic.GetComponent<AudioSource>().enabled);
        settings.soundPressed();
        Say("sound on: volume " + AudioListener.volume + ", music playing: " + settings.gWithMusic.GetComponent<AudioSource>().enabled);
        menu.settingsClosedClicked();
        Say("Beast mode locked: " + menu.beastLock.activeSelf);
        Purchaser.Instance.BuyProductID(Purchaser.PRODUCT_REMOVE_ADS);
        Say("Remove_Ads after the purchase: " + PlayerPrefs.GetInt("Remove_Ads"));

        menu.standartSceneClicked();
        Engine.Frame();
        Say("mode: " + Application.loadedLevelName);
        var hoster = UnityEngine.Object.FindObjectOfType<Hoster>();
        for (int second = 0; second < 3; second++)
        {
            Say("countdown: " + hoster.ready1.text + "; lives " + hoster.livesPlayer1.text + " : " + hoster.livesPlayer2.text);
            Engine.Run(1);
        }
        Engine.Run(0.5f);
        Say("countdown labels cleared: " + (hoster.ready1.text == "" && hoster.ready2.text == ""));

        var tank1 = UIManager.player1.transform.GetChild(0);
        var tank2 = UIManager.player2.transform.GetChild(0);
        var stick = UIManager.player1.transform.GetComponentInChildren<JoyStick>();
        stick.OnPointerEnter(null);
        Engine.Touches.Add(new Vector2(stick.transform.position.x, stick.transform.position.y + 80));
        Engine.Run(0.3f);
        Engine.Touches.Clear();
        stick.OnPointerExit(null);
        Engine.Frame(2);
        Say("player 1 drove to " + tank1.position);

        var aim = UIManager.player1.transform.GetComponentInChildren<JoyStickGun>();
        var toEnemy = tank2.position - tank1.position;
        aim.OnPointerEnter(null);
        Engine.Touches.Add(new Vector2(aim.transform.position.x + 80 * toEnemy.x / toEnemy.magnitude, aim.transform.position.y + 80 * toEnemy.z / toEnemy.magnitude));
        Engine.Frame();
        for (int tap = 1; !Hoster.end && tap < 200; tap++)
        {
            int before = Hoster.livePlayer2;
            aim.shootClicked();
            Engine.Run(0.5f);
            if (Hoster.livePlayer2 != before) Say("tap " + tap + ": lives " + hoster.livesPlayer1.text + " : " + hoster.livesPlayer2.text);
        }
        Engine.Touches.Clear();
        aim.OnPointerExit(null);
        Say("match over: " + Hoster.end + "; player 1 won: " + hoster.info.GetComponent<Animation>().IsPlaying("p1Won"));

        Engine.Keys.Add(KeyCode.Escape);
        Engine.Frame();
        Engine.Keys.Clear();
        Say("back key: quit popup shown: " + hoster.backPressed.activeSelf);
        hoster.quitClicked();
        Engine.Frame();
        Say("quit: " + Engine.Quit);
    }
}
