// The start, in Unity's part: builds each scene of the game in code, runs its frames at a fixed step,
// reads one command a line from standard input and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main runs the game from the console; Begin, Command, Find and Screen are public so that the
/// tests can play the same scenes without it.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame lasts 0.0625 s. Every command that advances time runs whole frames of this size,
    /// so wait 1 is 16 frames.
    /// </summary>
    public const float Step = 1f / 16;

    public static void Main()
    {
        Begin();
        Console.WriteLine(Screen());
        string line;
        // Engine.quit is tested before each read. Once a command sets it, the loop ends after
        // printing that command's screen, without reading again. End of input also ends it.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // A failing command is reported and play goes on. GetBaseException reaches past
                // the TargetInvocationException that the reflection call in click wraps around a
                // button's own exception.
                Console.WriteLine($"cannot do '{line}': {e.GetBaseException().Message}");
            }
            Console.WriteLine(Screen());
        }
    }

    public static void Begin()
    {
        // Each name maps to a builder that Engine.Load runs after clearing the old scene. Loading
        // a name that is missing here makes the dictionary throw KeyNotFoundException.
        Engine.scenes["MainMenu"] = () => Menu("Castaway: StartButton, Credits, EndButton");
        Engine.scenes["Credits"] = () => Menu("Credits: Back");
        Engine.scenes["Won"] = () => Menu("You sail away from the island: Back");
        Engine.scenes["Lost_Hunger"] = () => Menu("You starved: Back");
        Engine.scenes["Lost_Drown"] = () => Menu("You drowned: Back");
        Engine.scenes["Game"] = Game;
        // Held axes and the quit flag are reset so that Begin can run again, as the tests do, and
        // start clean. Keys need no reset because every frame clears them.
        Input.axes.Clear();
        Engine.quit = false;
        Engine.Load("MainMenu");
    }

    // click BUTTON, axis NAME VALUE (held), key NAME (one frame), wait SECONDS.
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "click":
                // Reflection calls the public ButtonScript method named after click, on the Menu
                // object, so the name must match a method exactly. The frame that follows lets any
                // scene load the button asked for take effect, since Engine loads at the end of a
                // frame.
                typeof(ButtonScript).GetMethod(words[1]).Invoke(Find("Menu").GetComponent<ButtonScript>(), null);
                Engine.Frame(Step);
                break;
            case "axis":
                // All words but the last make the axis name, so 'axis Mouse X 45' sets 'Mouse X'
                // to 45. The value stays held across frames until another axis command changes it,
                // and no frame runs.
                Input.axes[string.Join(' ', words[1..^1])] = float.Parse(words[^1], CultureInfo.InvariantCulture);
                break;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame(Step);
                break;
            case "wait":
                // The time is rounded to whole frames: wait 0.1 gives 1.6, so 2 frames; wait 0.03
                // gives 0.48, so none; a negative time runs nothing.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 0; i--)
                {
                    Engine.Frame(Step);
                }
                break;
            default:
                throw new ArgumentException("commands are click, axis, key and wait");
        }
    }

    /// <summary>
    /// Gives the first object in the scene with that name, or null. Objects taken out with
    /// Engine.Remove, such as prefabs, are not found.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

    public static string Screen()
    {
        var screen = new StringBuilder($"{Engine.scene}  time {Time.timeSinceLevelLoad:F2}\n ");
        GameObject character = Find("Char");
        if (character != null)
        {
            screen.Append($" Char {character.transform.position} {Find("PC").GetComponent<Animator>().state}\n ");
        }
        screen.Append(" " + string.Join(" | ", Engine.objects.Select(g => g.GetComponent<Text>()).Where(t => t != null)
            .Select(t => $"{t.name}: {t.text}{(t.color == Color.red ? " (red)" : "")}")));
        if (character != null)
        {
            screen.Append($"\n  fire model {(Find("FireModel").GetComponent<MeshRenderer>().enabled ? "on" : "off")}");
            // Prefabs were taken out of the scene, so this counts only spawned copies.
            screen.Append($", flotsam out {Engine.objects.Count(g => g.GetComponent<FloatsamScript>() != null)}");
            screen.Append($", camera {Find("Camera").transform.position}");
        }
        return screen.ToString();
    }

    static void Menu(string title)
    {
        Make("GameMaster").AddComponent<GameMaster>();
        Make("Menu").AddComponent<ButtonScript>();
        Make("Title").AddComponent<Text>().text = title;
    }

    static void Game()
    {
        Make("GameMaster").AddComponent<GameMaster>();
        // The sea's box spans y -1 to 0. The island's spans -1 to 0.05 (-0.475 plus half of 1.05),
        // which is the height Char starts at. The island covers x and z from -10 to 10, the sea
        // from -30 to 30.
        Box(Make("Sea"), -0.5f, 60, 1, 60);
        Box(Make("Island"), -0.475f, 20, 1.05f, 20);

        GameObject hud = Make("HUD");
        hud.AddComponent<Canvas>();
        var canvasScript = hud.AddComponent<CanvasScript>();
        canvasScript.fishText = Make("FishText", parent: hud.transform).AddComponent<Text>();
        canvasScript.branchText = Make("BranchText", parent: hud.transform).AddComponent<Text>();

        // The model's scripts first: the controller's Start uses them.
        GameObject character = Make("Char", 0, 0.05f, -3);
        Box(character, 1, 1, 2, 1);
        GameObject pc = Make("PC", 0, 0.05f, -3, character.transform);
        var movement = pc.AddComponent<PC_Movement>();
        movement.charAni = pc.AddComponent<Animator>();
        movement.walkingSound = Sound(pc, 0.5f);
        character.AddComponent<PC_Controller>().hungerCanvas = Label("Hunger");

        GameObject dolly = Make("CameraDolly", 0, 0.05f, -3);
        // These are world coordinates. As a child of the dolly the camera sits at an offset of (0,
        // 5.95, -10), which the camera test turns a quarter round.
        Make("Camera", 0, 6, -13, dolly.transform).AddComponent<CameraScript>().target = character.transform;

        GameObject campfire = Make("Campfire", 3, 0.05f, 0);
        Make("FireModel", 3, 0.05f, 0, campfire.transform).AddComponent<MeshRenderer>();
        Box(campfire, 0.5f, 1, 1, 1);
        var fire = campfire.AddComponent<FireScript>();
        fire.fireSound = Sound(campfire, 2);
        fire.fireCanvas = Label("Fire");

        GameObject boat = Make("Boat", -11, 0, 0);
        Box(boat, 0.5f, 3, 1, 2);
        boat.AddComponent<BoatScript>().boatCanvas = Label("Boat");

        GameObject spawner = Make("Spawner");
        Sound(spawner, 0.5f);
        Spawner("FishSpawner", 22, spawner.transform, "Fish").fish = true;
        Spawner("BranchSpawner", -22, spawner.transform, "Branch").branch = true;
    }

    /// <summary>
    /// The position is set before the parent, and setting a parent keeps the world place, so x, y
    /// and z are world coordinates even for children.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.parent = parent;
        return g;
    }

    static void Box(GameObject g, float centerY, float x, float y, float z)
    {
        var box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, centerY, 0);
        box.size = new Vector3(x, y, z);
    }

    static AudioClip Sound(GameObject g, float seconds)
    {
        var source = g.AddComponent<AudioSource>();
        // The clip is mono at 44100 samples per second, so it lasts the given seconds: 0.5 gives
        // 22050 samples.
        source.clip = AudioClip.Create(g.name, (int)(seconds * 44100), 1, 44100, false);
        return source.clip;
    }

    // A canvas with its label as child 0.
    static Canvas Label(string name)
    {
        var canvas = Make(name + "Canvas").AddComponent<Canvas>();
        Make(name + "Text", parent: canvas.transform).AddComponent<Text>();
        return canvas;
    }

    static SpawnScript Spawner(string name, float z, Transform myParent, string prefabName)
    {
        GameObject prefab = Make(prefabName);
        Box(prefab, 0, 1, 1, 1);
        prefab.AddComponent<FloatsamScript>();
        // The prefab is built like any object, then taken out of the scene with its children. It
        // gets no frames, collisions or screen entry, yet Instantiate can still copy it.
        Engine.Remove(prefab);

        var spawn = Make(name, 0, 0, z).AddComponent<SpawnScript>();
        spawn.myPrefab = prefab;
        spawn.myParent = myParent;
        spawn.amountOfSpawn = 3;
        spawn.timeForSpawn = 5;
        return spawn;
    }
}
