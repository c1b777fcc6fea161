// Stand-in for the Unity player: loads the first scene of the build, runs the stand-in's frames, and reads typed
// commands, one a line, for the taps on buttons, the rider's moves, trigger hits and enemy deaths.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of game time in each frame; Engine.Run defaults to the same 0.02.
    /// </summary>
    const float Step = 0.02f;

    public static void Main()
    {
        // Scenes must be registered before Load looks one up by name, and the frame after the load
        // runs the menu scripts' Start before any command is read.
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Frame(Step);
        string line;
        // The loop stops on Application.Quit, at the end of input, or when Do returns false; its
        // body is empty because the condition does the work.
        while (!Engine.Quit && (line = Console.ReadLine()) != null && Do(line))
        {
        }
    }

    // Carries out one command; false when the player quits.
    public static bool Do(string line)
    {
        // Repeated spaces give no empty words, so a blank line returns here without running a
        // frame.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return true;
        }
        switch (word[0])
        {
            case "quit":
                return false;
            case "show":
                Show();
                return true;
            case "wait":
                // wait runs its own frames and returns, with no extra frame after it: "wait 1"
                // runs about fifty frames of 0.02 seconds.
                Engine.Run(Number(word[1]), Step);
                return !Engine.Quit;
            case "move":
                Named(word[1]).transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
                break;
            case "trigger":
                Collider other = Named(word[2]).GetComponent<Collider>();
                // Each active script on the first object gets OnTriggerEnter with the second
                // object's Collider, which is null if that object has none.
                foreach (MonoBehaviour script in Engine.Behaviours().Where(b => b.gameObject == Named(word[1])))
                {
                    Engine.Call(script, "OnTriggerEnter", other);
                }
                break;
            case "kill":
                GameManager.Instance.deadEnemies++;
                break;
            default:
                // Any other first word is taken as a button's method name; an unknown one prints a
                // message and runs no frame.
                if (!Tap(word))
                {
                    Console.WriteLine("no button " + word[0]);
                    return true;
                }
                break;
        }
        Engine.Frame(Step);
        return !Engine.Quit;
    }

    // A UI button's OnClick: the public method of that name on a script of the scene, with the Inspector's int.
    static bool Tap(string[] word)
    {
        foreach (MonoBehaviour script in Engine.Behaviours())
        {
            // DeclaredOnly skips inherited methods such as Invoke, and the first script in object
            // order that has the name wins.
            MethodInfo method = script.GetType().GetMethod(word[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                // Each parameter gets the same int, the second word or 0 when there is none: a
                // name followed by 3 passes 3 to every parameter.
                object[] args = method.GetParameters().Select(p => (object)(word.Length > 1 ? int.Parse(word[1]) : 0)).ToArray();
                return Engine.Call(script, word[0], args);
            }
        }
        return false;
    }

    static void Show()
    {
        foreach (GameObject item in Engine.Objects)
        {
            string line = item.name + (item.activeSelf ? " active" : " inactive");
            Text text = item.GetComponent<Text>();
            Button button = item.GetComponent<Button>();
            Graphic graphic = item.GetComponent<Graphic>();
            line += text != null ? " text=" + text.text : "";
            line += button != null ? " interactable=" + button.interactable : "";
            line += graphic != null ? " alpha=" + graphic.color.a.ToString(CultureInfo.InvariantCulture) : "";
            Console.WriteLine(line + " at " + item.transform.position);
        }
        Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }

    static GameObject Named(string name)
    {
        // Inactive objects match too, the earliest created wins, and a name with no match throws.
        return Engine.Objects.First(o => o.name == name);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
