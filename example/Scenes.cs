/*
 * Builds each scene of the build in code, in place of loading it from a file: it creates
 * GameObjects, adds components and sets the fields that the game scripts read. Register puts one
 * builder per build index into Engine.BuildSettings. Menu and Level assemble their scenes from
 * small helpers: New places objects, Box adds colliders, Label adds texts, and Pickup, Zombie,
 * Laser, Sprayer and the template builders set up the objects that recur. The layer constants and
 * the masks built from them are shared. Objects are placed on those layers, and raycasting
 * components get masks that select them. Objects from Engine.Template serve as prefabs that
 * scripts receive through fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build, made in code as the engine would load them from the scene files: the objects, their
/// components and the field values the scripts look up. Art is blank: empty materials, clips and meshes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers given to objects here. The masks below shift 1 by these values, so changing a
    /// layer number changes every mask that uses it.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 9, ZombieLayer = 10, GadgetLayer = 12, PickupLayer = 13;
    /// <summary>
    /// Bit 0 is Unity's Default layer, which every object made by New keeps unless its layer is
    /// set. SightMask = 1 | 512 = 513 (Default plus player), and ZombieSightMask = 1 | 1024 = 1025
    /// (Default plus zombies).
    /// </summary>
    public const int SightMask = 1 | 1 << PlayerLayer, ZombieSightMask = 1 | 1 << ZombieLayer;
    /// <summary>
    /// 1 | 512 | 1024 | 4096 = 5633: Default, player, zombies and gadgets. It is handed to the mine
    /// reactions and the barrel reaction as their raycastMask.
    /// </summary>
    public const int BlastMask = 1 | 1 << PlayerLayer | 1 << ZombieLayer | 1 << GadgetLayer;

    /// <summary>
    /// Level 1's tip. Program also uses its length to decide how long to wait before tapping.
    /// </summary>
    public const string Tip = "Find ten diamonds.";

    /// <summary>
    /// Build settings: 0 the main menu, 1 and 2 empty, 3 and 4 the levels.
    /// </summary>
    public static void Register()
    {
        // Cleared first so that calling Register again replaces the list instead of appending to
        // it. The position of each Add is its build index.
        Engine.BuildSettings.Clear();
        Engine.BuildSettings.Add(Menu);
        // Empty builders keep the levels at indices 3 and 4. Loading index 1 or 2 creates no
        // objects.
        Engine.BuildSettings.Add(() => { });
        Engine.BuildSettings.Add(() => { });
        Engine.BuildSettings.Add(() => Level("Level 01", Tip, false));
        // Level 2 has an empty tip, so ShowTip becomes false. Its shooter flag adds the second
        // zombie and the cage key icon.
        Engine.BuildSettings.Add(() => Level("Level 02", "", true));
    }

    /// <summary>
    /// Parents with worldPositionStays false, so the x and z given are local to the parent. y is
    /// always 0 at creation; callers that need height set it afterwards.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        // Lifts the box so it rests on the object's origin instead of being centred on it. For y =
        // 2 the centre is at 1, so the box spans 0 to 2.
        box.center = new Vector3(0, y / 2, 0);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, Transform parent)
    {
        return New(name, parent).AddComponent<Text>();
    }

    static AudioClip[] Clips(int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip();
        }
        return clips;
    }

    static void Menu()
    {
        // MainMenu gets both canvases and its controls through fields. The controls are children
        // of the main-menu canvas.
        var menu = New("MainMenu").AddComponent<MainMenu>();
        menu.mainMenuCanvas = New("MainMenuCanvas").AddComponent<Canvas>();
        menu.levelsCanvas = New("LevelsCanvas").AddComponent<Canvas>();
        menu.btnReview = New("ReviewButton", menu.mainMenuCanvas.transform).AddComponent<Button>();
        menu.panel_share_rate = New("ShareRatePanel", menu.mainMenuCanvas.transform).AddComponent<Image>();
        menu.dropDown = New("Dropdown", menu.mainMenuCanvas.transform).AddComponent<Dropdown>();

        var levels = New("Levels", menu.levelsCanvas.transform).AddComponent<Levels>();
        // The level button is built on a template object, not under the canvas. Its Button is what
        // Levels receives as Buttonprefab, and the btnLevel with its Text, Highlight and Disabled
        // children sit on the same object.
        GameObject button = Engine.Template("LevelButton");
        levels.Buttonprefab = button.AddComponent<Button>();
        var level = button.AddComponent<btnLevel>();
        Label("Text", button.transform);
        level.imgHighlight = New("Highlight", button.transform).AddComponent<Image>();
        level.imgDisabled = New("Disabled", button.transform).AddComponent<Image>();
    }

    static void Level(string name, string tip, bool shooter)
    {
        // Named "SceneManager" because Program finds the scene script by that object name. The ad,
        // reward, event and audio components share this object.
        GameObject manager = New("SceneManager");
        var scene = manager.AddComponent<SceneManagerScript>();
        manager.AddComponent<EventsRegistry>();
        manager.AddComponent<adsdemo>();
        var rewards = manager.AddComponent<RewardVideoManager>();
        var theme = manager.AddComponent<AudioSource>();
        theme.clip = new AudioClip();
        // The theme clip loops and starts as soon as the object awakes.
        theme.loop = theme.playOnAwake = true;
        manager.AddComponent<AudioPlayer>();
        scene.Level = name;
        scene.TipText = tip;
        scene.ShowTip = tip.Length > 0;
        scene.TipLocation = new Vector3(0, 0, 20);
        scene.FireWorkPrefab = Fireworks();
        // Chained assignment: each of the three reward fields gets 1.
        rewards.GetMine = rewards.GetGhost = rewards.GetFreezeGas = 1;

        GameObject cam = New("MainCamera");
        // The MainCamera tag is what Camera.main looks up. Program converts its tap position
        // through it.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var cameraScript = cam.AddComponent<CameraScript>();
        cam.AddComponent<CameraTouchMovement>();
        // Pointer raycasts report only layer 8 (mask 256), so taps reach the ground and pass
        // through every other object.
        cam.AddComponent<UnityEngine.EventSystems.PhysicsRaycaster>().eventMask = 1 << GroundLayer;
        cam.transform.rotation = Quaternion.Euler(75, 0, 0);
        // Pitched 75 degrees down at height 30. Its z is -30 / tan 75° ≈ -8.04, which puts the
        // point where its view axis meets the ground at the world origin.
        cam.transform.position = new Vector3(0, 30, -30 / Mathf.Tan(75 * Mathf.Deg2Rad));

        // Named "UI" because Program finds the UI component by that name. Every HUD label and
        // panel hangs under it.
        GameObject canvas = New("UI");
        var ui = canvas.AddComponent<UI>();
        canvas.AddComponent<AudioSource>();
        ui.errorText = Label("TxtError", canvas.transform);
        scene.txtDiamonds = Label("TxtDiamonds", canvas.transform);
        scene.txtDiamonds.gameObject.AddComponent<Animator>();
        scene.txtLevel = Label("TxtLevel", canvas.transform);
        scene.txtLose = Label("TxtLose", canvas.transform);
        scene.txtWin = Label("TxtWin", canvas.transform);
        scene.TxtTip = Label("TxtTip", canvas.transform);
        scene.btnRestart = New("BtnRestart", canvas.transform).AddComponent<Button>();
        scene.btnNextLevel = New("BtnNextLevel", canvas.transform).AddComponent<Button>();
        scene.btnMenu = New("BtnMenu", canvas.transform).AddComponent<Button>();
        rewards.test = Label("TxtReward", canvas.transform);
        rewards.imgGetMine = New("ImgGetMine", canvas.transform).AddComponent<Image>();
        rewards.imgGetGhost = New("ImgGetGhost", canvas.transform).AddComponent<Image>();
        rewards.imgGetFreezeGas = New("ImgGetFreezeGas", canvas.transform).AddComponent<Image>();
        New("BtnCh", canvas.transform).AddComponent<btnch>();
        ui.panel_cam = New("PanelCamera", canvas.transform).AddComponent<Image>();
        ui.panel_wlk = New("PanelWalk", canvas.transform).AddComponent<Image>();
        ui.panel_gad = New("PanelGadgets", canvas.transform).AddComponent<Image>();
        // The joystick lives in the camera panel, and the same component is handed to CameraScript
        // so that both read one joystick.
        ui.joy = New("Joystick", ui.panel_cam.transform).AddComponent<joystickScript>();
        ui.joy.transform.position = new Vector3(150, 150, 0);
        cameraScript.jsMovement = ui.joy;
        New("ButtonZoom", ui.panel_cam.transform).AddComponent<ButtonZoom>();
        New("RotateButton", ui.panel_cam.transform).AddComponent<RotateButton>();

        GameObject ground = New("Plane");
        // Layer 8 is the only layer the camera's PhysicsRaycaster reports, so this is the only
        // surface a tap can hit.
        ground.layer = GroundLayer;
        // Turned 90 degrees about x so that the box's local x and y lie along world x and z. With
        // the scale of 8000 the 0.02 box becomes a flat 160 by 160 area from -80 to 80, which
        // contains the tapped point (-6, 0, 4).
        ground.transform.rotation = Quaternion.Euler(90, 0, 0);
        ground.transform.localScale = new Vector3(8000, 8000, 1);
        ground.AddComponent<BoxCollider>().size = new Vector3(0.02f, 0.02f, 0);
        ground.AddComponent<PlatformMarkerScript>().sceanManager = scene;
        scene.Marker = New("Marker");

        // The gadget panel is passed in so that the player's HUD counters are created under it.
        var player = Player(ui.panel_gad.transform);
        GameObject teleports = New("ParentTeleports");
        teleports.AddComponent<Teleports>().TeleportTimerImage = New("ImgTeleportTimer", canvas.transform).AddComponent<Image>();
        New("mines");
        New("noiseMakers");
        New("FreezeGases");
        New("Keys");

        // Nine diamonds along z = 20 at x = -16, -12, ... 16. Together with the caged diamond
        // there are ten.
        for (int i = 0; i < 9; i++)
        {
            Pickup<Diamond>("Diamond", -16 + 4 * i, 20);
        }
        // The cage and its diamond share the spot (20, -20), and the cage holds a reference to
        // that diamond. The cage's KeyType is red.
        var cage = New("DiamondCage", null, 20, -20).AddComponent<DiamondCage>();
        cage.KeyType = KeyType.red;
        cage.diamond = Pickup<Diamond>("Diamond", 20, -20);
        cage.gameObject.AddComponent<AudioSource>();
        Box(cage.gameObject, 4, 3, 4, true);
        New("Obstacle", cage.transform).AddComponent<NavMeshObstacle>();
        New("Door", cage.transform).AddComponent<Animator>();
        if (shooter)
        {
            // The first level's cage has no key icon, which the cage allows.
            New("KeyIcon", cage.transform).AddComponent<SpriteRenderer>();
        }

        // Pickup returns the new component, so the key's type is set on the same line. Red matches
        // the cage and blue matches the gate.
        Pickup<Key>("KeyRed", -10, 0).type = KeyType.red;
        Pickup<Key>("KeyBlue", -10, 4).type = KeyType.blue;
        Pickup<CollectibleMine>("CollectibleMine", 10, 0);
        Pickup<CollectibleNoiseMaker>("CollectibleNoiseMaker", 10, 4);
        Pickup<CollectibleFreezeGas>("CollectibleFreezeGas", 10, 8);
        Pickup<CollectibleGhost>("CollectibleGhost", 10, -4);
        Pickup<CollectibleTeleport>("CollectibleTeleport", 10, -8);

        // The gate at (0, -30) takes the blue key. Its door halves sit 1.5 to each side on x, and
        // a separate CloseWatcher trigger sits at the gate's origin.
        var gate = New("Gate", null, 0, -30).AddComponent<gate>();
        gate.KeyType = KeyType.blue;
        gate.gameObject.AddComponent<AudioSource>();
        Box(gate.gameObject, 6, 3, 5, true);
        New("gatedoor1", gate.transform, -1.5f).AddComponent<Animator>();
        New("gatedoor2", gate.transform, 1.5f).AddComponent<Animator>();
        Box(New("CloseWatcher", gate.transform).AddComponent<gateCloseWatcher>().gameObject, 6, 3, 3, true);
        New("KeyIcon", gate.transform).AddComponent<SpriteRenderer>();

        GameObject roamingPoints = New("RoamingPoints");
        roamingPoints.AddComponent<RoamingPointsParent>();
        var points = new List<RoamingPoint>();
        // Four points at the corners of a square from 30 to 40 on x and z. Every zombie gets this
        // same list.
        foreach (var p in new[] { new Vector2(30, 30), new Vector2(40, 30), new Vector2(40, 40), new Vector2(30, 40) })
        {
            points.Add(New("RoamingPoint", roamingPoints.transform, p.x, p.y).AddComponent<RoamingPoint>());
        }
        GameObject zombies = New("zombies");
        zombies.AddComponent<AudioSource>();
        zombies.AddComponent<ZombiesParent>();
        // Zombie01 starts on the first roaming point. Only in level 2 does a shooter Zombie02
        // start on the opposite corner.
        var zombie = Zombie(zombies.transform, "Zombie01", new Vector3(30, 0, 30), false, points);
        if (shooter)
        {
            Zombie(zombies.transform, "Zombie02", new Vector3(40, 0, 40), true, points);
        }
        // The green key starts where Zombie01 starts and is tied to that zombie. A green key
        // template is supplied as its NormalKeyPrefab.
        var portedKey = New("PortedKey", null, 30, 30).AddComponent<PortedKey>();
        portedKey.type = KeyType.green;
        portedKey.zombie = zombie;
        portedKey.NormalKeyPrefab = KeyTemplate(KeyType.green);
        portedKey.gameObject.AddComponent<AudioSource>();
        portedKey.gameObject.AddComponent<Animator>();
        Box(portedKey.gameObject, 2, 2, 2, true);

        // Every laser reports to Zombie01's ZombieSoundReaction, so level 2's Zombie02 is never a
        // listener.
        Lasers(zombie);
        // Each trap sets a different play_time slot: the laser slot 0, the freeze-gas sprayer slot
        // 1 and the flame sprayer slot 2.
        Sprayer<FlameSprayer>("FlameSprayer", -20, -20).play_time_2 = true;
        Sprayer<FreezeGasSprayer>("FreezeGasSprayer", -30, -20).play_time_1 = true;
        Launcher();
        var barrel = New("Barrel", null, 20, 10).AddComponent<explBarrel>();
        barrel.gameObject.AddComponent<exBarrelMineReaction>().raycastMask = BlastMask;
        barrel.gameObject.AddComponent<AudioSource>();
        // The barrel's box is solid rather than a trigger, at 1 by 1.5 by 1.
        Box(barrel.gameObject, 1, 1.5f, 1, false);
        New("explosion", barrel.transform).AddComponent<ParticleSystem>();
        New("barrel", barrel.transform).AddComponent<MeshRenderer>();
        Scenery();
    }

    static Player Player(Transform hud)
    {
        GameObject go = New("player");
        // The Player tag and layer 9. Layer 9 is part of SightMask, BlastMask and the laser mask.
        go.tag = "Player";
        go.layer = PlayerLayer;
        GameObject rig = New("metarig", go.transform);
        // The same hand object is given to both Player and PlayerRelated as the right-hand bone.
        GameObject hand = New("hand.R", rig.transform);
        hand.transform.localPosition = new Vector3(0.4f, 1.2f, 0.3f);
        GameObject spine = New("spine", rig.transform);
        spine.AddComponent<Rigidbody>();
        Box(spine, 0.5f, 1.5f, 0.5f, false);
        // The body starts with one blank material. GhostSwitcher passes GhostMaterial to
        // SwitchMaterial for the ghost state.
        New("Body", go.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material() };
        var player = go.AddComponent<Player>();
        player.rightHandBone = hand;
        player.GhostMaterial = new Material { name = "Ghost" };
        player.FreezeMaterial = new Material { name = "Freeze" };
        player.AudioSources = Clips(4);
        var related = go.AddComponent<PlayerRelated>();
        related.player_rightHandBone = hand;
        related.minePrefab = MineTemplate();
        related.noiseMakerPrefab = Thrown<NoiseMaker>("NoiseMaker", "SoundWave");
        related.freezeGasPrefab = Thrown<FreezeGas>("FreezeGas", "GasEffect");
        related.teleport1 = TeleportTemplate("Teleport1");
        related.teleport2 = TeleportTemplate("Teleport2");
        // Each call makes one HUD image with its counter and returns the Count text that
        // PlayerRelated writes into.
        related.txtButtonMine = HudCount("ImgMines", hud);
        related.txtButtonNoiseMaker = HudCount("ImgNoiseMakers", hud);
        related.txtButtonFreezeGas = HudCount("ImgFreezeGas", hud);
        related.txtGhost = HudCount("ImgGhosts", hud);
        related.txtTeleports = HudCount("ImgTeleports", hud);
        related.txtKeysRed = HudCount("ImgKeysRed", hud);
        related.txtKeysBlue = HudCount("ImgKeysBlue", hud);
        related.txtKeysGreen = HudCount("ImgKeysGreen", hud);
        go.AddComponent<GhostSwitcher>();
        go.AddComponent<SwitchMaterial>();
        go.AddComponent<LandMinePlayerReaction>().raycastMask = BlastMask;
        go.AddComponent<ExplBarrelPlayerReaction>();
        go.AddComponent<PlayerPath>();
        go.AddComponent<NavMeshAgent>();
        // Layer 0 of the player's animator: walk carries PlayerWalk and Frozen carries
        // playerFrozenStateMB. The "move" trigger is the only transition with a source state
        // (Idle). halt, freeze and unfreeze are given no source.
        go.AddComponent<Animator>().runtimeAnimatorController = new AnimatorController()
            .State(0, "Idle").State(0, "walk", 1.5f, null, typeof(PlayerWalk)).State(0, "Frozen", 0, null, typeof(playerFrozenStateMB))
            .Transition(0, null, "Idle", "halt").Transition(0, null, "Frozen", "freeze").Transition(0, null, "walk", "unfreeze")
            .Transition(0, "Idle", "walk", "move");
        go.AddComponent<AudioSource>();
        go.AddComponent<LineRenderer>().sharedMaterial = new Material();
        Box(go, 1, 2, 1, false);
        return player;
    }

    static Text HudCount(string name, Transform hud)
    {
        GameObject image = New(name, hud);
        image.AddComponent<Image>();
        image.AddComponent<ImgGafgetCount>();
        // The "count" state is the one ImgGafgetCount.Play starts on this image.
        image.AddComponent<Animator>().runtimeAnimatorController = new AnimatorController().State(0, "Idle").State(0, "count");
        return Label("Count", image.transform);
    }

    /// <summary>
    /// Every pickup gets layer 13, a 1 by 1 by 1 trigger, an "effect" child, audio and an Animator.
    /// The component is added last and returned so the caller can set its fields.
    /// </summary>
    static T Pickup<T>(string name, float x, float z) where T : CollectableBase
    {
        GameObject go = New(name, null, x, z);
        go.layer = PickupLayer;
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        New("effect", go.transform);
        Box(go, 1, 1, 1, true);
        return go.AddComponent<T>();
    }

    static ZombieScript Zombie(Transform parent, string name, Vector3 position, bool shooter, List<RoamingPoint> points)
    {
        GameObject go = New(name, parent);
        go.tag = "Zombie";
        // Layer 10 is part of ZombieSightMask, BlastMask and the laser mask.
        go.layer = ZombieLayer;
        go.transform.position = position;
        // The decision states sit on a separate "FSM" child, each with its own behaviour.
        // Transitions name the parameter that fires them; DisableFSM and Freeze are given no
        // source state.
        New("FSM", go.transform).AddComponent<Animator>().runtimeAnimatorController = new AnimatorController()
            .State(0, "Empty", 0, null, typeof(ZombieEmptyStateMachineBehaviour))
            .State(0, "Roaming", 0, null, typeof(ZombieRoamingStateMachineBehaviour))
            .State(0, "ChasePlayer", 0, null, typeof(ZombieChasePlayerStateMachineBehaviour))
            .State(0, "AttackPlayer", 0, null, typeof(ZombieAttackPlayerStateMachineBehaviour))
            .State(0, "Investigate", 0, null, typeof(ZombieInvestigateStateMachineBehaviour))
            .State(0, "Freeze", 0, null, typeof(ZombieFreezeStateMachineBehaviour))
            .Transition(0, null, "Empty", "DisableFSM").Transition(0, null, "Freeze", "Freeze")
            .Transition(0, "Empty", "Roaming", "EnableFSM").Transition(0, "Freeze", "Roaming", "Normal")
            .Transition(0, "Roaming", "ChasePlayer", "PlayerDetected").Transition(0, "Investigate", "ChasePlayer", "PlayerDetected")
            .Transition(0, "ChasePlayer", "Investigate", "LostPlayerChase").Transition(0, "ChasePlayer", "AttackPlayer", "PlayerInAttackRange")
            .Transition(0, "ChasePlayer", "Roaming", "PlayerIsDead").Transition(0, "AttackPlayer", "Investigate", "FailedAttack")
            .Transition(0, "AttackPlayer", "Roaming", "PlayerIsDead").Transition(0, "Investigate", "Roaming", "InvestigationFailed");
        New("ZombieModel", go.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material() };
        New("Hips", New("Armature", go.transform).transform).AddComponent<Rigidbody>();
        New("KeyPosition", go.transform).transform.localPosition = new Vector3(0, 1.5f, 0);
        GameObject hand = New("hand.R", go.transform);
        New("spark", hand.transform).AddComponent<ParticleSystem>();
        Sight(go.transform);

        var zombie = go.AddComponent<ZombieScript>();
        zombie.rightHandBone = hand;
        zombie.AudioClips = Clips(4);
        zombie.skinCrazyColor = Color.cyan;
        // Typed as the Zombie01 class, so the Zombie02 assignment compiles only because
        // Zombie02_RoamingCoroutine derives from it. Both branches then share the field setup that
        // follows.
        Zombie01_RoamingCoroutine roaming;
        if (shooter)
        {
            roaming = go.AddComponent<Zombie02_RoamingCoroutine>();
            go.AddComponent<Zombie02_Empty_Coroutine>();
            go.AddComponent<Zombie02_ChasePlayerCoroutine>();
            go.AddComponent<Zombie02_Attacking_Coroutine>();
            go.AddComponent<Zombie02_InvestigatingCoroutine>();
        }
        else
        {
            roaming = go.AddComponent<Zombie01_RoamingCoroutine>();
            go.AddComponent<Zombie01_Empty_Coroutine>();
            go.AddComponent<Zombie01_ChasePlayerCoroutine>();
            go.AddComponent<Zombie01_Attacking_Coroutine>();
            go.AddComponent<Zombie01_InvestigatingCoroutine>();
        }
        // Both kinds of zombie get the same freeze coroutine.
        go.AddComponent<Zombie01_FreezeCoroutine>();
        roaming.RoamingPoints = points;
        roaming.RoamingAction = RoamingAction.Pause;
        go.AddComponent<ZombieSoundReaction>();
        go.AddComponent<ZombieFreezeGasReaction>();
        go.AddComponent<ZombieLandMineReaction>().raycastMask = BlastMask;
        go.AddComponent<ZombieExplBarrelReaction>();
        go.AddComponent<NavMeshAgent>();
        // Two animator layers: layer 0 handles movement through the L_ parameters, with walk speed
        // driven by L_speed (default 1), and layer 1 handles chase and attack through the H_
        // parameters.
        go.AddComponent<Animator>().runtimeAnimatorController = new AnimatorController()
            .State(0, "Idle").State(0, "walk", 1f, "L_speed").State(0, "rotate")
            .Transition(0, null, "Idle", "L_halt").Transition(0, null, "walk", "L_move").Transition(0, null, "rotate", "L_rotate")
            .State(1, "Idle").State(1, "chase").State(1, "attack")
            .Transition(1, null, "Idle", "H_halt").Transition(1, null, "chase", "H_chase").Transition(1, null, "attack", "H_attack")
            .Default("L_speed", 1f);
        go.AddComponent<AudioSource>();
        Box(go, 1, 2, 1, false);
        return zombie;
    }

    static ZombieSightObject Sight(Transform parent)
    {
        GameObject go = New("Sight", parent);
        go.transform.localPosition = new Vector3(0, 0.1f, 0);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        var sight = go.AddComponent<ZombieSightObject>();
        // Mask 1 covers only the Default layer. The player and shoot masks add the player (513),
        // and the zombie mask adds zombies (1025).
        sight.EnvironmentMask = 1;
        sight.Environment_Player_Mask = SightMask;
        sight.Environment_PlayerShoot_Mask = SightMask;
        sight.Environment_Zombies_Mask = ZombieSightMask;
        return sight;
    }

    static void Lasers(ZombieScript zombie)
    {
        // The lone laser stands at (-20, 10). The alarm's two lasers sit at local z 0 and 2, which
        // is world z 14 and 16.
        Laser("Laser", null, -20, 10, zombie).play_time_0 = true;
        var alarm = New("Alarm", null, -20, 14).AddComponent<Alarm>();
        Laser("AlarmLaser1", alarm.transform, 0, 0, zombie);
        Laser("AlarmLaser2", alarm.transform, 0, 2, zombie);
    }

    // A beam across x from its emitter, lit on its Tick slots.
    static LaserBeam Laser(string name, Transform parent, float x, float z, ZombieScript listener)
    {
        GameObject go = New(name, parent, x, z);
        GameObject emitter = New("Emitter", go.transform, -5);
        // Replaces the position New set, adding a height of 1. A world rotation of 90 degrees
        // about y points the emitter along +x.
        emitter.transform.localPosition = new Vector3(-5, 1, 0);
        emitter.transform.rotation = Quaternion.Euler(0, 90, 0);
        go.AddComponent<LineRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<MeshRenderer>();
        // The zombie passed in must already have a ZombieSoundReaction, which Zombie adds.
        go.AddComponent<AlarmListeners>().Listeners.Add(listener.GetComponent<ZombieSoundReaction>());
        var laser = go.AddComponent<LaserBeam>();
        // 1 | 512 | 1024 = 1537: Default, player and zombies.
        laser.laserLayerMask = 1 | 1 << PlayerLayer | 1 << ZombieLayer;
        return laser;
    }

    // A jet along +z from its nozzle (child 0), covering ten units.
    static T Sprayer<T>(string name, float x, float z) where T : MonoBehaviour
    {
        GameObject go = New(name, null, x, z);
        New("Nozzle", go.transform).AddComponent<ParticleSystem>();
        go.AddComponent<AudioSource>();
        // Replaces the centre that Box computed. The 2 by 2 by 10 trigger then spans z 0 to 10 and
        // y 0 to 2 in front of the sprayer's origin.
        Box(go, 2, 2, 10, true).center = new Vector3(0, 1, 5);
        return go.AddComponent<T>();
    }

    static void Launcher()
    {
        GameObject go = New("Launcher", null, -40, -40);
        go.AddComponent<AudioSource>();
        New("spark", go.transform).AddComponent<ParticleSystem>();
        // The launcher uses the same sight set-up as a zombie, limited to 20 units.
        Sight(go.transform).SightDistance = 20;
        go.AddComponent<Launcher>();
    }

    static void Scenery()
    {
        var outside = New("OutsideWall").AddComponent<OutsideWall>();
        outside.wall1 = New("Wall1", outside.transform);
        outside.wall2 = New("Wall2", outside.transform);
        outside.wall3 = New("Wall3", outside.transform);
        outside.wall4 = New("Wall4", outside.transform);
        // Walls 1 and 3 are turned 90 degrees. Colliders are added by looping over the children
        // after all four walls exist.
        outside.wall1.transform.rotation = outside.wall3.transform.rotation = Quaternion.Euler(0, 90, 0);
        foreach (Transform wall in outside.transform)
        {
            wall.gameObject.AddComponent<BoxCollider>();
        }
        GameObject cageWall = New("CageWall", null, 20, -20);
        cageWall.AddComponent<MeshFilter>();
        cageWall.AddComponent<MeshRenderer>();
        // Placed on the cage's spot (20, -20), with Xsize 6.
        cageWall.AddComponent<CageWall>().Xsize = 6;
        GameObject generated = New("GeneratedWall", null, 0, 60);
        generated.AddComponent<GeneratedWall>();
        GameObject tiled = New("TiledWall", null, -60, 0);
        // The tiler's renderer gets four blank material slots.
        tiled.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material(), new Material(), new Material() };
        tiled.AddComponent<Wall2Tiler>();
        New("Lamp", null, 5, 5).AddComponent<fixyscript>().y = 0.5f;
        New("Sign", null, 0, 10).AddComponent<lookToCamera>();
        New("Torch", null, -5, 5).AddComponent<WFX_LightFlicker>();
        GameObject hiddenMesh = New("HiddenMesh", null, 5, -5);
        hiddenMesh.AddComponent<MeshRenderer>();
        hiddenMesh.AddComponent<DisabeMeshRenderer>();
        GameObject hidden = New("HiddenModel", null, -5, -5);
        hidden.AddComponent<MeshRenderer>();
        New("Part", hidden.transform).AddComponent<MeshRenderer>();
        hidden.AddComponent<SkinnedMeshRendererDisabled>();
        GameObject health = New("HealthBar", null, 0, 2);
        New("SpriteHealth", health.transform);
        New("SpriteHealthMask", health.transform);
        health.AddComponent<HealthIndicator>();
    }

    static GameObject MineTemplate()
    {
        GameObject mine = Engine.Template("Mine");
        // Layer 12, the gadget layer included in BlastMask. The mine's reactions cast with that
        // same mask.
        mine.layer = GadgetLayer;
        New("explosion", mine.transform).AddComponent<ParticleSystem>();
        New("mine", mine.transform).AddComponent<MeshRenderer>();
        mine.AddComponent<LandMine>().audioClips = Clips(2);
        mine.AddComponent<LandMineMineReaction>().raycastMask = BlastMask;
        mine.AddComponent<LandMineBarrelReaction>();
        mine.AddComponent<AudioSource>();
        // A thin 1 by 0.1 by 1 trigger lying flat on the ground.
        Box(mine, 1, 0.1f, 1, true);
        return mine;
    }

    // A thrown gadget: the drag brings it to rest near where it is thrown.
    static GameObject Thrown<T>(string name, string effect) where T : MonoBehaviour
    {
        GameObject go = Engine.Template(name);
        go.layer = GadgetLayer;
        New(effect, go.transform).AddComponent<ParticleSystem>();
        go.AddComponent<Rigidbody>().drag = 2;
        go.AddComponent<AudioSource>();
        go.AddComponent<T>();
        return go;
    }

    static GameObject TeleportTemplate(string name)
    {
        GameObject go = Engine.Template(name);
        go.layer = GadgetLayer;
        go.AddComponent<AudioSource>();
        // Centred on the pivot, so the trigger stays on the end's spot once Player tips it over.
        Box(go, 1, 1, 1, true).center = Vector3.zero;
        go.AddComponent<TeleportPoint>();
        return go;
    }

    static GameObject KeyTemplate(KeyType type)
    {
        // Built like Pickup, but as a template, and its Key type is fixed by the argument.
        GameObject go = Engine.Template("Key");
        go.layer = PickupLayer;
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        Box(go, 1, 1, 1, true);
        go.AddComponent<Key>().type = type;
        return go;
    }

    static GameObject Fireworks()
    {
        GameObject go = Engine.Template("Fireworks");
        // The particle system plays as soon as a copy awakes.
        go.AddComponent<ParticleSystem>().playOnAwake = true;
        go.AddComponent<CFX_AutoDestructShuriken>();
        return go;
    }
}
