/*
 * Checks combat in matches started with emptyField. Bullets mark wood with damage1 and then
 * damage2 and break it on the third hit, turn back from stone, take one life from the opposing
 * player, and stop at shields and the field's edges. Rockets clear blocks and take five lives,
 * while machine-gun bullets stop at wood and take one. Further tests cover pickups, the
 * deep-ground loss and where the camera comes to rest. Lives are read from Hoster's static
 * livePlayer1 and livePlayer2, and cells from SceneCreator.matchfield.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
    static readonly Vector3 Right = new Vector3(8, 0, 0), Left = new Vector3(-8, 0, 0);

    /// <summary>
    /// kind indexes Gun(1)'s prefabs: 0 is the bullet, 1 the rocket and 2 the machine-gun bullet;
    /// player1 is set on whichever of the three bullet components the spawned copy carries.
    /// </summary>
    static GameObject Shot(int kind, bool player1, Vector3 at, Vector3 velocity)
    {
        var gun = Play.Gun(1);
        var shot = Play.Spawn(new[] { gun.bullet, gun.rocketBullet, gun.mgBullet }[kind], at, velocity);
        if (shot.GetComponent<Bullet>() != null) shot.GetComponent<Bullet>().player1 = player1;
        if (shot.GetComponent<RocketBullet>() != null) shot.GetComponent<RocketBullet>().player1 = player1;
        if (shot.GetComponent<MgBullet>() != null) shot.GetComponent<MgBullet>().player1 = player1;
        return shot;
    }

    /// <summary>
    /// True only while g is the first active, in-scene object with its name, because
    /// GameObject.Find returns the first such match; a g that has left the scene or been
    /// deactivated reads as false.
    /// </summary>
    static bool Alive(GameObject g) => GameObject.Find(g.name) == g;

    [Fact]
    public void BulletsDamageWoodBounceOnceHitTheOpponentAndStopAtShieldsAndWalls()
    {
        Play.Match(emptyField: true);
        var wood = Play.Block(true, 5, 6).GetComponent<Wood>();
        // Each pass must leave no Bullet behind, so every shot is spent on the wood; the third
        // pass is the one that removes it and clears its cell to 0.
        for (int hit = 1; hit <= 3; hit++)
        {
            Shot(0, true, new Vector3(1.5f, 0.8f, 6.5f), Right);
            Engine.Run(0.5f);
            Assert.Equal(0, Play.Count<Bullet>());
            if (hit < 3) Assert.Same(hit == 1 ? wood.damage1 : wood.damage2, wood.GetComponent<Renderer>().material);
        }
        Assert.Equal(0, Play.Count<Wood>());
        Assert.Equal(0, SceneCreator.matchfield[5][6]);
        Assert.NotNull(GameObject.Find("WoodDestroyEffect"));

        Play.Block(false, 5, 6);
        var bullet = Shot(0, true, new Vector3(1.5f, 0.8f, 6.5f), Right);
        Engine.Run(0.5f);
        Assert.True(Alive(bullet) && bullet.GetComponent<Rigidbody>().velocity.x < 0);
        Engine.Run(1);
        Assert.False(Alive(bullet));
        bullet = Shot(0, true, new Vector3(8.5f, 0.8f, 1.5f), Right);
        Engine.Run(0.5f);
        Assert.True(Alive(bullet) && bullet.GetComponent<Rigidbody>().velocity.x < 0);
        Engine.Run(2);
        Assert.False(Alive(bullet));

        Shot(0, true, new Vector3(-1.5f, 0.8f, 4), Right);
        Engine.Frame(2);
        Assert.Equal(10, Hoster.livePlayer1);
        // The first hit on player two vibrates while the "vibrate" preference reads 0, the stub's
        // value for an unset key; once it is set to 1, the next hit adds no vibration.
        Shot(0, true, new Vector3(9.5f, 0.8f, 4), Right);
        Engine.Run(0.5f);
        Assert.True(Hoster.livePlayer2 == 9 && Engine.Vibrations == 1);
        PlayerPrefs.SetInt("vibrate", 1);
        Shot(0, false, new Vector3(0.5f, 0.8f, 4), Left);
        Engine.Run(0.5f);
        Assert.True(Hoster.livePlayer1 == 9 && Engine.Vibrations == 1);

        // Tank 2 also carries a Player1 component; with its shield active, the shot is removed and
        // livePlayer2 stays at 9.
        Play.Tank(2).GetComponent<Player1>().shield.SetActive(true);
        Shot(0, true, new Vector3(9.5f, 0.8f, 4), Right);
        Engine.Run(0.5f);
        Assert.Equal(9, Hoster.livePlayer2);
        Assert.Equal(0, Play.Count<Bullet>());

        bullet = Shot(0, true, new Vector3(Scenes.Width - 0.5f, 0.8f, 1.5f), new Vector3(0, 0, -8));
        Engine.Run(0.5f);
        Assert.False(Alive(bullet));
        Assert.NotNull(GameObject.Find("BulletEffect"));
        // The 1.1 s wait lets the first BulletEffect go, so the Null check below speaks only for
        // the shot fired outside the field at Width + 3.
        Engine.Run(1.1f);
        Shot(0, true, new Vector3(Scenes.Width + 3, 1, 4), Right);
        Engine.Run(0.5f);
        Assert.Equal(0, Play.Count<Bullet>());
        Assert.Null(GameObject.Find("BulletEffect"));
    }

    [Fact]
    public void RocketsBreakWoodAndStoneAndTakeFiveLivesWhileMachineGunBulletsStop()
    {
        // One rocket along row z 4 is expected to clear both blocks and itself within 2 s and to
        // take player two from 10 lives to 5.
        Play.Match(emptyField: true);
        Play.Block(true, 3, 3);
        Play.Block(false, 6, 4);
        Shot(1, true, new Vector3(0.5f, 1, 4), Right);
        Engine.Run(2);
        Assert.Equal(0, Play.Count<Wood>() + Play.Count<Stone>() + Play.Count<RocketBullet>());
        Assert.Equal(5, Hoster.livePlayer2);

        var wood = Play.Block(true, 3, 3).GetComponent<Wood>();
        // A machine-gun shot into fresh wood is removed with wood.lives still at 3; one into
        // player two costs a single life, 5 to 4, and none once the shield is on.
        Shot(2, true, new Vector3(0.5f, 1, 3.5f), Right);
        Engine.Run(1);
        Assert.True(wood.lives == 3 && Play.Count<MgBullet>() == 0);
        Shot(2, true, new Vector3(8.5f, 1, 4), Right);
        Engine.Run(1);
        Assert.Equal(4, Hoster.livePlayer2);
        Play.Tank(2).GetComponent<Player1>().shield.SetActive(true);
        Shot(2, true, new Vector3(8.5f, 1, 4), Right);
        Engine.Run(1);
        Assert.True(Hoster.livePlayer2 == 4 && Play.Count<MgBullet>() == 0);
    }

    [Fact]
    public void PickupsGiveLivesShieldSpeedRocketOrMachineGunAndFreeTheirCell()
    {
        var hoster = Play.Match(emptyField: true);
        var tank = Play.Tank(1).GetComponent<Player1>();
        var gun = Play.Gun(1);
        var items = Play.Find<ItemsCreator>();
        var at = tank.transform.position;
        // Cell [2][0] is given 3, the value MatchTests expects under a pickup, and the heart's
        // positionx points at column 2, so collecting it must reset that cell to 0; the heart adds
        // five lives, 10 to 15.
        SceneCreator.matchfield[2][0] = 3;
        Play.Spawn(items.heart, at).GetComponent<Heart>().positionx = 2;
        Engine.Frame(2);
        Assert.Equal("15", hoster.livesPlayer1.text);
        Assert.Equal(0, Play.Count<Heart>());
        Assert.Equal(0, SceneCreator.matchfield[2][0]);
        Assert.Same(tank.itemCollected, tank.GetComponent<AudioSource>().lastPlayed);

        Play.Spawn(items.shield, at);
        Play.Spawn(items.fast, at);
        Engine.Frame(2);
        Assert.True(tank.shield.activeSelf && tank.transform.Find("FastEffect").gameObject.activeSelf);
        Assert.Equal(10, tank.speedFactor);
        Engine.Run(5);
        Assert.False(tank.shield.activeSelf);
        Assert.Equal(5, tank.speedFactor);

        Play.Spawn(items.rocket, at);
        Engine.Frame(2);
        Play.Spawn(items.mg, at);
        Engine.Frame(2);
        // Weapons don't stack: a machine-gun pickup taken while rocketItem is set leaves mgItem
        // false, and once rocketItem is cleared by hand, the reverse holds for a rocket pickup.
        Assert.True(gun.rocketItem && gun.transform.Find("RocketHead").gameObject.activeSelf);
        Assert.False(gun.mgItem);

        gun.rocketItem = false;
        Play.Spawn(items.mg, at);
        Engine.Frame(2);
        Play.Spawn(items.rocket, at);
        Engine.Frame(2);
        Assert.True(gun.mgItem && gun.transform.Find("MachineGun").gameObject.activeSelf);
        Assert.False(gun.rocketItem);
        Engine.Run(5);
        Assert.False(gun.mgItem || gun.transform.Find("MachineGun").gameObject.activeSelf);
    }

    [Fact]
    public void DeepGroundLosesTheMatchAndTheDestroyerWallRemovesWhatEnters()
    {
        var hoster = Play.Match(emptyField: true);
        var heart = Play.Spawn(Play.Find<ItemsCreator>().heart, new Vector3(Scenes.Width + 5, 1, 4));
        Engine.Frame(2);
        Assert.False(Alive(heart));
        Play.Tank(1).position = new Vector3(Scenes.Width / 2f, -10, 4);
        Engine.Frame(2);
        Assert.True(Hoster.end && hoster.info.GetComponent<Animation>().IsPlaying("p2Won"));
    }

    [Fact]
    public void CameraComesToRestOverTheMidpointAtItsHeight()
    {
        Play.Match(emptyField: true);
        Engine.Run(10);
        Vector3 p1 = Play.Tank(1).position, p2 = Play.Tank(2).position, camera = Play.Find<CameraBehaviour>().transform.position;
        var follow = Play.Find<CameraBehaviour>();
        // Precision 1 rounds both sides to one decimal. For example, tanks at x 0.5 and 9.5 on one
        // row are 9 apart, so the camera must sit at x 5 and at height minHeight + 9 ×
        // heightConstant.
        Assert.Equal((p1.x + p2.x) / 2, camera.x, 1);
        Assert.Equal((p1.z + p2.z) / 2, camera.z, 1);
        Assert.Equal(follow.minHeight + Vector3.Distance(p1, p2) * follow.heightConstant, camera.y, 1);
    }
}
