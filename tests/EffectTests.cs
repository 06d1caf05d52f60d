using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
    [Fact]
    public void EffectDestroyerRemovesItsObjectAfterLifeTimeAndRotatingTurns()
    {
        Engine.Reset();
        Engine.SceneBuilder = name =>
        {
            new GameObject("effect").AddComponent<EffectDestroyer>().lifeTime = 0.5f;
            new GameObject("item").AddComponent<Rotating>().rotateSpeed = 3;
        };
        Engine.Load("effects");
        Engine.Frame(29);
        Assert.NotNull(GameObject.Find("effect"));
        Engine.Frame(2);
        Assert.Null(GameObject.Find("effect"));
        Assert.Equal(93f, GameObject.Find("item").transform.eulerAngles.y, 3);
    }
}
