/*
 * Builds every playable scene in code. Register puts four builder methods into
 * SceneManager.buildScenes in index order, and the scene loader runs one of them after clearing
 * the previous scene's objects. The builders create GameObjects through Make, add colliders and
 * lights through Box and Lamp, attach the game's scripts, and wire their public fields to the
 * objects made here. Game also builds inactive templates under one parent and hands them to
 * PoolingManager objects through Pool, while Trash, Laser and Track shape the pieces and tracks.
 * The class holds no state of its own; each builder only adds objects to the scene being loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build settings' scenes, built in code from the objects, names, tags and wiring the scripts look
/// for; plain placeholder values stand where art would be.
/// </summary>
public static class Scenes {

    public static void Register() {
        // Clearing first means a second call does not append the scenes twice. The order of the
        // adds fixes build indices 0 to 3 for LoadScene(int), and the names are what
        // LoadScene(string) matches.
        SceneManager.buildScenes.Clear();
        SceneManager.buildScenes.Add(("Logo", Logo));
        SceneManager.buildScenes.Add(("Main Menu", MainMenu));
        SceneManager.buildScenes.Add(("Game", Game));
        SceneManager.buildScenes.Add(("Effects", Effects));
    }

    /// <summary>
    /// The parent is set before localPosition, so the position is relative to the parent, or to the
    /// world when parent is null. Activity is set last, and an inactive parent leaves all of its
    /// children inactive in the hierarchy.
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Size is in the object's local units; a trigger box reports overlaps instead of blocking.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger = false) {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    static Light Lamp(GameObject go, bool on) {
        Light light = go.AddComponent<Light>();
        light.enabled = on;
        return light;
    }

    static void Logo() {
        Make("Logo", Vector3.zero).AddComponent<LogoMenu>();
    }

    static void MainMenu() {
        GameObject controllerObj = Make("Menu Controller", Vector3.zero);
        var menu = controllerObj.AddComponent<MainMenuController>();
        menu.mainMenuObj = Make("Main Menu", Vector3.zero);
        // Credits and the loading screen start inactive, so only the main menu object is live when
        // the scene opens.
        menu.creditsMenuObj = Make("Credits", Vector3.zero, null, false);
        menu.loadingScreenObj = Make("Loading Screen", Vector3.zero, null, false);
        menu.audioSource = controllerObj.AddComponent<AudioSource>();
        menu.uiClick = new AudioClip { name = "UI Click" };
        var loading = menu.loadingScreenObj.AddComponent<LoadingScreenManager>();
        // The four dots sit at x 0 to 3 under the loading screen, so they stay inactive until it
        // is activated; each animator starts in "Empty State".
        loading.dotsArray = new Animator[4];
        for (int i = 0; i < 4; i++) {
            loading.dotsArray[i] = Make("Dot " + (i + 1), new Vector3(i, 0, 0), menu.loadingScreenObj).AddComponent<Animator>();
            loading.dotsArray[i].Play("Empty State");
        }
        string[] poses = { "Pushing", "Lay 1", "Lay 2", "Dance", "Strangled" };
        // The robots stand at x = i * 2 - 4, which gives -4, -2, 0, 2 and 4, all at z 3, and
        // exactly one pose flag is true on each.
        for (int i = 0; i < poses.Length; i++) {
            GameObject robot = Make("Menu Robot " + poses[i], new Vector3(i * 2 - 4, 0, 3));
            robot.AddComponent<Animator>();
            var anims = robot.AddComponent<MenuAnims>();
            anims.pushing = i == 0;
            anims.lay1 = i == 1;
            anims.lay2 = i == 2;
            anims.dance = i == 3;
            anims.strangled = i == 4;
        }
    }

    /// <summary>
    /// The robot stands at x 0 on a floor from x -8.5 to 12.5; trash comes from x 12, is released at
    /// x -9 and falls into the incinerator below. The background tracks run behind it.
    /// </summary>
    static void Game() {
        // Parent of every template built by Trash, Laser and the background items; because it is
        // inactive, each template is inactive in the hierarchy.
        GameObject prefabs = Make("Prefabs", Vector3.zero, null, false);
        // A centre at x 2 with width 21 gives the floor x -8.5 to 12.5. A centre at y -0.5 with
        // height 1 puts its top at y 0, where the robot and the trash stand.
        Box(Make("Floor", new Vector3(2, -0.5f, 0)), new Vector3(21, 1, 2));
        // The trigger fills y -2 to -1 and x -28 to 32 under the floor, so anything dropping past
        // either end of the floor passes through it.
        GameObject fall = Make("Fall Trigger", new Vector3(0, -1.5f, 0));
        fall.tag = "Fall Trigger";
        Box(fall, new Vector3(60, 1, 4), true);

        GameObject robot = Make("Robot", Vector3.zero);
        robot.layer = 8;
        robot.AddComponent<Rigidbody>();
        CapsuleCollider capsule = robot.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 1, 0);
        capsule.radius = 0.3f;
        Animator animator = robot.AddComponent<Animator>();
        animator.Play("Run");
        robot.AddComponent<AudioSource>();
        var ragdoll = robot.AddComponent<Ragdoll>();
        robot.AddComponent<AnimationController>();
        var lights = robot.AddComponent<LightController>();
        var player = robot.AddComponent<PlayerController>();
        // Assigning limbsList[i] by index needs the list to already have 11 slots. The limbs stack
        // 0.17 apart, from y 0.2 to 1.9, and each has its own body and a 0.15 box.
        for (int i = 0; i < 11; i++) {
            ragdoll.limbsList[i] = Make("Limb " + (i + 1), new Vector3(0, 0.2f + 0.17f * i, 0), robot);
            ragdoll.limbsList[i].AddComponent<Rigidbody>();
            Box(ragdoll.limbsList[i], new Vector3(0.15f, 0.15f, 0.15f));
        }
        // One object serves as the robot's light for both Ragdoll and PlayerController and starts
        // lit; the two eye lights below start off.
        ragdoll.robotLightObj = player.robotLight = Make("Robot Light", new Vector3(0, 1.5f, 0), robot);
        Lamp(player.robotLight, true);
        lights.playerLight1 = Make("Eye Light 1", new Vector3(0.1f, 1.8f, 0), robot);
        lights.playerLight2 = Make("Eye Light 2", new Vector3(-0.1f, 1.8f, 0), robot);
        Lamp(lights.playerLight1, false);
        Lamp(lights.playerLight2, false);
        player.mySkinnedMesh = Make("Body", Vector3.zero, robot).AddComponent<SkinnedMeshRenderer>();
        player.hurtSound = new AudioClip { name = "Hurt" };
        // ~(1 << 8) sets every bit except bit 8, the robot's layer set above, so a physics query
        // with this mask skips the robot's own colliders.
        player.nonPlayerLMask = ~(1 << 8);
        player.jumpForce = 4.5f;

        GameObject managerObj = Make("GameManager", Vector3.zero);
        var manager = managerObj.AddComponent<GameManager>();
        manager.trackMaterial = new Material { name = "Track" };
        manager.playerAnimController = animator;
        manager.alarmObj = Make("Alarm", new Vector3(0, 5, 0), null, false);
        // The red alarm light is enabled, but its object starts inactive, so it shows only once
        // the alarm object is activated; the three normal lights at x -6, 0 and 6 start on.
        Lamp(manager.alarmObj, true).color = Color.red;
        manager.normalLights = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            manager.normalLights.Add(Make("Light " + (i + 1), new Vector3(i * 6 - 6, 6, 0)));
            Lamp(manager.normalLights[i], true);
        }

        GameObject canvas = Make("Canvas", Vector3.zero);
        var hud = canvas.AddComponent<HUDManager>();
        // Pause and game-over menus start inactive under the canvas, leaving only the Timer text
        // active there.
        hud.pauseMenu = Make("Pause Menu", Vector3.zero, canvas, false);
        hud.gameOverMenu = Make("Game Over Menu", Vector3.zero, canvas, false);
        Make("Timer", Vector3.zero, canvas).AddComponent<Text>();

        // Park for pooled trash copies, far below the play area at y -20.
        GameObject park = Make("Incinerator Holder", new Vector3(0, -20, 0));
        GameObject incinerator = Make("Incinerator", new Vector3(-12, -3, 0));
        // The incinerator box spans x -14 to -10 and y -4 to -2, below and beyond the floor's left
        // end at -8.5, so trash leaving that end can drop into it.
        Box(incinerator, new Vector3(4, 2, 4), true);
        manager.disablerScript = incinerator.AddComponent<Disabler>();
        // The Disabler gets the same park that the trash pools create their copies in.
        manager.disablerScript.objHolderTran = park.transform;
        manager.disablerScript.playSounds = true;
        manager.disablerScript.audioSource = incinerator.AddComponent<AudioSource>();
        manager.disablerScript.burnSound = new AudioClip { name = "Burn" };
        GameObject activator = Make("Physics Activator", new Vector3(-9, 1, 0));
        // A thin trigger half a unit wide at x -9, covering y -2 to 4, just past the floor's left
        // end.
        Box(activator, new Vector3(0.5f, 6, 4), true);
        activator.AddComponent<PhysicsActivator>();

        GameObject spawnerObj = Make("Main Trash Spawner", new Vector3(12, 0, 0));
        var spawner = spawnerObj.AddComponent<Spawner>();
        spawner.spawnTran = spawnerObj.transform;
        // List order fixes each kind's index: 0 Spike, 1 Crate, 2 Crate Stack, 3 Long Crate, 4
        // Laser. Each pool starts at 3 with willGrow set.
        spawner.pooledList = new List<PoolingManager> {
            Pool(Trash(prefabs, "Spike", "Spikes", new Vector3(0.6f, 0.5f, 1), 1, 0.122f), park, 3),
            Pool(Trash(prefabs, "Crate", "Untagged", new Vector3(0.8f, 0.8f, 1), 1), park, 3),
            Pool(Trash(prefabs, "Crate Stack", "Untagged", new Vector3(0.8f, 0.6f, 1), 2), park, 3),
            Pool(Trash(prefabs, "Long Crate", "Untagged", new Vector3(1.6f, 0.5f, 1), 1), park, 3),
            Pool(Laser(prefabs), park, 3)
        };

        // A second park at y -30, shared by both background pools and the Track End's Disable.
        GameObject backPark = Make("Background Holder", new Vector3(0, -30, 0));
        GameObject crate = Make("Background Crate", Vector3.zero, prefabs);
        crate.AddComponent<Rigidbody>();
        Box(crate, new Vector3(0.8f, 0.8f, 0.8f));
        GameObject trash = Make("Background Trash", Vector3.zero, prefabs);
        trash.AddComponent<Rigidbody>();
        Box(trash, new Vector3(0.5f, 0.5f, 0.5f));
        Pool(crate, backPark, 4).gameObject.name = "Crate Holder";
        Pool(trash, backPark, 4).gameObject.name = "Trash Holder";
        var background = Make("Background", Vector3.zero).AddComponent<BackgroundManager>();
        // The half heights 0.4 and 0.25 are half of the 0.8 background crate box and the 0.5
        // background trash box. Track 1 has its top at y 2, z 6; track 2 at y 4, z 8.
        background.track1SpawnTran = Track(1, new Vector3(12, 2, 6), 0.4f);
        background.track2SpawnTran = Track(2, new Vector3(12, 4, 8), 0.25f);
        GameObject mover = Make("Mover", new Vector3(4, 6.4f, 10));
        mover.AddComponent<Rigidbody>().isKinematic = true;
        Box(mover, new Vector3(0.8f, 0.8f, 0.8f));
        mover.AddComponent<Mover>();
        GameObject moverFall = Make("Mover Fall Trigger", new Vector3(-6, 6.4f, 10));
        moverFall.tag = "FallTrigger";
        Box(moverFall, new Vector3(1, 2, 2), true);
        GameObject end = Make("Track End", new Vector3(-11, -2, 7));
        // Track End spans x -14 to -8, y -4 to 0 and z 3 to 11, which lies under the left ends of
        // both tracks.
        Box(end, new Vector3(6, 4, 8), true);
        end.AddComponent<Disable>().objHolderTran = backPark.transform;
    }

    static PoolingManager Pool(GameObject prefab, GameObject park, int amount) {
        // The pool's own object is named after the template and is also its objectHolder, while
        // instantiateLocation is the park passed in.
        var pool = Make(prefab.name + " Pool", Vector3.zero).AddComponent<PoolingManager>();
        pool.pooledObj = prefab;
        pool.pooledAmount = amount;
        pool.willGrow = true;
        pool.setInactiveOnCreation = true;
        pool.instantiateLocation = park.transform;
        pool.objectHolder = pool.gameObject;
        return pool;
    }

    /// <summary>
    /// A trash prefab: a root with MoveForward and TrashSetup over stacked pieces, each a kinematic
    /// body with a box, lifted so that the piece sits on the floor.
    /// </summary>
    static GameObject Trash(GameObject prefabs, string name, string tag, Vector3 size, int count, float lift = 0, bool isTrigger = false) {
        GameObject root = Make(name, Vector3.zero, prefabs);
        root.AddComponent<MoveForward>();
        var setup = root.AddComponent<TrashSetup>();
        setup.gameObjectList = new List<GameObject>();
        for (int i = 0; i < count; i++) {
            // Piece i is centred at size.y * (i + 0.5) + lift, so its bottom is at size.y * i +
            // lift. Crate Stack's two 0.6 pieces centre at 0.3 and 0.9 and stack up from the
            // floor, and Spike's lift of 0.122 centres its piece at 0.372. The tag goes on each
            // piece, not on the root.
            GameObject piece = Make(name + " Piece " + (i + 1), new Vector3(0, size.y * (i + 0.5f) + lift, 0), root);
            piece.tag = tag;
            piece.AddComponent<Rigidbody>().isKinematic = true;
            Box(piece, size, isTrigger);
            setup.gameObjectList.Add(piece);
        }
        return root;
    }

    static GameObject Laser(GameObject prefabs) {
        // One 0.2 trigger piece lifted by 0.5, so it is centred at y 0.6.
        GameObject root = Trash(prefabs, "Laser", "Lasers", new Vector3(0.2f, 0.2f, 1), 1, 0.5f, true);
        // gameObjectList[0] is the single piece Trash built for the laser.
        GameObject beam = root.GetComponent<TrashSetup>().gameObjectList[0];
        beam.AddComponent<LineRenderer>();
        var draw = beam.AddComponent<DrawLaser>();
        draw.originTran = beam.transform;
        // The target is level with the beam at y 0.6 and 3 units toward -z under the same root, so
        // the line runs straight across the floor.
        draw.destTran = Make("Laser Target", new Vector3(0, 0.6f, -3), root).transform;
        return root;
    }

    /// <summary>
    /// A background track from x -8.5 to 12.5 with its top at start.y, a push at its start and one
    /// halfway; returns where items start, resting on it.
    /// </summary>
    static Transform Track(int number, Vector3 start, float itemHalfHeight) {
        // A centre y of start.y - 0.5 with height 1 puts the track's top at start.y; centre x 2
        // with width 21 matches the floor's x range.
        Box(Make("Track " + number, new Vector3(2, start.y - 0.5f, start.z)), new Vector3(21, 1, 1.5f));
        for (int i = 0; i < 2; i++) {
            // Pushes sit at start.x and start.x - 10 (x 12 and 2 for both tracks), each a 1-unit
            // trigger cube resting on the track's top.
            GameObject push = Make("Track " + number + " Push " + (i + 1), new Vector3(start.x - i * 10, start.y + 0.5f, start.z));
            Box(push, new Vector3(1, 1, 1.5f), true);
            push.AddComponent<ForceForward>().strength = 1.5f;
        }
        return Make("Track " + number + " Start", start + new Vector3(0, itemHalfHeight, 0)).transform;
    }

    /// <summary>
    /// A camera looking straight down on a floor tagged "plane", click movers, effects, an explosion
    /// with crates inside and one outside its radius, and an object wobbling on each axis.
    /// </summary>
    static void Effects() {
        GameObject cam = Make("Main Camera", new Vector3(0, 10, 0));
        // Tagged MainCamera at y 10, so Camera.main finds it looking down on the floor.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject floor = Make("Floor", new Vector3(0, -0.5f, 0));
        floor.tag = "plane";
        // The floor's top is at y 0, and it is 40 units on each side.
        Box(floor, new Vector3(40, 1, 40));
        Make("Click Mover", new Vector3(-2, 0, 3)).AddComponent<PPFXClickMove>();
        Make("Smooth Mover", new Vector3(2, 0, 3)).AddComponent<PPFXClickMoveSmooth>();
        GameObject burst = Make("Burst", new Vector3(-6, 1, -6));
        ParticleSystem ps = burst.AddComponent<ParticleSystem>();
        // A single one-second burst whose particles live 0.5 s.
        ps.loop = false;
        ps.duration = 1.0f;
        ps.startLifetime = 0.5f;
        burst.AddComponent<PPFXAutodestruct>();
        GameObject flare = Make("Flare", new Vector3(-6, 2, -6));
        var flareScript = flare.AddComponent<PPFXLightFlare>();
        flareScript.li = Lamp(flare, true);
        flareScript.fadeTime = 1.0f;
        Make("Countdown", new Vector3(-8, 1, -6)).AddComponent<PPFXCountdownDestruct>().time = 2.0f;
        GameObject blast = Make("Explosion", new Vector3(8, 0, 8));
        var force = blast.AddComponent<PPFXPhysicForce>();
        force.radius = 3.0f;
        // Distances from the explosion at (8, 0, 8) are about 1.08, 1.47 and 1.55 for the first
        // three crates, all inside radius 3, and about 6.01 for the far crate.
        Vector3[] crates = { new Vector3(9, 0.4f, 8), new Vector3(7, 0.4f, 9), new Vector3(8, 0.4f, 6.5f), new Vector3(8, 0.4f, 14) };
        for (int i = 0; i < crates.Length; i++) {
            GameObject crate = Make(i < 3 ? "Crate " + (i + 1) : "Far Crate", crates[i]);
            crate.AddComponent<Rigidbody>();
            Box(crate, new Vector3(0.8f, 0.8f, 0.8f));
        }
        for (int i = 0; i < 2; i++) {
            // Wobbler X at x -4 has only xAxis set, and Wobbler Y at x -2 has only yAxis set.
            var wobble = Make(i == 0 ? "Wobbler X" : "Wobbler Y", new Vector3(-4 + i * 2, 1, 8)).AddComponent<PPFXRandomPosition>();
            wobble.amplitude = new Vector2(0.01f, 0.02f);
            wobble.turbulence = new Vector2(1, 2);
            wobble.xAxis = i == 0;
            wobble.yAxis = i == 1;
        }
    }
}
