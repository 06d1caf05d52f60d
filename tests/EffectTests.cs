/*
 * Builds a scene in code through Engine.SceneBuilder and checks two things: an EffectDestroyer
 * with lifeTime 0.5 survives 29 frames but not 31, and the rotators reach 3 × 31 = 93 and 2 × 31 =
 * 62 degrees, one rotateSpeed step for each of the 31 frames. The assembly attribute below runs
 * the test classes one at a time, because they share Engine's static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
    [Fact]
    public void EffectDestroyerRemovesItsObjectAfterLifeTimeAndRotatorsTurn()
    {
        Engine.Reset();
        Engine.SceneBuilder = name =>
        {
            new GameObject("effect").AddComponent<EffectDestroyer>().lifeTime = 0.5f;
            new GameObject("item").AddComponent<Rotating>().rotateSpeed = 3;
            new GameObject("x").AddComponent<RotatingX>().rotateSpeed = 2;
            new GameObject("z").AddComponent<RotatingZ>().rotateSpeed = 2;
        };
        Engine.Load("effects");
        Engine.Frame(29);
        Assert.NotNull(GameObject.Find("effect"));
        Engine.Frame(2);
        Assert.Null(GameObject.Find("effect"));
        Assert.Equal(93f, GameObject.Find("item").transform.eulerAngles.y, 3);
        Assert.Equal(62f, GameObject.Find("x").transform.eulerAngles.x, 3);
        Assert.Equal(62f, GameObject.Find("z").transform.eulerAngles.z, 3);
    }
}
