// The host's part, done by the Unity engine in the real game: registers the scenes in build order,
// builds each in code (blank art, sounds as named clips), runs the frames and passes in a person's
// keys and clicks and the web page's messages, read from standard input.
using System;
using NordeVia;
using NordeVia.Animation;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Reads the start arguments once, then treats each line of standard input as one command; Main
/// returns when input closes and ReadLine gives null.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Registration comes first because Start loads a scene by name, and the names exist only
        // after Register has added them.
        Scenes.Register();
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // [SCENE] [PLATFORM] [JINGLE]
    public static void Start(params string[] args)
    {
        // Each argument is optional but positional, so a jingle can be given only after a scene
        // and a platform. Enum.Parse matches a member name and throws on an unknown one. The
        // jingle is stored before the scene loads because QuavitoScene copies Scenes.jingle into
        // its Quavito component when it builds.
        Scenes.jingle = args.Length > 2 ? Enum.Parse<Quavito.Jingle>(args[2]) : Quavito.Jingle.Always;
        Application.platform = args.Length > 1 ? Enum.Parse<RuntimePlatform>(args[1]) : RuntimePlatform.LinuxEditor;
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Quavito");
        // One step is run before the first command is read.
        Engine.Step(1);
    }

    // N [space] [up] [click X Y] | show | SendMessage OBJECT METHOD [VALUE]
    public static void Command(string line)
    {
        // RemoveEmptyEntries drops the empty words that repeated spaces would give, so a blank or
        // all-space line leaves no words and is skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "show")
        {
            // Logs the active scene's name, then one line per Transform found, with each vector
            // printed to two decimals.
            Debug.Log(SceneManager.GetActiveScene().name);
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                Debug.Log(t.gameObject.name + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
            }
            return;
        }
        if (words[0] == "SendMessage")
        {
            // The object must be live and named exactly. A name that matches nothing gives null
            // from Find and a NullReferenceException here, and fewer than three words throw
            // IndexOutOfRangeException. The value is passed on as an unparsed string and is
            // dropped for methods without a parameter.
            GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
            return;
        }
        int click = Array.IndexOf(words, "click");
        // The checks are > 0, not >= 0, because word 0 is the step count, so a keyword counts only
        // after it. Every command sets all three inputs, so a key held across commands must be
        // named in each one. For example, "5 space click 100 200" holds space and mouse button 0
        // at (100, 200) for five steps, and a following "1" releases both.
        Input.SetKey("space", Array.IndexOf(words, "space") > 0);
        Input.SetKey("up", Array.IndexOf(words, "up") > 0);
        Input.SetMouseButton(0, click > 0);
        if (click > 0)
        {
            // The two words after click are the screen x and y. Without click, the previous mouse
            // position stays.
            Input.mousePosition = new Vector3(float.Parse(words[click + 1]), float.Parse(words[click + 2]));
        }
        // Word 0 must be an integer, or int.Parse throws FormatException. The inputs are set
        // before stepping, so they hold for every step of the count.
        Engine.Step(int.Parse(words[0]));
    }
}

