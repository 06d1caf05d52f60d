/*
 * Drives whole matches and checks what the player sees: the countdown, lives, smoke and end
 * screen, the pause and back-key menus, scene loads, the arena grid, pickup placement, and the
 * joystick and fire controls. Each test starts with Play.Load or Play.Match and advances with
 * Engine.Run or Engine.Frame. It then reads Hoster's statics, UIManager's panels,
 * SceneCreator.matchfield and the stubbed Input, QualitySettings and Application. In matchfield, 1
 * marks wood, 2 stone, 3 a pickup's cell and 0 a free or cleared cell.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void MatchStartsWithReadySteadyGoAndTheInspectorsLives()
    {
        Play.Load("StandartMode");
        var hoster = Play.Find<Hoster>();
        Assert.True(hoster.ready1.text == "READY" && hoster.ready2.text == "READY");
        Assert.True(hoster.livesPlayer1.text == "10" && hoster.livesPlayer2.text == "10");
        Assert.False(UIManager.player1.activeSelf || hoster.pauseButton.enabled);
        // The controls stay off through READY; Steady shows on ready2 at 1 s, and at Go!!! on
        // ready1 (2 s) both panels and the pause button turn on, with both texts emptied by 3.5 s.
        Engine.Run(1);
        Assert.Equal("Steady", hoster.ready2.text);
        Engine.Run(1);
        Assert.Equal("Go!!!", hoster.ready1.text);
        Assert.True(UIManager.player1.activeSelf && UIManager.player2.activeSelf && hoster.pauseButton.enabled);
        Engine.Run(1.5f);
        Assert.True(hoster.ready1.text == "" && hoster.ready2.text == "");
    }

    [Fact]
    public void HitsTakeLivesWithSoundAndHopSmokeAtThreeAndTheEndAtZero()
    {
        var hoster = Play.Match();
        var steam = Play.Tank(1).Find("Steam").gameObject;
        // Lives go 10 − 1 = 9, then 9 − 6 = 3, where Steam shows. The Heart variant subtracts its
        // argument, so −5 brings 3 back to 8 and hides the smoke, and a further 8 reaches 0 and
        // ends the match.
        Hoster.reduceLiveP1(1);
        Assert.Equal("9", hoster.livesPlayer1.text);
        Assert.Same(hoster.hit, hoster.GetComponent<AudioSource>().lastPlayed);
        Assert.True(Play.Tank(1).GetComponent<Rigidbody>().velocity.y > 0);
        Assert.False(steam.activeSelf);
        Hoster.reduceLiveP1(6);
        Assert.True(steam.activeSelf);
        Hoster.reduceLiveP1Heart(-5);
        Assert.True(hoster.livesPlayer1.text == "8" && !steam.activeSelf);
        Hoster.reduceLiveP1(8);
        Assert.True(Hoster.end && !hoster.standart.activeSelf && hoster.endCanvas.activeSelf);
        Assert.True(hoster.endCanvas.GetComponent<Animation>().IsPlaying("popUp") && hoster.info.GetComponent<Animation>().IsPlaying("p2Won"));
        Assert.False(UIManager.player1.activeSelf || UIManager.player2.activeSelf);
    }

    [Fact]
    public void PlayerTwoGoingBelowZeroByAHeartCallEndsTheMatch()
    {
        var hoster = Play.Match();
        // 10 − 8 = 2, and the Heart call with 5 gives −3, so the match must also end when lives
        // fall below zero, not only at exactly 0.
        Hoster.reduceLiveP2(8);
        Hoster.reduceLiveP2Heart(5);
        Assert.True(Hoster.end);
        Assert.True(hoster.info.GetComponent<Animation>().IsPlaying("p1Won"));
    }

    [Fact]
    public void PauseMenuPausesResumesOpensSettingsGoesHomeRestartsAndSetsQuality()
    {
        Play.Match();
        var ui = Play.Find<UIManager>();
        ui.pauseClick();
        Assert.True(ui.pause.activeSelf && !UIManager.player1.activeSelf && !UIManager.player2.activeSelf);
        ui.settingClick();
        Assert.True(ui.settings.activeSelf && !ui.pause.activeSelf);
        ui.settingCloseClick();
        Assert.True(ui.pause.activeSelf && !UIManager.player1.activeSelf);
        ui.closedClicked();
        Assert.True(UIManager.player1.activeSelf && UIManager.player2.activeSelf && ui.standart.activeSelf);
        ui.setGraphicQuality(2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // Application.LoadLevel only records Engine.pendingLoad, so a Frame runs before
        // loadedLevelName is read; the UIManager found afterwards must be a different instance.
        ui.restartClicked();
        Engine.Frame();
        Assert.Equal("StandartMode", Application.loadedLevelName);
        Assert.NotSame(ui, Play.Find<UIManager>());
        Play.Find<UIManager>().homeClicked();
        Engine.Frame();
        Assert.Equal("StartScene", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyInAMatchPausesAndClosesOrQuits()
    {
        var hoster = Play.Match();
        // Escape is held for exactly one frame, then cleared so that later frames don't see it
        // again.
        Engine.Keys.Add(KeyCode.Escape);
        Engine.Frame();
        Engine.Keys.Clear();
        Assert.True(hoster.backPressed.activeSelf && !UIManager.player1.activeSelf && !UIManager.player2.activeSelf);
        hoster.backClosedClicked();
        Assert.True(UIManager.player1.activeSelf && UIManager.player2.activeSelf);
        Assert.False(Engine.Quit);
        // In the stub, Application.Quit only sets Engine.Quit, which the asserts read.
        hoster.quitClicked();
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void ArenaPlacesWoodAndStoneOnDistinctMarkedCells()
    {
        Play.Load("StandartMode");
        Engine.Frame();
        var wood = Object.FindObjectsOfType<Wood>();
        var stone = Object.FindObjectsOfType<Stone>();
        Assert.True(wood.Length > 0 && stone.Length > 0);
        Assert.Equal(Scenes.Width, SceneCreator.matchfield.Length);
        Assert.All(SceneCreator.matchfield, column => Assert.Equal(Scenes.Height, column.Length));
        // Each block must stand on a cell holding its own mark, and the number of marks must equal
        // the number of objects of each kind.
        Assert.All(wood, w => Assert.Equal(1, SceneCreator.matchfield[w.positionInMatchfieldX][w.positionInMatchfieldZ]));
        Assert.All(stone, s => Assert.Equal(2, SceneCreator.matchfield[s.positionInMatchfieldX][s.positionInMatchfieldZ]));
        Assert.Equal(wood.Length, SceneCreator.matchfield.Sum(c => c.Count(v => v == 1)));
        Assert.Equal(stone.Length, SceneCreator.matchfield.Sum(c => c.Count(v => v == 2)));
        // For example, wood at cell (4, 6) must stand at (3.5, 0.5, 6.5); the two vectors are
        // compared through their string forms.
        Assert.Equal(new Vector3(wood[0].positionInMatchfieldX - 0.5f, 0.5f, wood[0].positionInMatchfieldZ + 0.5f).ToString(), wood[0].transform.position.ToString());
    }

    [Theory]
    [InlineData("StandartMode", 0, 0, false, false, false)]
    [InlineData("SaharaMode", 0, 0, true, false, false)]
    [InlineData("SaharaMode", 1, 0, true, false, true)]
    [InlineData("BeastMode", 0, 1, true, true, true)]
    public void PickupsAppearOnFreeCellsByTheirTimersAndPackages(string mode, int small, int super, bool fast, bool rocket, bool mg)
    {
        // The (name, value) pairs go to Play.Load with the mode. By 20.1 s every case expects two
        // hearts and a shield, while the other items depend on mode and packages: SaharaMode with
        // one Small_Package adds the fast and machine-gun items but no rocket.
        Play.Load(mode, ("Small_Package", small), ("Super_Package", super));
        Engine.Run(20.1f);
        Assert.True(Play.Count<Heart>() == 2 && Play.Count<ShieldItem>() == 1);
        Assert.Equal(fast, Play.Count<FastItem>() == 1);
        Assert.Equal(rocket, Play.Count<RocketItem>() == 1);
        Assert.Equal(mg, Play.Count<MgItem>() == 1);
        Assert.All(Object.FindObjectsOfType<Heart>(), h => Assert.Equal(3, SceneCreator.matchfield[h.positionx][h.positionz]));
    }

    [Fact]
    public void PickupsOnANarrowFieldUseOnlyFreeCellsInEveryRow()
    {
        Play.Load("StandartMode");
        var field = Play.Find<SceneCreator>();
        // The field is narrowed to 3 columns, with no stone, little wood and heartTime 0.1, so
        // free cells run out within the run.
        field.width = 3;
        field.stoneProbability = 0;
        field.woodProbabilit = 0.1f;
        Play.Find<ItemsCreator>().heartTime = 0.1f;
        Engine.Run(2.35f);
        var hearts = Object.FindObjectsOfType<Heart>();
        Assert.Equal(hearts.Length, SceneCreator.matchfield.Sum(c => c.Count(v => v == 3)));
        Assert.Equal(Play.Count<Wood>(), SceneCreator.matchfield.Sum(c => c.Count(v => v == 1)));
        // Hearts must land in every one of the Height rows.
        Assert.Equal(Scenes.Height, hearts.Select(h => h.positionz).Distinct().Count());
        // Engine.Run(1) runs on a worker task so that a run that never returns, for example once
        // no cell is 0 anymore, fails after 10 s instead of hanging the whole test run.
        Assert.True(Task.Run(() => Engine.Run(1)).Wait(10000));
        Assert.DoesNotContain(0, SceneCreator.matchfield.SelectMany(c => c));
        Assert.Equal(Play.Count<Heart>(), SceneCreator.matchfield.Sum(c => c.Count(v => v == 3)));
    }

    [Fact]
    public void JoystickDrivesAndTurnsTheTankAndLettingGoStopsIt()
    {
        Play.Match(emptyField: true);
        var tank = Play.Tank(1);
        var start = tank.position;
        var stick = UIManager.player1.transform.GetComponentInChildren<JoyStick>();
        stick.canvas.scaleFactor = 2;
        stick.OnPointerEnter(null);
        Engine.Touches.Add(new Vector2(stick.transform.position.x, stick.transform.position.y + 160));
        Engine.Run(0.5f);
        Assert.Equal(0.4f, stick.vectorY, 3);
        Assert.True(tank.position.z > start.z + 1 && System.Math.Abs(tank.position.x - start.x) < 0.01f);
        Assert.Equal(270, tank.eulerAngles.y, 1);
        Engine.Touches.Clear();
        stick.OnPointerExit(null);
        Engine.Frame(2);
        var stopped = tank.position;
        Engine.Run(0.5f);
        Assert.Equal(stopped.z, tank.position.z, 3);
    }

    [Fact]
    public void EachTapFiresOneBulletTowardTheAimWithTheMagazineAndTrail()
    {
        Play.Match(emptyField: true);
        var gun = Play.Gun(1);
        var aim = UIManager.player1.transform.GetComponentInChildren<JoyStickGun>();
        aim.OnPointerEnter(null);
        Engine.Touches.Add(new Vector2(aim.transform.position.x, aim.transform.position.y + 80));
        Engine.Frame(2);
        Assert.Equal(270, gun.transform.eulerAngles.y, 1);
        aim.shootClicked();
        Engine.Frame();
        var bullet = Play.Find<Bullet>();
        Assert.Equal(1, Play.Count<Bullet>());
        Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 7 && System.Math.Abs(bullet.GetComponent<Rigidbody>().velocity.x) < 0.01f);
        // Child 1 of the bullet holds the TrailRenderer, which must start blue for this gun.
        Assert.Equal(Color.blue, bullet.transform.GetChild(1).GetComponent<TrailRenderer>().startColor);
        Assert.True(gun.transform.Find("tankHead").GetComponent<Animation>().IsPlaying("tankHeadShot"));
        Engine.Run(0.35f);
        aim.shootClicked();
        Engine.Frame();
        Engine.Run(0.35f);
        aim.shootClicked();
        Engine.Frame();
        // Three clicks 0.35 s apart bring fire to 0; a click made at 0 must show fire at 1 after
        // 1.2 s and at 0 again 0.4 s later.
        Assert.Equal(0, aim.fire);
        aim.shootClicked();
        Engine.Run(1.2f);
        Assert.Equal(1, aim.fire);
        Engine.Run(0.4f);
        Assert.Equal(0, aim.fire);

        gun.rocketItem = true;
        aim.shootClicked();
        Engine.Run(0.35f);
        Assert.Equal(1, Play.Count<RocketBullet>());
        Assert.False(gun.rocketItem);
        Assert.False(gun.transform.Find("RocketHead").gameObject.activeSelf);

        // No new click is made here: the press from the rocket shot has not been ended, and with
        // mgItem set at least three MgBullets must appear in 0.5 s; after shootClickedEnd the
        // count may only stay the same or fall.
        gun.mgItem = true;
        Engine.Run(0.5f);
        Assert.True(Play.Count<MgBullet>() >= 3);
        aim.shootClickedEnd();
        int fired = Play.Count<MgBullet>();
        Engine.Run(0.3f);
        Assert.True(Play.Count<MgBullet>() <= fired);
    }
}
