/*
 * Main calls Boot once, then runs Command and Print for each typed line until input ends or
 * Application.hasQuit is set. Boot must come first: it resets the shared static engine state and
 * registers the scene builders, and a scene's objects exist only after a frame has run its
 * builder. Command either calls a menu script found in play or passes keys to Hold, which fills
 * the static Input sets for a number of PlayerLoop frames and empties them afterwards. Print lists
 * each drawn object, each camera and each label in play.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: it builds the game's scenes from its classes, turns typed commands into key
// presses and frames, and prints what the screen would show.
public static class Example
{
    /// <summary>
    /// A command whose '+'-joined parts are all listed here is a key chord, so "right+up" holds
    /// both arrows.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow,
        ["left"] = KeyCode.LeftArrow,
        ["right"] = KeyCode.RightArrow,
        ["space"] = KeyCode.Space,
        ["esc"] = KeyCode.Escape
    };

    public static void Main()
    {
        Boot();
        Print();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Print();
        }
    }

    public static void Boot()
    {
        PlayerLoop.Reset();
        SceneManager.scenesInBuild.AddRange(new Action[] { Menu, () => Level(30f), () => Level(20f) });
        // LoadScene only records the index; the RunFrame below builds the menu and calls Awake,
        // then Start, before the first Print.
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
    }

    public static void Command(string line)
    {
        // Appending "1" guarantees that words[1] exists: a bare "wait" runs one frame, and in
        // "right 20" the extra word is ignored. An empty line leaves only "1", which is an unknown
        // command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("1").ToArray();
        // A second word that is not an integer counts as 1; for click it is the level number, not
        // a frame count.
        var count = int.TryParse(words[1], out var number) ? number : 1;
        if (words[0] == "click")
        {
            // The UI presses only a button that can be pressed.
            if (Find<ButtonManager>(b => b.level == count)?.GetComponent<Button>().interactable == true)
            {
                Find<MenuController>().LoadLevel(count);
            }
            // A frame runs even when nothing was clicked; a scene load asked for during the click
            // is carried out at that frame's start.
            Hold("", 1);
        }
        else if (words[0] == "exit")
        {
            Find<MenuController>()?.Exit();
        }
        else if (words[0] == "wait" || words[0].Split('+').All(keys.ContainsKey))
        {
            // "wait" names no key, so Hold only runs the frames.
            Hold(words[0], count);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // Holds the keys for the frames; each counts as pressed on the first frame only.
    static void Hold(string held, int frames)
    {
        Input.held.UnionWith(held.Split('+').Where(keys.ContainsKey).Select(k => keys[k]));
        for (var frame = 0; frame < frames && !Application.hasQuit; frame++)
        {
            // down is filled only on frame 0, so GetKeyDown sees each key once, while GetAxis
            // reads held on every frame.
            Input.down.Clear();
            if (frame == 0)
            {
                Input.down.UnionWith(Input.held);
            }
            PlayerLoop.RunFrame();
        }
        Input.held.Clear();
        Input.down.Clear();
    }

    /// <summary>
    /// Order follows PlayerLoop.objects, then each object's components; without match the first T
    /// in play is returned, and null when none passes.
    /// </summary>
    public static T Find<T>(Func<T, bool> match = null) where T : Component =>
        GameObject.FindObjectsOfType<T>().FirstOrDefault(c => match == null || match(c));

    public static void Print()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, cursor {(Cursor.visible ? "shown" : "hidden")}");
        foreach (var gameObject in PlayerLoop.objects)
        {
            var transform = gameObject.transform;
            // After MeshRenderer.material has been read, sharedMaterial is the object's own copy,
            // so per-object colour changes show here.
            var drawn = gameObject.GetComponent<MeshRenderer>()?.sharedMaterial.color.ToString();
            if (drawn != null || gameObject.GetComponent<Camera>() != null)
            {
                Console.WriteLine($"  {gameObject.name} at {transform.position}, size {transform.localScale}, turned {transform.eulerAngles} {drawn}");
            }
            var label = gameObject.GetComponent<TextMeshProUGUI>();
            // A label whose parent holds a Button is that button's caption, and the line says
            // whether the button is interactable.
            var button = transform.parent?.GetComponent<Button>();
            if (label != null)
            {
                Console.WriteLine($"  \"{label.text}\" {label.color}" + (button == null ? "" : button.interactable ? ", can be pressed" : ", can't be pressed"));
            }
        }
    }

    // An object standing on the floor, drawn in the colour given.
    static GameObject Make(string name, float x, float z, Color? color = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, 0.5f, z);
        if (color is Color shown)
        {
            gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = shown };
        }
        return gameObject;
    }

    static GameObject Solid(GameObject gameObject, bool isTrigger = false)
    {
        gameObject.AddComponent<Collider>().isTrigger = isTrigger;
        return gameObject;
    }

    static TextMeshProUGUI Label(string text, Transform parent = null)
    {
        var label = new GameObject(text).AddComponent<TextMeshProUGUI>();
        label.text = text;
        label.transform.parent = parent;
        return label;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    // Every scene holds its own copy, as each scene of the game does.
    static void AddSoundManager()
    {
        var gameObject = new GameObject("SoundManager") { tag = "SoundManager" };
        gameObject.AddComponent<AudioSource>();
        var soundManager = gameObject.AddComponent<SoundManager>();
        soundManager.music = Clip("music");
        soundManager.bonusAudio = Clip("bonus");
        soundManager.boxAudio = Clip("box");
        soundManager.restartLVL = Clip("restart");
        soundManager.nextLVL = Clip("next level");
    }

    static void Menu()
    {
        AddSoundManager();
        new GameObject("Menu").AddComponent<MenuController>();
        // 0 stands for the exit button: it gets the Exit caption and no ButtonManager, so click
        // never matches it.
        foreach (var level in new[] { 1, 2, 0 })
        {
            var button = new GameObject("Button");
            button.AddComponent<Button>();
            Label(level == 0 ? "Exit" : "Level " + level, button.transform);
            if (level > 0)
            {
                button.AddComponent<ButtonManager>().level = level;
            }
        }
    }

    // The ball starts at the origin: the pickups and the finish lie to its right, the boxes ahead
    // and to its left, the moving box further ahead; the floor ends a few units behind it.
    static void Level(float seconds)
    {
        AddSoundManager();
        // Moved to y -0.5 so its top is at 0, and scaled to span x -5 to 15 and z -3 to 7.
        var floor = Solid(Make("Floor", 5f, 2f, new Color(0.3f, 0.3f, 0.3f), "Floor")).transform;
        floor.position = new Vector3(5f, -0.5f, 2f);
        floor.localScale = new Vector3(20f, 1f, 10f);

        var ball = Solid(Make("Ball", 0f, 0f, new Color(0f, 0.5f, 1f), "Player"));
        ball.AddComponent<Rigidbody>();
        var sphere = ball.AddComponent<Sphere>();
        sphere.speed = 500f;
        sphere.maxAngularVelocity = 50f;
        sphere.powerOfBrakes = 150f;
        var boost = ball.AddComponent<BallBoost>();
        // The label is made without a parent and is also given to GameManager below as boostText,
        // so both scripts write the same text.
        boost.boostAvailability = Label("BOOST AVAILABLE");

        var camera = new GameObject("Camera").AddComponent<Camera>();
        // Position and distance get the same offset, which with the ball at the origin puts the
        // camera 5 up and 8 behind it.
        camera.transform.position = camera.distance = new Vector3(0f, 5f, -8f);
        camera.cameraValue = 5f;

        var controller = new GameObject("GameController") { tag = "GameController" };
        controller.AddComponent<AudioSource>().clip = Clip("warning");
        var gameManager = controller.AddComponent<GameManager>();
        gameManager.timeText = Label("Time");
        gameManager.boostText = boost.boostAvailability;
        gameManager.time = seconds;
        gameManager.slowTimeSeconds = 5f;
        gameManager.slowMovesPercentage = 0.5f;

        Solid(Make("Time pickup", 3f, 0f, new Color(0f, 1f, 1f)), true).AddComponent<doanimacji>().timeToAdd = 3f;
        // The particle is a prefab: kept out of play until it is instantiated.
        var particle = Make("Bonus particle", 0f, 0f, new Color(1f, 0.8f, 0f));
        particle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // Out of objects, it is skipped by FindObjectsOfType, the frame's messages and Print, yet
        // Instantiate can still copy it.
        PlayerLoop.objects.Remove(particle);
        Solid(Make("Bonus pickup", 6f, 0f, new Color(1f, 1f, 0f)), true).AddComponent<AddTime>().bonusParticle = particle;

        // Each tuple is x, z and life: the box 3 ahead with 5, the light box 3 to the left with 0.
        foreach (var (x, z, life) in new[] { (0f, 3f, 5), (-3f, 0f, 0) })
        {
            var box = Solid(Make(life > 0 ? "Box" : "Light box", x, z, Color.white)).AddComponent<DestructBox>();
            box.life = life;
            box.isRigidbody = life == 0;
            box.startColor = new Color(1f, 0.2f, 0.2f);
            box.endColor = new Color(0.2f, 0.2f, 1f);
        }

        var moving = Solid(Make("Moving box", 5f, 6f, new Color(0.6f, 0.3f, 0f)));
        moving.AddComponent<Rigidbody>();
        var moveBox = moving.AddComponent<MoveBox>();
        moveBox.direction = new Vector3(1f, -0.5f, 0f);
        moveBox.force = new Vector3(4f, 0f, 0f);
        Solid(Make("Wall", 12f, 6f, Color.white));

        // The finish at x 12 lies on the ball's line to the right, beyond both pickups.
        Solid(Make("Finish", 12f, 0f, Color.green), true).AddComponent<WinController>().ball = ball.GetComponent<Collider>();
    }
}