/// <summary>
/// Builds every scene in code: each registered name maps to a method that creates that scene's
/// objects, camera and components.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Bird kinds cycled over the levels by LevelScene.
    /// </summary>
    private static readonly string[] types = { "Sparrow", "Bluetit", "Goldfinch" };

    // The Quavito scene's jingle setting.
    public static Quavito.Jingle jingle;

    public static void Register()
    {
        // Scenes are added in build order: Quavito, IntroPC, IntroMobile, Evmerix1 to Evmerix15,
        // Completed, Basics, Sequences. The two intro scenes and Completed share MenuScene.
        SceneManager.AddScene("Quavito", QuavitoScene);
        SceneManager.AddScene("IntroPC", MenuScene);
        SceneManager.AddScene("IntroMobile", MenuScene);
        for (int i = 1; i <= 15; i++)
        {
            // The copy gives each lambda its own level. A for loop's i is one variable shared by
            // every iteration, so capturing it directly would build every level scene with 16, its
            // value after the loop.
            int level = i;
            SceneManager.AddScene("Evmerix" + level, () => LevelScene(level));
        }
        SceneManager.AddScene("Completed", MenuScene);
        SceneManager.AddScene("Basics", BasicsScene);
        SceneManager.AddScene("Sequences", SequencesScene);
    }

    private static GameObject Thing(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y);
        return thing;
    }

    /// <summary>
    /// The child is made at the origin, parented, then placed at the parent's position plus the
    /// offset, so x and y are relative to the parent even though position is set in world space.
    /// For example, Child(nests, "Nest", 15, 0) with nests at the origin puts the nest at (15, 0).
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = Thing(name, 0, 0);
        child.transform.parent = parent.transform;
        child.transform.position = parent.transform.position + new Vector3(x, y);
        return child;
    }

    /// <summary>
    /// Returns the same object so that calls can be chained.
    /// </summary>
    private static GameObject Trigger(GameObject thing, float width, float height)
    {
        BoxCollider2D collider = thing.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(width, height);
        return thing;
    }

    private static AudioClip[] Clips(string name)
    {
        return new[] { new AudioClip(name) };
    }

    private static GameObject MainCamera(float x)
    {
        GameObject camera = Thing("Main Camera", x, 0);
        // Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    private static void Control()
    {
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        control.buttonSound = new AudioClip("Button");
        control.sfxVolume = 0.5f;
    }

    private static GameObject Button(string name, bool active)
    {
        GameObject button = new GameObject(name);
        button.AddComponent<ContinueButton>();
        // The Appear clip has length 1 and then sends Enable to the button. Inactive buttons wait
        // until something activates them.
        button.AddComponent<Animator>().AddClip("Appear", 1, "Enable");
        button.SetActive(active);
        return button;
    }

    /// <summary>
    /// Adds the same bird components to the object passed in and returns it. The mass is 2 for a
    /// leader and 1 for the others, and Autopilot starts disabled.
    /// </summary>
    private static GameObject Bird(GameObject bird, float mass)
    {
        BirdControl control = bird.AddComponent<BirdControl>();
        control.upForce = 19.62f;
        control.rightForce = 3;
        control.leaderDistance = 1.5f;
        bird.AddComponent<Rigidbody2D>().mass = mass;
        Animator animator = bird.AddComponent<Animator>();
        animator.AddClip("Idle", 1);
        animator.AddClip("Flap", 0.3f);
        bird.AddComponent<SpriteRenderer>();
        bird.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        bird.AddComponent<Autopilot>().enabled = false;
        bird.AddComponent<HitSound>().audioClips = Clips("Hit");
        return bird;
    }

    private static void QuavitoScene()
    {
        MainCamera(0);
        GameObject jingle = Engine.Prefab("JingleAnimation");
        jingle.AddComponent<JingleAnimation>();
        AudioSource sound = jingle.AddComponent<AudioSource>();
        sound.clip = new AudioClip("Jingle");
        sound.playOnAwake = false;
        GameObject animation = Child(jingle, "Animation", 0, 0);
        // When the Jingle clip, length 3, ends, it sends Finished to the Animation object.
        animation.AddComponent<Animator>().AddClip("Jingle", 3, "Finished");
        animation.AddComponent<AnimationHandler>();
        // The Skip object sits 7 right of and 4 below the animation, with a 2 by 1 collider.
        Child(animation, "Skip", 7, -4).AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        Quavito quavito = new GameObject("Quavito").AddComponent<Quavito>();
        quavito.services = Quavito.Services.Quavito;
        quavito.jingle = Scenes.jingle;
        quavito.jingleAnimation = jingle;
    }

    private static void MenuScene()
    {
        MainCamera(0);
        Control();
        Button("ContinueButton", true);
    }

    private static void LevelScene(int level)
    {
        // Level 1 gives Sparrow, 2 gives Bluetit and 3 gives Goldfinch; level 5 gives (5 - 1) % 3
        // = 1, so Bluetit.
        string type = types[(level - 1) % 3];
        Control();
        GameObject camera = MainCamera(2);
        // The camera starts at x = 2 with gravity off and a rightward velocity of 1.
        Rigidbody2D cameraBody = camera.AddComponent<Rigidbody2D>();
        cameraBody.gravityScale = 0;
        cameraBody.velocity = new Vector2(1, 0);
        camera.AddComponent<CameraMove>();
        camera.AddComponent<CameraAutoPilot>().enabled = false;
        camera.AddComponent<ResizeView>();

        GameObject birds = new GameObject("Birds");
        // The leader stands at the origin and the two followers at x = -1.5 and x = -3, all under
        // Birds.
        GameObject leader = Bird(Child(birds, type + "Leader", 0, 0), 2);
        for (int i = 1; i <= 2; i++)
        {
            Bird(Child(birds, type, -1.5f * i, 0), 1);
        }

        GameObject nests = new GameObject("Nests");
        // The spawn nest is a 2 by 10 trigger at x = 15. The three children named after the bird
        // kinds sit at its position.
        GameObject nest = Trigger(Child(nests, "Nest", 15, 0), 2, 10);
        nest.tag = "SpawnNest";
        NestHitControl hit = nest.AddComponent<NestHitControl>();
        // Each prefab gets the same bird setup as the flock, with mass 1.
        hit.sparrowPrefab = Bird(Engine.Prefab("Sparrow"), 1);
        hit.bluetitPrefab = Bird(Engine.Prefab("Bluetit"), 1);
        hit.goldfinchPrefab = Bird(Engine.Prefab("Goldfinch"), 1);
        hit.birdsNum = 3;
        nest.AddComponent<TriggerSound>().audioClips = Clips("Nest");
        foreach (string name in types)
        {
            Child(nest, name, 0, 0);
        }
        Child(nests, "NestEnd", 45, -2);
        // A tall 1 by 40 trigger at x = 35.
        Trigger(Thing("AutopilotStarter", 35, 0), 1, 40).AddComponent<AutopilotStarter>();

        LevelControl control = new GameObject("LevelControl").AddComponent<LevelControl>();
        control.birds = birds;
        control.leaderBird = leader;
        control.failScreen = Button("FailScreen", false);
        control.continueButton = Button("ContinueButton", false);
        control.paralax = new GameObject("Paralax");
        GameObject hills = Child(control.paralax, "Hills", 0, -3);
        hills.AddComponent<Rigidbody2D>().gravityScale = 0;
        hills.AddComponent<ScrollingObject>();
        control.gameOverSound = new AudioClip("GameOver");
        control.destroyLimitX = 12;
        control.paralaxSpeedScale = 0.5f;

        for (int i = 0; i < 2; i++)
        {
            // Two backgrounds, at x = 0 and x = 16.
            Thing("Background", 16 * i, 0).AddComponent<RepeatingBackground>();
        }
        Thing("Flower", 10, -3).AddComponent<Flower>();
        GameObject animal = Thing("Animal", 20, -3);
        animal.AddComponent<Animator>().AddClip("Show", 1);
        animal.AddComponent<AnimalStarter>().delay = 1;
        GameObject leaf = Engine.Prefab("Leaf");
        leaf.AddComponent<Rigidbody2D>().gravityScale = 0.2f;
        leaf.AddComponent<DestroyerHorizontal>();
        ObjectSpawner spawner = Thing("LeafSpawner", 5, 5).AddComponent<ObjectSpawner>();
        spawner.prefab = leaf;
        spawner.spawnTime = 1;
        spawner.minX = -2;
        spawner.maxX = 2;
        GameObject branch = Trigger(Thing("Branch", 8, 0), 1, 20);
        branch.AddComponent<Rigidbody2D>().gravityScale = 0;
        branch.AddComponent<MoveLeftTrigger>().speed = 2;
        GameObject explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<ExplosionScript>();
        explosion.AddComponent<SoundOnStart>().audioClips = Clips("Boom");
        explosion.AddComponent<Animator>().AddClip("Explode", 0.5f, "AnimationCompleted");
        Trigger(Thing("BombThistle", 25, 0), 1, 20).AddComponent<BombThistle>().explosionPrefab = explosion;
        AudioSource stream = Thing("Stream", 20, 0).AddComponent<AudioSource>();
        stream.clip = new AudioClip("Stream");
        // The stream source starts disabled. Once it is enabled on a live object, AudioSource's
        // enabled setter plays its clip, because playOnAwake keeps its default of true.
        stream.enabled = false;
        stream.gameObject.AddComponent<AtmoDistanceLoop>();
        AtmoRandomSound song = Thing("Birdsong", 30, 0).AddComponent<AtmoRandomSound>();
        song.audioClips = Clips("Song");
        song.interval = 2;
        song.startDistance = 8;
    }

    private static void BasicsScene()
    {
        MainCamera(0);
        Basics basics = new GameObject("Basics").AddComponent<Basics>();
        // The two cubes sit 2 units either side of the origin.
        basics.cubeA = Thing("CubeA", -2, 0).transform;
        basics.cubeB = Thing("CubeB", 2, 0).transform;
    }

    private static void SequencesScene()
    {
        MainCamera(0);
        new GameObject("Sequences").AddComponent<Sequences>().target = Thing("Cube", 0, 0).transform;
    }
}
