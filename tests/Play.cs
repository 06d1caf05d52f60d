using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Loads the example's scenes and plays them as the host does.</summary>
static class Play
{
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Load(scene);
    }

    /// <summary>A later launch of the menu: the tutorial has been seen.</summary>
    public static StartUIManager Menu(params (string, int)[] prefs)
    {
        Load("StartScene", prefs.Append(("tutorial", 1)).ToArray());
        Engine.Frame();
        return Find<StartUIManager>();
    }

    /// <summary>The menu launched again, with what PlayerPrefs and the store hold.</summary>
    public static StartUIManager Relaunch()
    {
        Engine.Load("StartScene");
        Engine.Frame();
        return Find<StartUIManager>();
    }

    /// <summary>A match played up to Go; with an empty field no wood or stone is placed.</summary>
    public static Hoster Match(string scene = "StandartMode", bool emptyField = false)
    {
        Load(scene);
        if (emptyField) Find<SceneCreator>().woodProbabilit = Find<SceneCreator>().stoneProbability = 0;
        Engine.Run(2.1f);
        return Find<Hoster>();
    }

    public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    public static int Count<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;

    public static Transform Tank(int player) => (player == 1 ? UIManager.player1 : UIManager.player2).transform.GetChild(0);

    public static Gun Gun(int player) => Tank(player).GetComponentInChildren<Gun>();

    public static GameObject Spawn(GameObject prefab, Vector3 at, Vector3 velocity = default)
    {
        var g = UnityEngine.Object.Instantiate(prefab);
        g.transform.position = at;
        if (g.GetComponent<Rigidbody>() != null) g.GetComponent<Rigidbody>().velocity = velocity;
        return g;
    }

    /// <summary>A wood or stone block on cell (x, z), as SceneCreator places it.</summary>
    public static GameObject Block(bool wood, int x, int z)
    {
        var field = Find<SceneCreator>();
        var g = Spawn(wood ? field.wood : field.stone, new Vector3(x - 0.5f, 0.5f, z + 0.5f));
        if (wood) { g.GetComponent<Wood>().positionInMatchfieldX = x; g.GetComponent<Wood>().positionInMatchfieldZ = z; }
        else { g.GetComponent<Stone>().positionInMatchfieldX = x; g.GetComponent<Stone>().positionInMatchfieldZ = z; }
        SceneCreator.matchfield[x][z] = wood ? 1 : 2;
        return g;
    }

    /// <summary>What the game printed while the action ran.</summary>
    public static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
