/*
 * Register gives Engine two scene builders, and both run Build, which creates the whole game world
 * and stores in static fields the objects that Program reads to print the screen. Scripts are
 * wired by handing Add an anonymous object whose member names must equal the scripts' field names,
 * so renaming a script field means renaming the member here as well. Objects are made before
 * anything that refers to them: the texts list comes before any label, and the bullet comes before
 * the level parts that refer to it. The panels and prompts are hidden only at the very end. Part,
 * Bullet and Crate build repeated pieces and return what the caller wires further.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the game's scenes as the Unity editor would have saved them: the objects named and tagged
/// as the scripts look them up, the scripts on them and their fields filled as in the Inspector.
/// Texts are placeholders. The fields below are what the screen shows, for the start and the tests.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Each Build sets these anew, so after a rebuild they point at the new objects; they stay null
    /// until a build has run, and Program reads them to print the state.
    /// </summary>
    public static GameObject player;
    public static GameManager gameManager;
    public static List<Text> texts;
    public static CinemachineBasicMultiChannelPerlin shake;
    public static ChromaticAberration aberration;
    public static Material reloadMaterial;
    public static AudioSource mainMusic, mainMusic2, homeMusic;
    public static Transform car, camera;
    public static Light homeLight;
    public static DropdownSample dropdownSample;
    public static TMP_Dropdown dropdownWithoutPlaceholder, dropdownWithPlaceholder;
    public static TextMeshProUGUI dropdownText;

    /// <summary>Scene 0 is the game; scene 1 the same game driven by the first-mechanic inputs.</summary>
    public static void Register()
    {
        // These are lambdas, so nothing is built here: each call makes a fresh set of objects and
        // overwrites the static fields. Scene 1 differs only in the player's input scripts.
        Engine.scenes[0] = () => Build(false);
        Engine.scenes[1] = () => Build(true);
    }

    static void Build(bool firstMechanic)
    {
        // This must come before the first Label, which appends to this list; the fresh list drops
        // the Text objects of an earlier build from the status.
        texts = new List<Text>();
        // Tagged Spawn; GlitchDebug receives this object as _spawn further down.
        var spawn = Make("Spawn", tag: "Spawn");

        // Make places x and z with y always 0, so the camera starts at (0, 0, -10).
        var cam = Make("Camera", null, 0, -10);
        camera = cam.transform;
        // Kept apart from the ScreenShake script so the status can print its m_AmplitudeGain.
        shake = cam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        // Each member of the anonymous object names a field on the script: here ScreenShake._cam
        // gets the virtual camera added to the same object.
        var screenShake = Add<ScreenShake>(cam, new { _cam = cam.AddComponent<CinemachineVirtualCamera>() });
        cam.AddComponent<Visible_Cursor>();

        player = Make("Player", tag: "Player");
        var body = player.AddComponent<Rigidbody>();
        // A solid sphere of radius 0.5 rather than a trigger, like the enemies, crates and walls.
        Zone(player, 0.5f, false);
        var animator = player.AddComponent<Animator>();
        Make("PlayerTarget", player, tag: "PlayerTarget");
        var gun = Make("Gun", player);
        // Three systems on the gun object, each with reach 20; PlayerShot receives this list as
        // shotParticle.
        var shots = new List<ParticleSystem> { Particles(gun, 20), Particles(gun, 20), Particles(gun, 20) };
        var volume = gun.AddComponent<Volume>();
        // The assignment inside the call keeps the effect in the static field while adding it to
        // the profile, so the status reads the same instance the volume holds.
        volume.profile.components.Add(aberration = new ChromaticAberration());
        Add<ObjectDestructor>(gun, new { ennemyPunchScoreValue = 10, ennemyGunScoreValue = 20, _volume = volume });
        // FollowPlayer goes on the camera, with an offset of 20 up and 10 back from the player.
        Add<FollowPlayer>(cam, new { _player = player.transform, _offset = new Vector3(0, 20, -10) });

        var controls = Add<PlayerControls>(player, new { _playerRB = body });
        // PlayerWeaponReload and GameManager (_reloadMaterial) share this one material instance,
        // so the reload alpha in the status shows a change made by either.
        reloadMaterial = new Material("Reload");
        var reload = Add<PlayerWeaponReload>(player, new
        {
            _playerWeaponReload = reloadMaterial, _reloadSpeed = 3f,
            _reloadSparks = Particles(Make("ReloadSparks", player)), _reloadSound = Sound("ReloadSound", player)
        });
        var shot = Add<PlayerShot>(player, new
        {
            fireRate = 0.5f, shotParticle = shots, _screenShake = screenShake, _playerWeaponReload = reload,
            _crosshair = Make("Crosshair", player), _shotSound = Sound("ShotSound", player)
        });
        // Scene 1 gets only the first-mechanic input script. Animation and footsteps need the
        // PlayerInputs instance, so they exist only in scene 0.
        if (firstMechanic)
        {
            // Member names inferred from variables count too: movement and shot must be fields of
            // PlayerInputs_1er_Méca.
            Add<PlayerInputs_1er_Méca>(player, new { movement = controls, shot });
        }
        else
        {
            var inputs = Add<PlayerInputs>(player, new { _movement = controls, _shot = shot, _nextTime = 0.3f });
            Add<PlayerAnimation>(player, new { _playerInput = inputs, _playerAnimator = animator });
            Add<Footstep>(player, new
            {
                _footStepSource = Sound("FootstepSound", player), _stepDistance = 2f, _randomStepDistance = 2f, _playerInputs = inputs
            });
        }

        // Every Label below registers its Text in texts. The status prints only enabled texts on
        // active objects whose text is not empty.
        var canvas = Make("Canvas");
        Label("PlayerScoreText", canvas, "0");
        var narrator = Make("NarratorPanel", canvas);
        var narratorText = Label("NarratorText", narrator);
        var milestone = Make("MilestonePanel", canvas);
        var milestoneText = Label("MilestoneText", milestone);
        var randomLine = Label("RandomLine", canvas);
        // Disabled at first, so it stays out of the status until a script enables it.
        randomLine.enabled = false;
        // The prompts are referenced as GameObjects, so .gameObject is taken from each Text; the
        // animators added in the GameManager call go on these same objects.
        var lobby = Label("LobbyPrompt", canvas, "Hold to go back home").gameObject;
        var restart = Label("RestartPrompt", canvas, "Hold to restart").gameObject;
        var menu = Label("ExitMenuPanel", canvas, "Hold right to quit, left to go on").gameObject;
        var exitText = Label("ExitText", canvas);
        var overlay = Make("GlitchOverlay", canvas);

        // The home area: a trigger sphere of radius 4 at the origin, carrying GameManager, the
        // music and a crate.
        var home = Make("GameManager");
        Zone(home, 4);
        homeLight = Make("HomeLight", home).AddComponent<Light>();
        gameManager = Add<GameManager>(home, new
        {
            _cooldownText = 2f, _reloadGO = lobby, _reloadAnimator = lobby.AddComponent<Animator>(),
            _restartGO = restart, _restartAnimator = restart.AddComponent<Animator>(),
            _dialogWithPlayerGameObject = narrator, _dialogWithPlayerText = narratorText,
            _dialog = Lines("Death line", 20), _firstDialog = "Welcome home.",
            _dialogGameObject = milestone, _dialogText = milestoneText,
            _dialogText2 = randomLine, _dialogText2Animator = randomLine.gameObject.AddComponent<Animator>(),
            _autoDialog = Lines("Dark line", 5), _autoDialog2 = Lines("Random line", 5),
            _scoreDial = new List<string> { "Score 100 line", "Score 200 line", "Score 500 line" },
            _weaponParticle1 = new Material("WeaponParticle1"), _weaponParticle2 = new Material("WeaponParticle2"),
            _weaponLoadNeon = new Material("WeaponLoadNeon"), _playerMaterial = new Material("Player"),
            _reloadMaterial = reloadMaterial, _homeLight = homeLight,
            _randomDialogue = Sound("RandomVoice", home), _randomDialogue2 = Sound("DarkVoice", home),
            _dialogue = Sound("NarratorVoice", home, true, false).gameObject, _playerShot = gun
        });
        // Made with playOnAwake and kept in static fields, because both MusicController and the
        // status use them.
        mainMusic = Sound("MainMusic", home, true);
        mainMusic2 = Sound("MainMusic2", home, true);
        homeMusic = Sound("HomeMusic", home, true);
        // The home music starts at pitch 0; the status prints all three pitches, so 0 is what
        // shows until a script changes it.
        homeMusic.pitch = 0;
        Add<MusicController>(home, new { _mainMusic = mainMusic, _mainMusic2 = mainMusic2, _homeMusic = homeMusic, _decrSpeed = 0.5f, _gameManager = gameManager });
        // Its controller is reused as ExitGame's _particleController.
        var homeCrate = Crate(home, 0, 3);

        // Zone returns its object, so making the object, the collider and the script nest in one
        // expression. The exit sits at (-8, 0, -8) with a trigger radius of 2.
        var exitGame = Zone(Make("ExitGame", null, -8, -8), 2);
        Add<ExitGame>(exitGame, new
        {
            _exitText = exitText.gameObject, _exitTextDialog = exitText, _exitDialog = "Exit text",
            _particleController = homeCrate, _UIAnimator = Make("QuitPrompt", canvas).AddComponent<Animator>()
        });
        // The member menu takes its name from the variable and must match an ExitMenu field.
        Add<ExitMenu>(Zone(Make("ExitMenu", null, 0, -8), 1.5f), new { menu, _sceneNumber = 1 });

        // Its transform serves both as LevelGenerator's _start and as LoadNextLevel's _firstSpawn.
        var generator = Make("Generator", null, 10, tag: "Generator");
        Add<LoadNextLevel>(Zone(Make("LoadNextLevel", null, 0, 8), 1.5f), new { _firstSpawn = generator.transform, _screenShake = screenShake });
        // Built once, before the parts, because every gunner's IA_GUN gets this same projectile.
        var bullet = Bullet();
        // Builds Part1 to Part6 and passes each through Engine.Asset; LevelGenerator receives the
        // six transforms in that order.
        var parts = Enumerable.Range(1, 6).Select(i => Engine.Asset(Part("Part" + i, bullet)).transform).ToList();
        var levels = Add<LevelGenerator>(generator, new { _start = generator.transform, _levelList = parts, _player = player });
        // The Door trigger at x 6 holds the LevelSpawner that gets the generator script.
        Add<LevelSpawner>(Zone(Make("Door", null, 6), 1), new { _levelGenerator = levels });

        var glitch = Make("Glitch", tag: "Glitch");
        // GlitchDebug gets this disabled VideoPlayer, and Glitch gets the canvas overlay made
        // earlier.
        var glitchVideo = Video(glitch);
        Add<GlitchDebug>(glitch, new { _glitchVideo = glitchVideo, _player = player, _spawn = spawn });
        Add<Glitch>(glitch, new { _glitch = overlay });
        // No variable here keeps this object or its disabled player.
        Video(Make("Noise", tag: "Noise"));
        Sound("ProjectileSound", null);

        // The old workshop sits far off at x -700 and is handed to Destructor as _atelier.
        Add<Destructor>(Make("Destructor"), new { _atelier = Make("OldWorkshop", null, -700) });
        // The car and its origin start at the same point, (100, 0, 30); car is kept so the status
        // can print its x.
        var carOrigin = Make("CarOrigin", null, 100, 30);
        var carObject = Zone(Make("Car", null, 100, 30), 1);
        car = carObject.transform;
        Add<Car>(carObject, new { _speed1 = 20f, _carRight = true, _car = carObject, _carOriginTransform = carOrigin.transform });
        carObject.AddComponent<DestroyWall_Carton>();
        // Two solid cartons tagged Object, at x 150 and 170 and on the car's z of 30.
        Zone(Make("Carton", null, 150, 30, "Object"), 0.5f, false);
        Zone(Make("Carton", null, 170, 30, "Object"), 0.5f, false);
        // Added with no fields filled; Status finds it by name to print its position.
        Make("SimpleEnemyGun", null, -100).AddComponent<EnemyGun>();
        Add<EnemyOrientation>(Make("Statue", null, -5, 5), new { _player = player });
        Make("Sign", null, 5, -5).AddComponent<ObjectOrientation>();
        // Floor and Terrain each carry a NavMeshSourceTag, one with an empty mesh and one with
        // fresh terrain data; Program collects these sources and prints their count at start.
        var floor = Make("Floor");
        floor.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        floor.AddComponent<NavMeshSourceTag>();
        var terrain = Make("Terrain");
        terrain.AddComponent<Terrain>().terrainData = new TerrainData();
        terrain.AddComponent<NavMeshSourceTag>();
        Make("SceneChange").AddComponent<SceneChange>();

        var sample = Make("DropdownSample", canvas);
        dropdownText = Make("DropdownText", sample).AddComponent<TextMeshProUGUI>();
        dropdownWithoutPlaceholder = Make("Dropdown", sample).AddComponent<TMP_Dropdown>();
        dropdownWithPlaceholder = Make("DropdownWithPlaceholder", sample).AddComponent<TMP_Dropdown>();
        // The placeholder dropdown starts at -1 and the other keeps its default; Program sets both
        // before each click.
        dropdownWithPlaceholder.value = -1;
        // The members text, dropdownWithoutPlaceholder and dropdownWithPlaceholder must match
        // DropdownSample's fields; Program prints dropdownText after each click.
        dropdownSample = Add<DropdownSample>(sample, new { text = dropdownText, dropdownWithoutPlaceholder, dropdownWithPlaceholder });

        // Hidden only after all the wiring is done; these objects and their texts drop out of the
        // status until something shows them again.
        foreach (var hidden in new[] { narrator, milestone, lobby, restart, menu, exitText.gameObject }) hidden.SetActive(false);
    }

    /// <summary>A level part, 40 long along +x, ended by its EndPosition.</summary>
    static GameObject Part(string name, GameObject bullet)
    {
        // Tagged Atelier, and LevelDestructor receives the part itself as _atelier.
        var part = Make(name, tag: "Atelier");
        var destructor = Add<LevelDestructor>(part, new { _atelier = part });
        // Local x 40 marks the end of the part; the Respawn trigger at x 38 passes it on as
        // _nextSpawn.
        var end = Make("EndPosition", part, 40);
        // A trigger of radius 1 near the start of the part, carrying LoadingScreenNoise.
        Zone(Make("NoiseZone", part, 1), 1).AddComponent<LoadingScreenNoise>();
        Crate(part, 8, 4);

        // The melee enemy: tagged Enemy, with a solid collider and a NavMeshAgent at speed 3.
        var punch = Zone(Make("EnemyPunch", part, 0, 7, "Enemy"), 0.5f, false);
        var nav = punch.AddComponent<NavMeshAgent>();
        nav.speed = 3;
        // A trigger child of radius 1 that moves with the enemy; PlayerDeath sits on it, and
        // EnemyPunch receives it as _playerDeathZone.
        var deathZone = Zone(Make("DeathZone", punch), 1);
        deathZone.AddComponent<PlayerDeath>();
        // The Dead and Alive children are made inside this call, and Burst adds a DeathParticles
        // child with three systems.
        Add<EnemyPunch>(punch, new
        {
            _range = 6, _rangeAnimPunch = 2, _nav = nav, _isAlive = true, _destroyParticle = Burst(punch),
            _playerDeathZone = deathZone, _ennemyPunch_Animator = punch.AddComponent<Animator>(),
            _ennemyDeath = Make("Dead", punch), _ennemyIsAlive = Make("Alive", punch), _ennemyBlood = Sound("BloodSound", punch)
        });

        // The ranged enemy at (30, 0, -6), tagged EnemyGun, with a slower agent.
        var gunner = Zone(Make("EnemyGunner", part, 30, -6, "EnemyGun"), 0.5f, false);
        var gunnerNav = gunner.AddComponent<NavMeshAgent>();
        gunnerNav.speed = 2;
        // _projetile is the one bullet shared by all parts; the soldier voice is made disabled
        // with playOnAwake and passed as its object.
        Add<IA_GUN>(gunner, new
        {
            _stoppingDistance = 10, _nav = gunnerNav, _rangePoint = gunner.transform, timeBtwShots = 1.5f,
            _projetile = bullet, _destroyParticle = Burst(gunner), _shotParticle = Particles(Make("MuzzleFlash", gunner)),
            _EnnemyGunAnimator = gunner.AddComponent<Animator>(), _EnnemyDeath = Make("Dead", gunner),
            _EnnemyGun = Make("Rifle", gunner), _EnnemyAlive = Make("Alive", gunner),
            _ennemyGunShotSound = Sound("GunShotSound", gunner), _ennemyBlood = Sound("BloodSound", gunner),
            _soldierVoice = Sound("SoldierVoice", gunner, true, false).gameObject
        });
        // A solid wall at (25, 0, -4) tagged Wall.
        Zone(Make("Wall", part, 25, -4, "Wall"), 1, false);
        Add<PlayerRespawn>(Zone(Make("Respawn", part, 38), 1), new { _nextSpawn = end.transform, _levelDestructor = destructor });
        // Transform.Find looks only at direct children, and each enemy has exactly one child named
        // Dead, made in its Add call; hiding it leaves the Alive child shown.
        punch.transform.Find("Dead").gameObject.SetActive(false);
        gunner.transform.Find("Dead").gameObject.SetActive(false);
        return part;
    }

    /// <summary>The ranged enemy's projectile, with the particles it leaves where it ends.</summary>
    static GameObject Bullet()
    {
        // The impact particles are built first and passed through Engine.Asset, so Projectile
        // refers to that result rather than to the object made here.
        var particles = Make("BulletParticles");
        Particles(particles);
        particles.AddComponent<DestroyBulletParticules>();
        // A small trigger of radius 0.2; Projectile is given speed 8.
        var bullet = Zone(Make("Bullet"), 0.2f);
        Add<Projectile>(bullet, new { _speed = 8, _bulletParticules = Engine.Asset(particles) });
        // The bullet itself also goes through Engine.Asset, and every part's gunner receives this
        // returned object.
        return Engine.Asset(bullet);
    }

    /// <summary>A breakable prop (tag Object) under a parent that plays its particles and sounds.</summary>
    static ObjectParticleController Crate(GameObject parent, float x, float z)
    {
        // The holder sits at (x, 0, z) under parent and carries the scripts; the crate is a solid
        // child tagged Object.
        var holder = Make("CrateHolder", parent, x, z);
        var crate = Zone(Make("Crate", holder, tag: "Object"), 0.5f, false);
        // Both particle systems go on one CrateParticles object.
        var particles = Make("CrateParticles", holder);
        var controller = Add<ObjectParticleController>(holder, new
        {
            _object = crate, _destroyParticle = new List<ParticleSystem> { Particles(particles), Particles(particles) }
        });
        // ObjectsSounds and GlassSound share one controller. Every sound but LoudRain is made
        // disabled with playOnAwake; LoudRain is enabled with playOnAwake.
        Add<ObjectsSounds>(holder, new
        {
            _destruction1 = Sound("Destruction1", holder, true, false), _destruction2 = Sound("Destruction2", holder, true, false),
            _objectParticleController = controller
        });
        Add<GlassSound>(holder, new
        {
            _glassExplosion = Sound("GlassExplosion", holder, true, false), _heavyRain = Sound("HeavyRain", holder, true, false),
            _loudRain = Sound("LoudRain", holder, true), _objectParticleController = controller
        });
        return controller;
    }

    /// <summary>
    /// The parent must be set before the position: the stub's parent setter keeps the world
    /// position, so a localPosition set first would be rewritten. For example, under a parent at x
    /// 10, a local x of 40 ends at world x 50. A null tag leaves the object Untagged.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0, string tag = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>Adds a script and fills its fields, private ones too, as the Inspector does.</summary>
    static T Add<T>(GameObject g, object fields) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        // For each member of the anonymous object, it searches T and then its base types for a
        // field of that name of any visibility. The walk is needed because a private field of a
        // base class is not returned from the derived type. A name that matches no field walks
        // past object to a null type and throws, and a value of the wrong type makes SetValue
        // throw.
        foreach (var p in fields.GetType().GetProperties())
        {
            FieldInfo f = null;
            for (var t = typeof(T); f == null; t = t.BaseType)
                f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(c, p.GetValue(fields));
        }
        return c;
    }

    /// <summary>
    /// A trigger by default and solid when trigger is false; it returns the object so that calls
    /// can nest.
    /// </summary>
    static GameObject Zone(GameObject g, float radius, bool trigger = true)
    {
        var c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return g;
    }

    /// <summary>A sound on its own object, so the screen names it. One that is off plays when a script turns it on.</summary>
    static AudioSource Sound(string name, GameObject parent, bool playOnAwake = false, bool enabled = true)
    {
        // Returns the AudioSource; callers that need the object take .gameObject.
        var s = Make(name, parent).AddComponent<AudioSource>();
        s.playOnAwake = playOnAwake;
        s.enabled = enabled;
        return s;
    }

    static ParticleSystem Particles(GameObject g, float reach = 0)
    {
        // reach defaults to 0; only the gun's shot systems set it, to 20.
        var p = g.AddComponent<ParticleSystem>();
        p.reach = reach;
        return p;
    }

    static List<ParticleSystem> Burst(GameObject parent)
    {
        // Three systems on one DeathParticles child, handed to an enemy as _destroyParticle.
        var g = Make("DeathParticles", parent);
        return new List<ParticleSystem> { Particles(g), Particles(g), Particles(g) };
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // Every Text made here is added to texts, which Build renews; with no text given, the
        // label stays out of the status until a script writes to it.
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        texts.Add(t);
        return t;
    }

    static VideoPlayer Video(GameObject g)
    {
        // Video players are made disabled.
        var v = g.AddComponent<VideoPlayer>();
        v.enabled = false;
        return v;
    }

    static List<string> Lines(string what, int count) => Enumerable.Range(1, count).Select(i => what + " " + i).ToList();
}
