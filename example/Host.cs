/*
 * The host example: does the engine's part for the scripts in src/ and no more. It registers the
 * two scene builders, initialises the video-ad service as the engine's services setting does,
 * loads the scene named as its one argument, then runs the commands it reads from standard input
 * (see README) until the input ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the Levels scene is loaded, so running the host bare opens the level
        // select.
        string scene = args.Length > 0 ? args[0] : "Levels";
        if (!Start(scene))
        {
            Console.WriteLine($"no scene {scene}: the scenes are Levels and GameDemo");
            return;
        }
        // Console.ReadLine gives null only at end of input, so each line, blank ones included,
        // reaches Run until the input runs out.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static bool Start(string scene)
    {
        // Both builders are registered before the name is checked, so any scene other than these
        // two is refused before the ads service is initialised or anything is loaded.
        SceneManager.builders["Levels"] = Scenes.Levels;
        SceneManager.builders["GameDemo"] = Scenes.GameDemo;
        if (!SceneManager.builders.ContainsKey(scene)) return false;
        // The service is initialised before Engine.Load, whose activation sends Awake and
        // OnEnable, so no scene script gets a message before it is ready.
        Advertisement.Initialize("YOUR_UNITY_GAME_ID");
        Engine.Load(scene);
        return true;
    }

    public static void Run(string line)
    {
        // Text after '#' is a comment, and repeated spaces collapse, so "send  ball  Jump # x"
        // becomes send, ball, Jump.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Only read errors are reported: "frames" alone gives IndexOutOfRangeException, "frames x"
        // a FormatException, and an unknown key name an ArgumentException; any other exception
        // leaves Run.
        try
        {
            Command(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine($"cannot read: {line.Trim()}");
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine, whatever its locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Command(string[] words)
    {
        GameObject target = null;
        // && binds tighter than ||, so only show needs a second word before it looks up a target;
        // send, hit and pass always look one up.
        if (words[0] == "send" || words[0] == "hit" || words[0] == "pass" || words[0] == "show" && words.Length > 1)
        {
            // For send the last word is the message and is left out of the path, so "send Canvas/0
            // Show" finds Canvas/0 and sends Show; the path words are rejoined with single spaces,
            // which lets names such as "Main Camera" be typed.
            target = Find(string.Join(' ', words[1..(words[0] == "send" ? ^1 : ^0)]));
            // Find has already printed "nothing at ...", so the command simply stops.
            if (target == null) return;
        }
        switch (words[0])
        {
            case "frames":
                for (int i = 0; i < int.Parse(words[1]); i++) Engine.Frame();
                break;
            case "send":
                target.SendMessage(words[^1]);
                break;
            case "hit":
            case "pass":
                Touch(target, words[0] == "hit");
                break;
            // These input values are read by scripts during later frames; Engine.Frame calls
            // Input.Clear at the end of each frame.
            case "axis":
                Input.horizontal = Number(words[1]);
                break;
            case "drag":
                Input.touch = new UnityEngine.Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), 0) };
                break;
            case "tap":
                Input.mouseDown = true;
                // Taps are in screen pixels: the camera stub maps (540, 960) to the camera
                // position, so "tap 640 960" lands one unit to its right.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "key":
                Input.key = Enum.Parse<KeyCode>(words[1]);
                break;
            case "show":
                if (target != null) Show(target);
                else foreach (var (root, i) in Roots().Select((g, i) => (g, i))) Console.WriteLine($"{i} {root.name}{(root.activeSelf ? "" : " (inactive)")}");
                break;
            default:
                Console.WriteLine($"unknown command: {words[0]}");
                break;
        }
    }

    /// <summary>The ball and the object touch (OnCollisionEnter to both, contact at the ball), or the ball leaves its trigger.</summary>
    static void Touch(GameObject other, bool hit)
    {
        // Both scenes make a root object named ball, which hit and pass need.
        GameObject ball = Find("ball");
        if (ball == null) return;
        if (!ball.activeInHierarchy || !other.activeInHierarchy)
        {
            Console.WriteLine("no touch: the ball or that object is inactive");
            return;
        }
        if (!hit)
        {
            // pass tells only the ball that it left the other object's trigger; the other object
            // gets no message.
            ball.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
            return;
        }
        // Both collisions share one contact point, at the ball's position.
        var contacts = new[] { new ContactPoint { point = ball.transform.position } };
        ball.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = contacts });
        other.SendMessage("OnCollisionEnter", new Collision { gameObject = ball, contacts = contacts });
    }

    /// <summary>
    /// Engine.IsAsset checks the root's flag, so prefabs and their children never appear among the
    /// roots.
    /// </summary>
    static List<GameObject> Roots() => Engine.objects.Where(g => g.transform.parent == null && !Engine.IsAsset(g)).ToList();

    /// <summary>The object at a path of names or child indexes joined by '/' from a root object.</summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        List<GameObject> candidates = Roots();
        foreach (string part in path.Split('/'))
        {
            // A name match wins over an index, so a child named "2" is picked before the third
            // child; in Levels "Canvas/4" is HUD.
            found = candidates.FirstOrDefault(g => g.name == part);
            if (found == null && int.TryParse(part, out int i) && i >= 0 && i < candidates.Count) found = candidates[i];
            if (found == null)
            {
                Console.WriteLine($"nothing at {path}");
                return null;
            }
            // Each later part of the path searches only the children of the object just found.
            candidates = found.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        }
        return found;
    }

    static void Show(GameObject g)
    {
        Console.WriteLine($"{g.name}: active {g.activeSelf}, position {g.transform.position}, rotation {g.transform.eulerAngles}, tag {g.tag}, layer {g.layer}");
        // The first component returned is skipped.
        foreach (Component c in g.GetComponents<Component>().Skip(1))
        {
            var state = new List<string>();
            if (c is Behaviour b) state.Add($"enabled {b.enabled}");
            // Only fields declared on Component itself are left out; public fields from every
            // other class in the chain are listed.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Component)))
            {
                state.Add($"{f.Name} {Describe(f.GetValue(c))}");
            }
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", state)}");
        }
        int index = 0;
        foreach (Transform child in g.transform) Console.WriteLine($"  {index++} {child.name}{(child.gameObject.activeSelf ? "" : " (inactive)")}");
    }

    /// <summary>
    /// Material is tested before UnityEngine.Object because it derives from it; a reference that is
    /// not null but compares equal to null is reported as destroyed.
    /// </summary>
    static string Describe(object value) => value switch
    {
        null => "null",
        Material m => m.color.ToString(),
        UnityEngine.Object o => o == null ? "destroyed" : o.name,
        string s => $"\"{s}\"",
        ICollection list => $"[{list.Count} items]",
        _ => value.ToString(),
    };
}
