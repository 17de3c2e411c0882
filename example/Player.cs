/*
 * Runs a player's text commands against the scene. Do trims a line, splits it into at most four
 * words, skips blank lines and lines starting with #, and hands the rest to Run, which dispatches
 * on the first word. Objects are located by Find from a root name in Engine.Roots plus a slash
 * path below it, and Target turns a miss into an exception. Any exception from a command is caught
 * in Do and printed as one error line, so a bad line does not end the input loop. Only click, call
 * and type call Engine.Frame afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's commands, one a line, each doing what a touch or a key would; every command is
/// followed by one frame.
/// </summary>
public static class Player
{
    /// <summary>
    /// An object by its path of names from a root, active or not.
    /// </summary>
    public static GameObject Find(string path)
    {
        // With a count of 2, "Game/Board/Cell_1_1" splits into "Game" and "Board/Cell_1_1", so the
        // whole remainder goes to Transform.Find as a nested path.
        string[] parts = path.Split('/', 2);
        // When two roots share a name, only the first one in Engine.Roots is reachable.
        GameObject root = Engine.Roots.FirstOrDefault(g => g.name == parts[0]);
        // An unknown root gives null, and a one-part path such as "App" gives the root itself.
        if (root == null || parts.Length == 1)
            return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    public static void Do(string line)
    {
        // The count of 4 keeps the rest of the line in the last word: "call Game M a b" gives
        // words[3] = "a b".
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        try
        {
            Run(words);
        }
        catch (Exception e)
        {
            // Reflection wraps a method's exception in an outer exception, so the inner message is
            // printed. A missing word also lands here as an index error.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                // A false result from Press prints an error, but the frame below still runs.
                if (!Target(words[1]).GetComponent<Button>().Press())
                    Console.WriteLine("error: " + words[1] + " does not click");
                Engine.Frame();
                break;
            case "call":
                Call(Target(words[1]), words[2], words.Length > 3 ? words[3] : null);
                Engine.Frame();
                break;
            case "type":
                // "type Cheat/Hint 1 2" joins the words from index 2 into "1 2". With no text, the
                // field is cleared to an empty string.
                Target(words[1]).GetComponent<InputField>().text = words.Length > 2 ? string.Join(" ", words.Skip(2)) : "";
                Engine.Frame();
                break;
            case "key":
                // An unknown or wrongly cased key name throws, and Do prints the error. No frame
                // is run here.
                Engine.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Invariant culture makes "0.5" parse as one half whatever the machine's locale.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                if (words.Length > 1)
                    Show(Target(words[1]), words[1]);
                else
                {
                    // With no path, every root is printed, then the GUI labels.
                    foreach (GameObject root in Engine.Roots)
                        Show(root, root.name);
                    foreach (string label in GUI.labels)
                        Console.WriteLine("GUI  \"" + label + "\"");
                }
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The exception makes Do print "error: no object" followed by the path.
    /// </summary>
    static GameObject Target(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            throw new ArgumentException("no object " + path);
        return go;
    }

    /// <summary>
    /// A public method of a component on go, with an int, bool or string argument.
    /// </summary>
    static void Call(GameObject go, string method, string arg)
    {
        // Only methods with no parameter or exactly one can match.
        int count = arg == null ? 0 : 1;
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            // Components are searched in GetComponents order, and the first public method with a
            // matching name and parameter count wins.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m == null)
                continue;
            // "5" becomes an int and "true" a bool for a parameter of that type. A string that
            // cannot be converted throws, and Do reports it.
            object[] args = count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) };
            m.Invoke(c, args);
            return;
        }
        // Reached only when no component has a matching method.
        throw new ArgumentException("no method " + method + " on " + go.name);
    }

    /// <summary>
    /// One line for each active object: its path, text, material and a button that is off.
    /// </summary>
    static void Show(GameObject go, string path)
    {
        // Returning before the recursion skips the whole subtree of an inactive object.
        if (!go.activeInHierarchy)
            return;

        string line = path;
        Text text = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        // A Text component wins over a TextMesh on the same object.
        string s = text != null ? text.text : mesh != null ? mesh.text : null;
        if (!string.IsNullOrEmpty(s))
            line += "  \"" + s.Replace("\n", " ") + "\"";
        if (mesh != null && mesh.fontStyle == FontStyle.Bold)
            line += "  bold";
        // Only red and green are tested, so (255,0,0) and (255,0,255) both print "red".
        if (mesh != null && ((Color32)mesh.color).r == 255 && ((Color32)mesh.color).g == 0)
            line += "  red";
        // The Renderer's material is used first; the Graphic's material is only a fallback.
        Material material = go.GetComponent<Renderer>()?.material ?? go.GetComponent<Graphic>()?.material;
        if (material != null)
            line += "  [" + material.name + "]";
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
            line += "  <" + image.sprite.name + ">";
        Button button = go.GetComponent<Button>();
        // A button is marked off when it is disabled or not interactable.
        if (button != null && (!button.enabled || !button.interactable))
            line += "  (off)";
        Console.WriteLine(line);

        // Child paths are built like those Find takes, so a printed path can be fed back into a
        // command.
        foreach (Transform child in go.transform)
            Show(child.gameObject, path + "/" + child.name);
    }
}
