// The example host: it plays the Unity engine's part for the scripts in src/. It builds each scene's
// objects as its scene file would, calls Awake, Start and Update, and turns the commands typed on
// standard input into clicks, touches and collisions, printing what changed after each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Program keeps three pieces of shared state. Build runs from the sceneLoaded event and writes
/// loadedScene and loads. Frame reads loads to notice a scene loaded during its pass. Print reads
/// loadedScene, then uses shown to report only what changed since the last print.
/// </summary>
public static class Program
{
    /// <summary>
    /// Keyed by object identity. An entry is dropped once its object leaves GameObject.live, and
    /// the whole map is cleared after a load, so the next Print lists every object again.
    /// </summary>
    private static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    /// <summary>
    /// Holds the name of a scene built since the last Print, or null. Print consumes it by printing
    /// a scene line and resetting it to null.
    /// </summary>
    private static string loadedScene;
    /// <summary>
    /// Counts every Build. Frame compares it before and after its Update pass to tell whether an
    /// Update loaded a scene.
    /// </summary>
    private static int loads;

    /// <summary>
    /// Build is hooked here, so it runs on any LoadScene call, whether that call comes from Start,
    /// from a clicked script, or from an Update.
    /// </summary>
    static Program()
    {
        SceneManager.sceneLoaded += Build;
    }

