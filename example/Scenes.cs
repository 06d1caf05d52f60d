// The host's part: builds each scene that the game loads from plain GameObjects, with the names,
// tags, children and inspector values that its scripts look up. No art: blank placeholders.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Grid size of the match scenes; not square on purpose.</summary>
    public const int Width = 12, Height = 8;

    static readonly Sprite loud = new Sprite { name = "loud" }, mute = new Sprite { name = "mute" },
        yes = new Sprite { name = "yes" }, no = new Sprite { name = "no" };

    public static void Register() => Engine.SceneBuilder = Build;

    public static void Build(string name)
    {
        if (name == "StartScene") StartScene();
        else if (name == "Tutorial") Tutorial();
        else if (name != "help") Match(name != "StandartMode");
    }

    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.parent = parent;
        return g;
    }

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var g = Node(name, parent, typeof(RectTransform), typeof(Animation));
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent) =>
        Node(name, parent, typeof(RectTransform), typeof(Text), typeof(Animation)).GetComponent<Text>();

    static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = false, Transform parent = null)
    {
        var g = Node(name, parent, typeof(BoxCollider));
        g.tag = tag;
        g.transform.localPosition = position;
        var box = g.GetComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return g;
    }

    static SettingsScript Settings(Transform canvas)
    {
        var settings = Panel("Settings", canvas, false).AddComponent<SettingsScript>();
        settings.loud = loud; settings.mute = mute; settings.yes = yes; settings.no = no;
        settings.sound = Node("sound", settings.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        settings.music = Node("music", settings.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        settings.vibrate = Node("vibrate", settings.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        settings.gWithMusic = Node("Music", null, typeof(AudioSource));
        return settings;
    }

    static void StartScene()
    {
        // First, as a script execution order would put it: packages are restored before the
        // menu sets its locks.
        Node("Purchaser", null).AddComponent<Purchaser>();
        var canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        var menu = Node("StartUIManager", null).AddComponent<StartUIManager>();
        menu.scrollRect = Node("Modes", canvas, typeof(RectTransform), typeof(ScrollRect)).GetComponent<ScrollRect>();
        menu.ad = Panel("Offers", canvas, false);
        menu.noAds = Panel("noAds", menu.ad.transform);
        menu.smallPackage = Panel("smallPackage", menu.ad.transform);
        menu.superPackage = Panel("superPackage", menu.ad.transform);
        menu.s = menu.noAds.AddComponent<IAPButton>();
        menu.ial = menu.ad.AddComponent<IAPListener>();
        menu.proIcon = Panel("proIcon", canvas);
        menu.saharaPlay = Panel("saharaPlay", canvas, false); menu.saharaLock = Panel("saharaLock", canvas);
        menu.beastPlay = Panel("beastPlay", canvas, false); menu.beastLock = Panel("beastLock", canvas);
        menu.royalPlay = Panel("royalPlay", canvas, false); menu.royalLock = Panel("royalLock", canvas);
        menu.duellPlay = Panel("duellPlay", canvas, false); menu.duellLock = Panel("duellLock", canvas);
        menu.backPressed = Panel("BackPressed", canvas, false);
        menu.boughtSuccsessfully = Panel("Thanks", canvas, false);
        menu.settings = Settings(canvas).gameObject;
        Node("AdMob", null).AddComponent<AdMobScript>();
    }

    static void Tutorial()
    {
        var canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        var tutorial = Node("Tutorial", null).AddComponent<Tutorial>();
        tutorial.t1 = Panel("t1", canvas);
        tutorial.t2 = Panel("t2", canvas, false); tutorial.t3 = Panel("t3", canvas, false);
        tutorial.t4 = Panel("t4", canvas, false); tutorial.t5 = Panel("t5", canvas, false);
        tutorial.t6 = Panel("t6", canvas, false); tutorial.t7 = Panel("t7", canvas, false);
        tutorial.t8 = Panel("t8", canvas, false); tutorial.t9 = Panel("t9", canvas, false);
        tutorial.player = Panel("player", null, false); tutorial.shooting = Panel("shooting", null, false);
        tutorial.driving = Panel("driving", null, false);
        tutorial.w1 = Panel("w1", null, false); tutorial.w2 = Panel("w2", null, false);
        tutorial.w3 = Panel("w3", null, false); tutorial.w4 = Panel("w4", null, false);
        tutorial.w5 = Panel("w5", null, false);
        tutorial.s1 = Panel("s1", null, false); tutorial.s2 = Panel("s2", null, false);
    }

    /// <summary>Grid cells span x from -1 to Width - 1 and z from 0 to Height; the tanks start on
    /// a free strip beside each side of the grid, whose ends are Wall blocks.</summary>
    static void Match(bool proVersion)
    {
        float midX = (Width - 2) / 2f, midZ = Height / 2f;
        var canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        var standart = Panel("Standart", canvas);
        var camera = Node("Main Camera", null, typeof(Rigidbody), typeof(AudioSource));
        camera.transform.position = new Vector3(midX, 10, midZ);
        camera.GetComponent<Rigidbody>().useGravity = false;
        var follow = camera.AddComponent<CameraBehaviour>();
        follow.minVelocity = 0.05f; follow.minHeight = 8; follow.heightConstant = 0.5f;
        var hoster = camera.AddComponent<Hoster>();
        hoster.lives = 10;
        hoster.yForce = 200;
        hoster.hit = new AudioClip { name = "hit" };
        hoster.standart = standart;
        hoster.livesPlayer1 = Label("LivesPlayer1", standart.transform);
        hoster.livesPlayer2 = Label("LivesPlayer2", standart.transform);
        hoster.pauseButton = Node("PauseButton", standart.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        hoster.ready1 = Label("Ready1", canvas);
        hoster.ready2 = Label("Ready2", canvas);
        hoster.endCanvas = Panel("EndCanvas", canvas, false);
        hoster.info = Panel("Info", hoster.endCanvas.transform);
        hoster.backPressed = Panel("BackPressed", canvas, false);
        var bullets = Bullets();
        hoster.player1 = Tank(1, new Vector3(-1.5f, 0.51f, midZ), bullets, new Vector2(150, 150), new Vector2(150, 450));
        hoster.player2 = Tank(2, new Vector3(Width - 0.5f, 0.51f, midZ), bullets, new Vector2(1770, 930), new Vector2(1770, 630));

        var ui = Node("UIManager", null).AddComponent<UIManager>();
        ui.standart = standart;
        ui.pause = Panel("Pause", canvas, false);
        ui.settings = Settings(canvas).gameObject;

        var field = Node("SceneCreator", null).AddComponent<SceneCreator>();
        field.width = Width; field.height = Height;
        field.woodProbabilit = 0.2f; field.stoneProbability = 0.1f;
        field.wood = Block("Wood");
        var damage = field.wood.AddComponent<Wood>();
        damage.lives = 3;
        damage.damage1 = new Material { name = "damage1" };
        damage.damage2 = new Material { name = "damage2" };
        damage.woodDestroyEffect = Effect("WoodDestroyEffect");
        field.stone = Block("Stone");
        field.stone.AddComponent<Stone>().stoneDestroyEffect = Effect("StoneDestroyEffect");

        var items = Node("ItemsCreator", null).AddComponent<ItemsCreator>();
        items.proVersion = proVersion;
        items.heartTime = 10; items.heart = Item<Heart>("heart");
        items.shieldTime = 15; items.shield = Item<ShieldItem>("shieldItem");
        items.fastTime = 12; items.fast = Item<FastItem>("fastItem");
        items.rocketTime = 20; items.rocket = Item<RocketItem>("rocketItem");
        items.mgTime = 18; items.mg = Item<MgItem>("mgItem");

        Box("Floor", "Untagged", new Vector3(midX, -0.5f, midZ), new Vector3(Width + 4, 1, Height + 2));
        Box("LeftWall", "verticalWall", new Vector3(-2.5f, 1, midZ), new Vector3(1, 2, Height));
        Box("RightWall", "verticalWall", new Vector3(Width + 0.5f, 1, midZ), new Vector3(1, 2, Height));
        Box("BottomWall", "horizontalWall", new Vector3(midX, 1, -0.5f), new Vector3(Width, 2, 1));
        Box("TopWall", "horizontalWall", new Vector3(midX, 1, Height + 0.5f), new Vector3(Width, 2, 1));
        foreach (var (x, z) in new[] { (-1.5f, -0.5f), (Width - 0.5f, -0.5f), (-1.5f, Height + 0.5f), (Width - 0.5f, Height + 0.5f) })
            Box("Corner", "Wall", new Vector3(x, 1, z), new Vector3(1, 2, 1));
        Box("DeepGround", "Untagged", new Vector3(midX, -10, midZ), new Vector3(100, 1, 100), true).AddComponent<deepGround>();
        Box("DestroyerWall", "dWall", new Vector3(Width + 5, 1, midZ), new Vector3(1, 4, Height + 10), true).AddComponent<DestroyerWall>();
    }

    static GameObject Block(string tag)
    {
        var g = Engine.Prefab(tag);
        g.tag = tag;
        g.AddComponent<BoxCollider>();
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static ParticleSystem Effect(string name)
    {
        var g = Engine.Prefab(name);
        g.AddComponent<EffectDestroyer>().lifeTime = 1;
        return g.AddComponent<ParticleSystem>();
    }

    static GameObject Item<T>(string tag) where T : Component
    {
        var g = Engine.Prefab(tag);
        g.tag = tag;
        var box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.6f, 0.6f, 0.6f);
        g.AddComponent<T>();
        g.AddComponent<Rotating>().rotateSpeed = 2;
        return g;
    }

    /// <summary>The bullet, rocket and machine-gun bullet prefabs: child 0 the model, child 1 the
    /// bullet's trail.</summary>
    static GameObject[] Bullets()
    {
        var shots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var g = shots[i] = Engine.Prefab(new[] { "Bullet", "Rocket", "MgBullet" }[i]);
            g.AddComponent<Rigidbody>().useGravity = false;
            var box = g.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = i == 0 ? new Vector3(0.2f, 0.2f, 0.2f) : new Vector3(0.3f, 1.2f, 0.3f);
            Node("Model", g.transform);
        }
        shots[0].AddComponent<Bullet>().destroyEffect = Effect("BulletEffect");
        Node("Trail", shots[0].transform, typeof(TrailRenderer));
        shots[1].AddComponent<RocketBullet>().destroyEffect = Effect("RocketEffect");
        shots[2].AddComponent<MgBullet>().destroyEffect = Effect("MgEffect");
        return shots;
    }

    static GameObject Tank(int player, Vector3 start, GameObject[] shots, Vector2 stickAt, Vector2 gunStickAt)
    {
        var root = Engine.Prefab("Tank" + player);
        var body = Box("Player 1", "Player" + player, start, new Vector3(0.8f, 1, 0.8f), false, root.transform);
        body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        Node("Steam", body.transform).SetActive(false);
        Node("FastEffect", body.transform).SetActive(false);
        var shield = Box("Shield", "shieldPlayer" + player, Vector3.zero, new Vector3(1.6f, 1.6f, 1.6f), true, body.transform);
        shield.SetActive(false);

        var canvas = Node("Canvas", root.transform, typeof(RectTransform), typeof(Canvas));
        var stickObject = Node("JoyStick", canvas.transform, typeof(RectTransform), typeof(Button), typeof(Animation));
        stickObject.transform.localPosition = new Vector3(stickAt.x, stickAt.y, 0);
        ((RectTransform)stickObject.transform).sizeDelta = new Vector2(200, 200);
        var stick = stickObject.AddComponent<JoyStick>();
        stick.canvas = canvas.GetComponent<Canvas>();
        stick.img = Node("Knob", stickObject.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

        var gunStickObject = Node("JoyStickGun", canvas.transform, typeof(RectTransform), typeof(Button), typeof(Animation));
        gunStickObject.transform.localPosition = new Vector3(gunStickAt.x, gunStickAt.y, 0);
        ((RectTransform)gunStickObject.transform).sizeDelta = new Vector2(200, 200);
        var gunStick = gunStickObject.AddComponent<JoyStickGun>();
        gunStick.canvas = stick.canvas;
        gunStick.img = Node("Knob", gunStickObject.transform, typeof(RectTransform), typeof(Image));
        var shoot = Node("Shoot", gunStickObject.transform, typeof(RectTransform), typeof(Button));
        ((RectTransform)shoot.transform).sizeDelta = new Vector2(60, 60);
        gunStick.shootB = shoot.GetComponent<Button>();

        var tank = body.AddComponent<Player1>();
        tank.player = player;
        tank.speedFactor = 5; tank.minSpeed = 1;
        tank.joyStick = stickObject.GetComponent<Button>();
        tank.shield = shield;
        tank.shieldLifeTime = 5; tank.fastLifeTime = 5; tank.mgLifeTime = 5;
        tank.itemCollected = new AudioClip { name = "itemCollected" };

        var gunObject = Node("Gun", body.transform, typeof(AudioSource));
        Node("tankHead", gunObject.transform, typeof(Animation));
        Node("RocketHead", gunObject.transform).SetActive(false);
        Node("MachineGun", gunObject.transform).SetActive(false);
        var gun = gunObject.AddComponent<Gun>();
        gun.spawnPoint = Node("SpawnPoint", gunObject.transform);
        gun.spawnPoint.transform.localPosition = new Vector3(0, 0.3f, 0);
        gun.joyStick = gunStick.GetComponent<Button>();
        gun.bullet = shots[0]; gun.rocketBullet = shots[1]; gun.mgBullet = shots[2];
        gun.bulletSpeed = 8; gun.rocketBulletSpeed = 6; gun.mgBulletSpeed = 10;
        gun.reloadTime = 1.5f; gun.reloadTimePerBullet = 0.3f; gun.munitionAmount = 3; gun.mgReloadTime = 0.1f;
        gun.isPlayer1 = player == 1;
        gun.blue = Color.blue; gun.red = Color.red; gun.endTrail = Color.white;
        gun.normalShot = new AudioClip { name = "normalShot" };
        return root;
    }
}
