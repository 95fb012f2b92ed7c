/*
 * Each test calls Play.Load(3), reads positions or components by object name, advances the engine
 * by spans of seconds and asserts what moved, faded, was destroyed or stayed. Time adds up within
 * a test, so every check depends on the total run so far rather than on the last Run alone.
 */
using UnityEngine;
using Xunit;

public class EffectsTests {

    static Vector3 At(string name) {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void EffectsDestroyFadePushAndWobble() {
        Play.Load(3);
        Vector3[] crates = { At("Crate 1"), At("Crate 2"), At("Crate 3"), At("Far Crate") };
        // Assert.Equal(crates[3], At("Far Crate"));
        Vector3 wobbleX = At("Wobbler X"), wobbleY = At("Wobbler Y");
        var spark = new GameObject("Spark");
        spark.AddComponent<ParticleSystem>().duration = 0.5f;
        spark.GetComponent<ParticleSystem>().startLifetime = 0.5f;
        // The spark's particle system lasts 0.5 s with 0.5 s particles, and it must be gone by the
        // check at 1.1 s total while Burst itself still exists until 1.6 s.
        Play.Find<PPFXAutodestruct>("Burst").DestroyPSystem(spark);
        Light flare = Play.Find<Light>("Flare");

        Engine.Run(0.3f);
        // At least one of the three near crates must move more than 0.01 within 0.3 s, while Far
        // Crate must not move at all.
        Assert.Contains(new[] { 1, 2, 3 }, i => Vector3.Distance(crates[i - 1], At("Crate " + i)) > 0.01f);
        Assert.Equal(crates[3], At("Far Crate"));
        // Each wobbler may move only along its own axis: X changes x but keeps y, Y changes y but
        // keeps x.
        Assert.NotEqual(wobbleX.x, At("Wobbler X").x);
        Assert.Equal(wobbleX.y, At("Wobbler X").y);
        Assert.NotEqual(wobbleY.y, At("Wobbler Y").y);
        Assert.Equal(wobbleY.x, At("Wobbler Y").x);
        Engine.Run(0.2f);
        // At 0.5 s total the flare's intensity is 0.5, compared to one decimal place; at 1.1 s it
        // must be exactly zero.
        Assert.Equal(0.5f, flare.intensity, 1);
        Engine.Run(0.6f);
        Assert.Equal(0.0f, flare.intensity);
        Assert.Null(GameObject.Find("Spark"));
        Assert.NotNull(GameObject.Find("Burst"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Burst"));
        Assert.NotNull(GameObject.Find("Countdown"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Countdown"));
    }

    [Fact]
    public void LoopingEffectIsNotDestroyed() {
        Play.Load(3);
        var effect = new GameObject("Looping Effect");
        effect.AddComponent<ParticleSystem>().loop = true;
        effect.AddComponent<PPFXAutodestruct>();
        // Eleven seconds of play with loop set: the object must still be findable even though
        // PPFXAutodestruct is attached.
        Engine.Run(11.0f);
        Assert.NotNull(GameObject.Find("Looping Effect"));
    }

    [Fact]
    public void ClickOnThePlaneSendsTheMoversThere() {
        Play.Load(3);
        Vector3 target = new Vector3(0, 0, -3);
        float straightDist = Vector3.Distance(At("Click Mover"), target);
        Input.Click(400, 0);
        Engine.Run(0.5f);
        // Being 2.5 closer to (0, 0, -3) after 0.5 s means 5 units per second; by 3 s the straight
        // mover sits exactly on the target, while the smooth mover stops 1 to 2 units short and
        // then stays put.
        Assert.Equal(straightDist - 2.5f, Vector3.Distance(At("Click Mover"), target), 2);
        Engine.Run(2.5f);
        Assert.Equal(target, At("Click Mover"));
        Vector3 smooth = At("Smooth Mover");
        Assert.InRange(Vector3.Distance(smooth, target), 1.0f, 2.0f);
        Engine.Run(0.5f);
        Assert.Equal(smooth, At("Smooth Mover"));
    }

    [Fact]
    public void ClicksOffThePlaneOrDuringASmoothMoveChangeNothing() {
        Play.Load(3);
        Vector3 straight = At("Click Mover"), smooth = At("Smooth Mover");
        // Neither mover may change position after a click at (1300, 1100).
        Input.Click(1300, 1100);
        Engine.Run(0.5f);
        Assert.Equal(straight, At("Click Mover"));
        Assert.Equal(smooth, At("Smooth Mover"));

        Input.Click(400, 0);
        Engine.Run(0.1f);
        // A second click 0.1 s into the smooth move must not retarget it: 3 s later it still ends
        // 1 to 2 units from (0, 0, -3).
        Input.Click(1000, 300);
        Engine.Run(3.0f);
        Assert.InRange(Vector3.Distance(At("Smooth Mover"), new Vector3(0, 0, -3)), 1.0f, 2.0f);
    }
}