    public static void Main(string[] args)
    {
        // With no argument the session begins in Menu. An argument such as Marhaleh3 starts that
        // level instead.
        Start(args.Length > 0 ? args[0] : "Menu");
        // Reads commands until standard input ends. Each line gets one frame and one print, even
        // when the command fails.
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>Starts afresh in the scene, with no live objects but the prefs as saved.</summary>
    public static void Start(string scene)
    {
        // Destroys from a copy because Destroy edits the live list. This also removes objects kept
        // by DontDestroyOnLoad, which LoadScene alone would leave alive.
        foreach (var gameObject in GameObject.live.ToArray())
            Object.Destroy(gameObject);
        // LoadScene raises sceneLoaded, so Build has made the scene and called Awake and Start
        // before Frame runs.
        SceneManager.LoadScene(scene);
        Frame();
        Print();
    }

    /// <summary>Carries out one command, runs one frame and prints what changed.</summary>
    public static void Run(string command)
    {
        // Empty entries are dropped, so extra spaces between words do no harm. A blank line yields
        // no words: FirstOrDefault gives null and falls to the unknown-command error.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An unknown command, a missing object, a bad number or an exception from a script's
        // handler is printed as an error line. The frame and print below still run, so the session
        // goes on.
        try
        {
            switch (words.FirstOrDefault())
            {
                // Calls the named method with no argument on every component that has it, whatever
                // its access. A name no component has raises an error, because RequireReceiver is
                // the default.
                case "click" when words.Length == 3:
                    Get(words[1]).SendMessage(words[2]);
                    break;
                case "pick" when words.Length == 3:
                    // Sets the dropdown's index directly. int.Parse uses the current culture, and
                    // a non-integer is reported as an error.
                    Get(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                    break;
                case "touch" when words.Length == 3:
                    // The finger is held at this screen point for the next frame only. Frame lifts
                    // it after its Update pass.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Input.touching = true;
                    break;
                case "hit" when words.Length == 3:
                    // Delivers a collision with the second object to the first. The first object
                    // needs a receiver, or SendMessage throws.
                    Get(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D(Get(words[2])));
                    break;
                case "pass" when words.Length == 3:
                    // Passes the second object's Collider2D to the first object's trigger handler.
                    // If the second object has no collider, null is passed.
                    Get(words[1]).SendMessage("OnTriggerEnter2D", Get(words[2]).GetComponent<Collider2D>());
                    break;
                case "move" when words.Length == 4:
                    var moved = Get(words[1]).transform;
                    // Keeps the old z, so moving the car never changes its depth.
                    moved.position = new Vector3(Number(words[2]), Number(words[3]), moved.position.z);
                    break;
                default:
                    // Also reached when a known command has the wrong word count, for example
                    // "click Fuel" with only two words.
                    throw new ArgumentException("unknown command: " + command);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        Frame();
        Print();
    }

    /// <summary>The first live object of that name, active or not.</summary>
    public static GameObject Get(string name)
    {
        // Searches in creation order, so with duplicate names the oldest object wins. Inactive
        // objects are found too, which lets commands and tests reach hidden panels.
        return GameObject.live.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Uses the invariant culture, so "1.5" always reads as one and a half whatever the machine's
    /// locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Update on each active object. A scene loaded in it gets its own first frame, with the finger lifted.</summary>
    private static void Frame()
    {
        // A fixed step makes time-based movement repeatable: fifty frames always add up to one
        // second.
        Time.deltaTime = 0.02f;
        var loadsBefore = loads;
        // Iterates a snapshot so objects made during Update don't disturb the loop. The Contains
        // check skips objects destroyed earlier in the same pass, for instance by a scene load.
        foreach (var gameObject in GameObject.live.ToArray())
            if (gameObject.activeSelf && GameObject.live.Contains(gameObject))
                gameObject.SendMessage("Update", null, SendMessageOptions.DontRequireReceiver);
        // Lifting the finger before any reload frame means a touch that caused a load is not seen
        // again by the new scene.
        Input.touching = false;
        // If an Update loaded a scene, the new scene gets its own frame at once, so its Update
        // runs before the print. A load during that frame recurses again.
        if (loads != loadsBefore)
            Frame();
    }

    /// <summary>Prints each object whose state changed, or every object after a load.</summary>
    private static void Print()
    {
        // Printing the scene line and clearing the map makes every object of the new scene print
        // in full below.
        if (loadedScene != null)
        {
            Console.WriteLine("scene: " + loadedScene);
            shown.Clear();
            loadedScene = null;
        }
        // Objects printed earlier but now gone are reported once and then forgotten. ToArray is
        // needed because the map is edited inside the loop.
        foreach (var gone in shown.Keys.Except(GameObject.live).ToArray())
        {
            shown.Remove(gone);
            Console.WriteLine(gone.name + ": removed");
        }
        foreach (var gameObject in GameObject.live)
        {
            var state = State(gameObject);
            // A new object has no entry, so it is always printed. A known object prints only when
            // its line differs from the last one shown.
            if (shown.TryGetValue(gameObject, out var last) && last == state)
                continue;
            shown[gameObject] = state;
            Console.WriteLine(state);
        }
    }

    /// <summary>
    /// Builds one line per object, such as Coins: text "1000" at (0, 0, 0). The parts are the name,
    /// "inactive" if hidden, the escaped label text, the position, the spin of a body, and
    /// "playing" for a sounding audio source.
    /// </summary>
    private static string State(GameObject gameObject)
    {
        var parts = new List<string> { gameObject.name + ":" };
        if (!gameObject.activeSelf)
            parts.Add("inactive");
        var label = gameObject.GetComponent<TextMeshProUGUI>();
        if (label != null)
            parts.Add("text \"" + label.text?.Replace("\n", "\\n") + "\"");
        parts.Add("at " + gameObject.transform.position);
        var body = gameObject.GetComponent<Rigidbody2D>();
        if (body != null)
            parts.Add("angularVelocity " + body.angularVelocity.ToString(CultureInfo.InvariantCulture));
        if (gameObject.GetComponent<AudioSource>()?.isPlaying == true)
            parts.Add("playing");
        return string.Join(" ", parts);
    }

    /// <summary>Builds the loaded scene's objects, then calls Awake and Start on each of them.</summary>
    private static void Build(Scene scene)
    {
        // Snapshots the objects that survived the load, those kept by DontDestroyOnLoad, so only
        // the objects built below get Awake and Start.
        var kept = GameObject.live.ToArray();
        switch (scene.name)
        {
            case "Menu":
                Menu();
                break;
            case "WinScene":
                MainCamera();
                Add<ClickChangeScene>(Area("Continue", 960, 540, 1920, 1080), "newSceneName", "Menu", "clickableArea", null);
                break;
            case "LoseScene":
                MainCamera();
                Add<Changescene>(new GameObject("BackToMenu"), "newSceneName", "Menu");
                break;
            default:
                // Level scenes are Marhaleh followed by 1 to 10. Substring(8) takes what follows
                // that eight-letter prefix, so Marhaleh10 gives 10, while Marhaleh0 or Marhaleh11
                // is refused.
                if (!scene.name.StartsWith("Marhaleh") || !int.TryParse(scene.name.Substring(8), out var level) || level < 1 || level > 10)
                    throw new ArgumentException("no scene " + scene.name);
                Level(level);
                break;
        }
        var built = GameObject.live.Except(kept).ToArray();
        // Every Awake finishes before any Start, so a Start can rely on the Awake of every object
        // in the scene having run.
        foreach (var gameObject in built)
            gameObject.SendMessage("Awake", null, SendMessageOptions.DontRequireReceiver);
        foreach (var gameObject in built)
            gameObject.SendMessage("Start", null, SendMessageOptions.DontRequireReceiver);
        // Set last, so Print and Frame see the load only once the scene is complete.
        loadedScene = scene.name;
        loads++;
    }

    /// <summary>
    /// PoolPanel and BenzinPanel are built inactive and handed to the savers' fields. The tests
    /// expect the panels to become visible only when a script activates them.
    /// </summary>
    private static void Menu()
    {
        var camera = MainCamera();
        var poolPanel = new GameObject("PoolPanel");
        poolPanel.SetActive(false);
        var benzinPanel = new GameObject("BenzinPanel");
        benzinPanel.SetActive(false);
        Add<MoneySaver>(Labelled("Coins"), "scoreText", null, "PoolPanel", poolPanel);
        Add<BenzinSaver>(Labelled("Fuel"), "scoreText", null, "BenzinPanel", benzinPanel);
        Add<ClickClosePanel>(Area("CloseBenzinPanel", 1400, 800, 100, 100), "clickableArea", null, "BenzinPanel", benzinPanel);
        Add<ParsKharid>(Labelled("Pars"), "scoreText", null, "b1", new GameObject("ParsB1"));
        Add<SamandKharid>(Labelled("Samand"), "scoreText", null, "b1", new GameObject("SamandB1"));
        Add<DenaKharid>(Labelled("Dena"), "scoreText", null, "b1", new GameObject("DenaB1"));
        Add<patrolKharid>(Labelled("Patrol"), "scoreText", null, "b1", new GameObject("PatrolB1"));
        Add<OtaghKharid>(Labelled("Otagh"), "scoreText", null, "b1", new GameObject("OtaghB1"), "b2", new GameObject("OtaghB2"));
        Add<SantafeKharid>(Labelled("Santafe"), "scoreText", null, "b1", new GameObject("SantafeB1"));
        Add<CarAnalizor>(Labelled("Garage"), "scoreText", null,
            "car405", new GameObject("Garage405"), "pars", new GameObject("GaragePars"), "samand", new GameObject("GarageSamand"),
            "dena", new GameObject("GarageDena"), "patrol", new GameObject("GaragePatrol"), "otagh70", new GameObject("GarageOtagh70"),
            "santafe", new GameObject("GarageSantafe"), "prebutton", new GameObject("PrevButton"), "nextbutton", new GameObject("NextButton"));
        var shop = new GameObject("Shop");
        Add<MyketIABManager>(shop, "newSceneName", "Menu");
        shop.AddComponent<BuyPanelManager>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>();
        var withoutPlaceholder = new GameObject("DropdownWithoutPlaceholder").AddComponent<TMP_Dropdown>();
        var withPlaceholder = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        // Starts at -1, unlike the other dropdown, which keeps the default 0. Job17 expects an
        // error until this one is picked.
        withPlaceholder.value = -1;
        Add<DropdownSample>(Labelled("Dropdown"), "text", null,
            "dropdownWithoutPlaceholder", withoutPlaceholder, "dropdownWithPlaceholder", withPlaceholder);
        Add<ChangeLocation>(new GameObject("ToGarage"), "objectToMove", camera, "newPosition", new Vector3(20, 0, -10));
    }

    private static void Level(int level)
    {
        // The pedals are screen rects. BackPedal, centred at (150, 150) and 300 wide, covers 0 to
        // 300 on both axes. GasPedal covers x from 1620 to 1920 over the same y range.
        var car = new GameObject("Car");
        var backTire = new GameObject("BackTire").AddComponent<Rigidbody2D>();
        var frontTire = new GameObject("FrontTire").AddComponent<Rigidbody2D>();
        Add<CarMovement>(car, "Tire1", backTire, "Tire", frontTire, "Car", car.AddComponent<Rigidbody2D>(),
            "clickableArea", Area("BackPedal", 150, 150, 300, 300).transform,
            "clickableArea2", Area("GasPedal", 1770, 150, 300, 300).transform);
        car.AddComponent<LoseCode>();
        Add<MoneySaver>(car, "scoreText", Labelled("Coins").GetComponent<TextMeshProUGUI>());
        var distance = Labelled("Distance").GetComponent<TextMeshProUGUI>();
        // Starts at "3", matching the three markers placed below.
        distance.text = "3";
        Add<masafat1>(car, "scoreText", distance);
        Add<CameraFollow>(MainCamera(), "Target", car.transform);
        var background = new GameObject("Background");
        Add<BackgroundMove>(background, "background", background.AddComponent<Rigidbody>(), "Target", car.transform);
        new GameObject("Ground") { tag = "Ground" }.AddComponent<Collider2D>();
        // The finish tag carries the level number, for example FinishLine4 in Marhaleh4.
        new GameObject("Finish") { tag = "FinishLine" + level }.AddComponent<Collider2D>();
        for (var i = 1; i <= 3; i++)
            new GameObject("Marker" + i) { tag = "Respawn" }.AddComponent<Collider2D>().transform.position = new Vector3(100 * i, 0, 0);
        new GameObject("Restart").AddComponent<RestartCode>();
    }

    private static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // z = -10 puts the camera in front of objects at depth 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static GameObject Labelled(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<TextMeshProUGUI>();
        return gameObject;
    }

    /// <summary>
    /// Makes a RectTransform the object's transform. x and y are the centre, so a 100-wide area at
    /// x = 1400 spans 1350 to 1450.
    /// </summary>
    private static GameObject Area(string name, float x, float y, float width, float height)
    {
        var area = new GameObject(name).AddComponent<RectTransform>();
        area.position = new Vector3(x, y, 0);
        area.sizeDelta = new Vector2(width, height);
        return area.gameObject;
    }

    /// <summary>
    /// Adds the script and sets its fields by name, [SerializeField] ones too, as a scene file does.
    /// A null value stands for the object's own label, or its own rect where the field wants one.
    /// </summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        // The component is added before its fields are set. A null for a RectTransform field then
        // resolves to this object's transform, which is a RectTransform only when Area made it.
        var script = gameObject.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
        {
            var field = typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A null value is chosen by field type: the object's transform for a RectTransform
            // field, otherwise its own TextMeshProUGUI, which is null if it has none.
            var value = fields[i + 1] ?? (field.FieldType == typeof(RectTransform)
                ? gameObject.transform
                : gameObject.GetComponent<TextMeshProUGUI>());
            field.SetValue(script, value);
        }
        return script;
    }
}
