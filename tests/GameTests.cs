/*
 * Each test calls Play.Load(2), drives input, hits and time through Play and Engine, then reads
 * robot, spawner, HUD and light state by object name. Hit stands for one laser touch: it activates
 * a pooled laser at a fixed point and steps once. Many checks straddle a moment, asserting just
 * before and just after it, so they fix when a change happens and not only that it does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests {

    static GameObject Robot { get { return GameObject.Find("Robot"); } }

    /// <summary>
    /// A laser comes on over the robot: one touch.
    /// </summary>
    static void Hit() {
        GameObject laser = Play.Find<PoolingManager>("Laser Pool").getPooledObj();
        // The laser is placed at (0, 0.8, 0) before it is activated, and the single Step that
        // follows is all the time the touch gets.
        laser.transform.position = new Vector3(0, 0.8f, 0);
        laser.SetActive(true);
        Engine.Step();
    }

    [Fact]
    public void RunJumpDoubleJumpAndSlide() {
        Play.Load(2);
        Engine.Run(0.2f);
        var animator = Robot.GetComponent<Animator>();
        var body = Robot.GetComponent<Rigidbody>();
        var anims = Robot.GetComponent<AnimationController>();
        Assert.True(anims.IsRunning());
        Input.PressButton("Slide");
        Engine.Step();
        // Remove both checks that Slide was set and clears it, so any later Slide entry has to be
        // a new one.
        Assert.True(animator.parameters.Remove("Slide"));

        Input.PressButton("Jump");
        Play.Frames(2);
        Assert.True(animator.parameters.ContainsKey("Jump"));
        Assert.True(body.velocity.y > 4);
        Engine.Run(0.2f);
        Input.PressButton("Jump");
        // Jump and Slide pressed together in the air: a double jump is expected and the slide must
        // be ignored.
        Input.PressButton("Slide");
        Play.Frames(2);
        Assert.True(animator.parameters.ContainsKey("Double Jump"));
        Assert.False(animator.parameters.ContainsKey("Slide"));
        float climb = body.velocity.y;
        // A third press must not climb again; vertical speed has to be lower than it was during
        // the double jump.
        Input.PressButton("Jump");
        Play.Frames(2);
        Assert.True(body.velocity.y < climb);

        animator.Play("Slide");
        // The capsule height follows the animator's ColliderHeight float while Slide plays and
        // returns to 2.0 once Run plays.
        animator.SetFloat("ColliderHeight", 1.2f);
        Engine.Step();
        Assert.Equal(1.2f, Robot.GetComponent<CapsuleCollider>().height);
        Assert.False(anims.IsRunning());
        animator.Play("Run");
        Engine.Step();
        Assert.Equal(2.0f, Robot.GetComponent<CapsuleCollider>().height);
        anims.GetUpAnim();
        Assert.True(animator.parameters.ContainsKey("Get Up"));
    }

    [Fact]
    public void ThreeHitsKillTheRobotAndBlinkingGuards() {
        Play.Load(2);
        Engine.Run(0.1f);
        Light eye = Play.Find<Light>("Eye Light 1");
        var mesh = Play.Find<SkinnedMeshRenderer>("Body");
        Hit();
        Assert.Equal((Color)new Color32(255, 237, 0, 0), eye.color);
        Assert.False(mesh.enabled);
        Engine.Run(1.0f);
        Hit();
        // A hit 1 s after the first leaves the colour and the Hurt count at 1, so it falls within
        // the blinking time after a hit; the counted hits are the first, third and fourth.
        Assert.Equal((Color)new Color32(255, 237, 0, 0), eye.color);
        Assert.Equal(1, Play.Played("Hurt"));
        Engine.Run(1.1f);
        Assert.True(mesh.enabled);
        Hit();
        // The third hit, 2.2 s after the start, counts as the second and turns the eye orange.
        Assert.Equal((Color)new Color32(255, 131, 51, 0), eye.color);
        Engine.Run(2.1f);
        Hit();
        Assert.Equal(Color.red, eye.color);
        Assert.Equal(3, Play.Played("Hurt"));

        GameObject robot = Robot;
        Assert.False(robot.GetComponent<PlayerController>().enabled);
        Assert.False(robot.GetComponent<CapsuleCollider>().enabled);
        Assert.True(robot.GetComponent<Rigidbody>().isKinematic);
        // Death leaves eleven limb objects, with Robot Light reparented under Limb 1.
        for (int i = 1; i <= 11; i++) {
            Assert.NotNull(GameObject.Find("Limb " + i));
        }
        Assert.Same(GameObject.Find("Limb 1").transform, GameObject.Find("Robot Light").transform.parent);
        var hud = Play.Find<HUDManager>("Canvas");
        string stopped = Play.Find<Text>("Timer").text;
        // The timer text stays frozen after death, and the game-over menu appears between 1.9 and
        // 2.1 s after the last hit.
        Engine.Run(1.9f);
        Assert.Equal(stopped, Play.Find<Text>("Timer").text);
        Assert.False(hud.gameOverMenu.activeSelf);
        Engine.Run(0.2f);
        Assert.True(hud.gameOverMenu.activeSelf);
    }

    [Fact]
    public void FallTriggerKillsTheRobot() {
        Play.Load(2);
        // Moving the robot to x = 20 must kill it within 1 s, leaving limbs behind, and bring up
        // the game-over menu within 3 s.
        Robot.transform.position = new Vector3(20, 0, 0);
        Engine.Run(1.0f);
        Assert.False(Robot.GetComponent<PlayerController>().enabled);
        Assert.NotNull(GameObject.Find("Limb 1"));
        Engine.Run(2.0f);
        Assert.True(Play.Find<HUDManager>("Canvas").gameOverMenu.activeSelf);
    }

    [Fact]
    public void LevelStartsWithAlarmsAndTheNextFollowsTheIncineratorsCount() {
        Play.Load(2);
        var spawner = Play.Find<Spawner>("Main Trash Spawner");
        var incinerator = Play.Find<Disabler>("Incinerator");
        GameObject alarm = Play.Find<GameManager>("GameManager").alarmObj;
        GameObject light = GameObject.Find("Light 1");
        // The spawner turns on between 0.9 and 1.1 s after loading.
        Engine.Run(0.9f);
        Assert.False(spawner.enabled);
        Engine.Run(0.2f);
        Assert.True(spawner.enabled);
        // The first level's values: spawnTotal 15 and thresholds spike 8, box1 5, box2 1, box3 11.
        Assert.Equal(new[] { 15, 8, 5, 1, 11 }, new[] { spawner.spawnTotal, spawner.spike, spawner.box1, spawner.box2, spawner.box3 });
        Assert.Equal(2.0f, MoveForward.speed, 3);
        Assert.Equal(1.8f, spawner.spawnDelay, 3);
        Assert.Equal(1.0f, Play.Find<Animator>("Robot").GetFloat("RunSpeed"), 3);
        Assert.True(alarm.activeSelf);
        Assert.Equal((Color)new Color32(203, 0, 0, 255), light.GetComponent<Light>().color);

        int changes = 0;
        // Counts changes in Light 1's active state while the alarm is on; six changes that end
        // with the light on mean it goes off and back on three times.
        for (bool on = true; alarm.activeSelf; Engine.Step()) {
            changes += on != light.activeSelf ? 1 : 0;
            on = light.activeSelf;
        }
        Assert.Equal(6, changes);
        Assert.True(light.activeSelf);
        Assert.Equal(Color.white, light.GetComponent<Light>().color);

        // Waits up to 60 s for at least 14 trash in the incinerator, then for the count to reset
        // to 0; the next level's values then arrive between 2.9 and 3.1 s later.
        Assert.True(Play.Until(() => incinerator.trashCount >= 14, 60));
        Assert.True(Play.Until(() => incinerator.trashCount == 0, 10));
        Engine.Run(2.9f);
        Assert.Equal(8, spawner.spike);
        Engine.Run(0.2f);
        Assert.Equal(9, spawner.spike);
        Assert.Equal(20, spawner.spawnTotal);
    }

    [Fact]
    public void TimerShowsPlayTimeAndPauseToggles() {
        Play.Load(2);
        // Out of the trash's way, so that the robot lives and the timer runs.
        Robot.transform.position = new Vector3(0, 0, 20);
        Engine.Run(61.5f);
        // After 61.5 s the text must read 01:01 followed by a three-digit part from 400 to 599,
        // which leaves slack around the half second.
        Assert.Matches("^01:01:[45][0-9][0-9]$", Play.Find<Text>("Timer").text);
        var hud = Play.Find<HUDManager>("Canvas");
        // Two PauseMenu messages toggle the pause menu on and then off again.
        hud.gameObject.SendMessage("PauseMenu");
        Assert.True(hud.pauseMenu.activeSelf);
        hud.gameObject.SendMessage("PauseMenu");
        Assert.False(hud.pauseMenu.activeSelf);
    }

    [Fact]
    public void GameOverButtonsRestartOrLeave() {
        Play.Load(2);
        var manager = Play.Find<GameManager>("GameManager");
        // Restart reloads the Game scene with a new GameManager instance, and the new one's
        // MainMenu switches to the Main Menu scene.
        manager.gameObject.SendMessage("Restart");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotSame(manager, Play.Find<GameManager>("GameManager"));
        GameObject.Find("GameManager").SendMessage("MainMenu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackgroundTracksCarryCratesAndTrashToTheEnd() {
        Play.Load(2);
        GameObject mover = GameObject.Find("Mover");
        // By 4.1 s the Mover is inactive, no longer kinematic and parked at (0, -30, 0); an active
        // crate moves at -1.5 on x at height 2.4.
        Engine.Run(4.1f);
        Assert.False(mover.activeSelf);
        Assert.False(mover.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new Vector3(0, -30, 0), mover.transform.position);
        GameObject crate = Play.Find<PoolingManager>("Crate Holder").pooledList.Find(o => o.activeSelf);
        Assert.Equal(-1.5f, crate.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(2.4f, crate.transform.position.y, 2);
        Engine.Run(1.0f);
        Assert.Contains(Play.Find<PoolingManager>("Trash Holder").pooledList, o => o.activeSelf);

        // Once the crate passes x < 2 its speed doubles to -3, and when it is deactivated it goes
        // back to (0, -30, 0).
        Assert.True(Play.Until(() => crate.transform.position.x < 2, 10));
        Assert.Equal(-3.0f, crate.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(Play.Until(() => !crate.activeSelf, 10));
        Assert.Equal(new Vector3(0, -30, 0), crate.transform.position);
    }

    [Fact]
    public void RobotLightsFlashFromTwoToFiveSecondsThenStayOnAndTheLaserEndsAtItsTarget() {
        Play.Load(2);
        GameObject laser = Play.Find<PoolingManager>("Laser Pool").pooledList[0].GetComponent<TrashSetup>().gameObjectList[0];
        // The laser line's second point must equal its destination transform's position.
        Assert.Equal(laser.GetComponent<DrawLaser>().destTran.position, laser.GetComponent<LineRenderer>().positions[1]);

        Light eye = Play.Find<Light>("Eye Light 1");
        var seen = new HashSet<bool>();
        // Frames before 99 must be dark, frames 102 to 249 must show the eye both on and off, and
        // after frame 261 it stays lit; the skipped frames near 100 and 250 leave room for the
        // switch itself.
        for (int frame = 1; frame <= 300; frame++) {
            Engine.Step();
            if (frame < 99) {
                Assert.False(eye.enabled);
            } else if (frame > 101 && frame < 250) {
                seen.Add(eye.enabled);
            } else if (frame > 261) {
                Assert.True(eye.enabled);
            }
        }
        Assert.Equal(2, seen.Count);
    }

    [Fact]
    public void SpawnerPicksByThresholdsAndRerollsAPickFarAboveTheLast() {
        Play.Load(2);
        var spawner = Play.Find<Spawner>("Main Trash Spawner");
        // With spike 1 the pick comes from the first pool, and its active object is placed at y =
        // -0.122.
        spawner.spike = 1;
        spawner.gameObject.SendMessage("spawnObject");
        Assert.Equal(-0.122f, spawner.pooledList[0].pooledList.Find(o => o.activeSelf).transform.position.y, 4);

        // With every threshold at 11 and lastItemNum 3, the pick comes from the fifth pool at y =
        // 0.8, and lastItemNum becomes 0.
        spawner.spike = spawner.box1 = spawner.box2 = spawner.box3 = 11;
        spawner.lastItemNum = 3;
        spawner.gameObject.SendMessage("spawnObject");
        Assert.Equal(0.8f, spawner.pooledList[4].pooledList.Find(o => o.activeSelf).transform.position.y, 4);
        Assert.Equal(0, spawner.lastItemNum);

        // Forty spawns alternate lastItemNum between 0 and 1, and each is recorded as the new pick
        // plus 10 times the previous one; so {0, 10, 13} means only item 0 follows 0, while items
        // 0 and 3 both follow 1.
        spawner.spike = 6;
        spawner.box3 = 1;
        var picks = new HashSet<int>();
        for (int i = 0; i < 40; i++) {
            spawner.lastItemNum = i % 2;
            spawner.gameObject.SendMessage("spawnObject");
            picks.Add(spawner.lastItemNum + 10 * (i % 2));
        }
        Assert.Equal(new HashSet<int> { 0, 10, 13 }, picks);
    }

    [Fact]
    public void LevelsSetTheirMixesAndSpeedUpToTheCap() {
        Play.Load(2);
        var spawner = Play.Find<Spawner>("Main Trash Spawner");
        var incinerator = Play.Find<Disabler>("Incinerator");
        // Expected thresholds for levels 1 to 8; from level 6 on they stay at 8, 8, 6, 3.
        int[][] mixes = { new[] { 8, 5, 1, 11 }, new[] { 9, 7, 3, 1 }, new[] { 8, 7, 4, 3 }, new[] { 8, 8, 6, 4 },
            new[] { 9, 9, 7, 5 }, new[] { 8, 8, 6, 3 }, new[] { 8, 8, 6, 3 }, new[] { 8, 8, 6, 3 } };
        var speeds = new List<float>();
        Engine.Run(1.1f);
        for (int level = 1; level <= mixes.Length; level++) {
            Assert.Equal(mixes[level - 1], new[] { spawner.spike, spawner.box1, spawner.box2, spawner.box3 });
            // spawnTotal is 10 + 5 × level, capped at 45: level 1 gives 15, level 7 reaches 45 and
            // level 8 stays there.
            Assert.Equal(System.Math.Min(10 + 5 * level, 45), spawner.spawnTotal);
            speeds.Add(MoveForward.speed);
            // Setting trashCount to spawnTotal marks the level as finished, and 3.1 s later the
            // next level's values must be in place.
            incinerator.trashCount = spawner.spawnTotal;
            Engine.Run(3.1f);
        }
        // Speed must rise from each level to the next through level 5, and levels 7 and 8 must
        // share the same capped speed.
        for (int i = 1; i < 5; i++) {
            Assert.True(speeds[i] > speeds[i - 1]);
        }
        Assert.Equal(speeds[6], speeds[7]);
    }
}
