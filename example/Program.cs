/*
 * Runs the game from the console. Scenes.Setup registers the scene builders, scene 0 is loaded,
 * and then each line from standard input is split on spaces and run as one command. Game time
 * moves only under "wait", which steps the engine sixty times per second of input. "hold",
 * "release" and "key" only queue input for the next step. Any exception a command throws is
 * printed and the loop goes on, until input ends or Application.Quit sets Engine.quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads scene 0 and runs the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Setup must come first, because Load reads Engine.sceneNames and calls Engine.buildScene,
        // and both are assigned there.
        Scenes.Setup();
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                // GetBaseException unwraps the TargetInvocationException that Click's reflective
                // call throws, so the script's own message is the one printed.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
        }
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                Click(words[1], words.ElementAtOrDefault(2));
                break;
            case "hold":
                Engine.Press(KeyCode.Space);
                break;
            case "release":
                Engine.Release(KeyCode.Space);
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so "key Escape" works and "key escape" prints
                // an error. The press and the release both land in the same next frame, where
                // GetKeyDown and GetKeyUp are both true.
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Engine.Press(key);
                Engine.Release(key);
                break;
            case "wait":
                // Seconds become frames: "wait 0.5" gives 30 steps and "wait 0.001" rounds to
                // none. If the game quits during the steps, the loop stops early.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--)
                {
                    Engine.Step();
                }
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: click Script.method [argument], hold, release, key Escape, wait SECONDS, show");
                break;
        }
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    static void Click(string target, string argument)
    {
        string[] names = target.Split('.');
        // Takes the first script whose class name matches the part before the dot, in object order
        // and including inactive objects. GetMethod then finds only public methods.
        MonoBehaviour script = Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().First(s => s.GetType().Name == names[0]);
        MethodInfo method = script.GetType().GetMethod(names[1]);
        // Every parameter gets the same argument. A GameObject parameter gets the object with that
        // name, and any other parameter gets the argument converted, so "3" becomes 3 for an int.
        object[] arguments = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? Find(argument) : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(script, arguments);
    }

    static void Show()
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = o.name + " at " + o.transform.position + " scale " + o.transform.localScale;
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Camera camera = o.GetComponent<Camera>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            line += text != null ? " text \"" + text.text + "\"" : "";
            line += image != null ? " color " + image.color + (image.sprite != null ? " sprite " + image.sprite.name : "") : "";
            line += camera != null ? " background " + camera.backgroundColor : "";
            line += sprite?.sprite != null ? " sprite " + sprite.sprite.name : "";
            Console.WriteLine(line);
        }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }
}
