// The console host: does Unity's part for the game's scripts on the stand-in engine. It loads
// scene 0, then runs one command a line from standard input or from the file given as argument.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set by the "quit" command and tested before each read, so no further line is read once it is
    /// true. Start puts it back to false.
    /// </summary>
    public static bool Quit;

    static void Main(string[] args)
    {
        Start();
        // With a path argument, commands come from that file; otherwise they come from standard
        // input. Either way the loop stops at end of input.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Quit && (line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        Quit = false;
        // The builder has to be registered before the first LoadScene call, so that the load can
        // build scene 0's objects through Scenes.Build.
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
        // One step after the load, the same pairing the "load" command uses.
        Engine.Step();
    }

    public static void Execute(string line)
    {
        // Runs of spaces count as one separator. For example, "  wait   1.5 " splits into ["wait",
        // "1.5"]. A blank line, or one whose first word starts with '#', does nothing.
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#"))
        {
            return;
        }
        // A command with too few words fails on a[1] or a[2] with IndexOutOfRangeException and
        // prints "missing argument". Parse errors and Need's "no object" end up in the second
        // catch. Either way one bad line never stops the loop.
        try
        {
            switch (a[0])
            {
                case "wait": Engine.Run(Number(a[1])); break;
                case "load": SceneManager.LoadScene(int.Parse(a[1])); Engine.Step(); break;
                // Every word after the method name is joined back with single spaces. So "send
                // Door Say hi  there" passes "hi there", and with no fourth word the argument is
                // null and only zero-parameter methods match.
                case "send": Send(Need(a[1]), a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
                case "press": Press(Need(a[1])); break;
                case "activate": Need(a[1]).SetActive(true); break;
                case "deactivate": Need(a[1]).SetActive(false); break;
                // enter/leave and touch/untouch share one call; the command name picks the flag,
                // true for "enter" and "touch".
                case "enter": case "leave": Engine.Trigger(Need(a[1]), Need(a[2]), a[0] == "enter"); break;
                case "touch": case "untouch": Engine.Collide(Need(a[1]), Need(a[2]), a[0] == "touch"); break;
                // The key name is parsed ignoring case, so "space" and "Space" give the same
                // KeyCode.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(a[1], true)); Engine.Step(); break;
                // Screen x and y come from the two arguments; z is always 0.
                case "click": Engine.ReleaseMouse(new Vector3(Number(a[1]), Number(a[2]), 0)); Engine.Step(); break;
                // A single snapshot of every object is passed down, so the whole recursive listing
                // reads from the same list.
                case "show": Show(Need(a[1]), Engine.AllObjects.ToList(), ""); break;
                case "prefs": Prefs(); break;
                case "quit": Quit = true; break;
                default: Console.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (IndexOutOfRangeException)
        {
            Console.WriteLine("error: " + line.Trim() + ": missing argument");
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + line.Trim() + ": " + e.Message);
        }
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same way whatever the machine's locale is.
    /// </summary>
    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // A name or Parent/Child path, inactive objects too; NAME#N is the N-th of same-named objects.
    public static GameObject Find(string path)
    {
        // Each '/'-separated part filters this full list by name. After the first part, it keeps
        // only objects whose parent is among the previous part's matches. So "Panel/Text" finds
        // any Text whose parent is some object named Panel.
        List<GameObject> all = Engine.AllObjects.ToList();
        List<GameObject> found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int n = -1;
            // hash > 0 keeps a leading '#' as part of the name. The suffix is zero-based, so
            // "Enemy#1" means the second object named Enemy in AllObjects order.
            int hash = part.LastIndexOf('#');
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n))
            {
                name = part.Substring(0, hash);
            }
            List<GameObject> parents = found;
            // parents is copied from found before found is replaced, so the lambda reads the
            // previous step's matches and not the list being built.
            found = all.Where(o => o.name == name && (parents == null || parents.Any(p => o.transform.parent == p.transform))).ToList();
            // When an index was given, at most that one match is kept. An index past the end
            // leaves the list empty, and every later part then matches nothing.
            if (n >= 0)
            {
                found = found.Skip(n).Take(1).ToList();
            }
        }
        // Returns null when the last part matched nothing, and the first match when several did.
        return found.FirstOrDefault();
    }

    static GameObject Need(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            // The exception is caught in Execute, which prints "error: <line>: no object <path>".
            throw new ArgumentException("no object " + path);
        }
        return go;
    }

    // As SendMessage: every component that has the method gets the call.
    static void Send(GameObject go, string method, string arg)
    {
        bool found = false;
        // Each component is searched on its own, so two components that both have the method are
        // both called.
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            // The walk goes from the component's own type toward MonoBehaviour, one declared level
            // at a time. A method on a derived class is therefore found before a same-named one on
            // its base, and the break below stops the base one from also running.
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // A match needs the same name and the right parameter count: 0 with no argument, 1
                // with one. Parameter types are not compared.
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
                if (m == null)
                {
                    continue;
                }
                found = true;
                // The conversion happens outside the inner try. A string that cannot be converted
                // therefore throws out to Execute, which ends the command before later components
                // are tried.
                object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                try
                {
                    object result = m.Invoke(b, args);
                    // A method that returns an IEnumerator is run as a coroutine on that
                    // component, as SendMessage would.
                    if (result is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions thrown by the called method are logged through the engine rather
                    // than ending the command, so later components still get the call.
                    Engine.LogException(e);
                }
                break;
            }
        }
        // The "no method" line appears only when no component at all had a match.
        if (!found)
        {
            Console.WriteLine("no method " + method + (arg == null ? "()" : "(arg)") + " on " + go.name);
        }
    }

    static object Convert(string arg, Type type)
    {
        // Enums are parsed by name ignoring case. Other types go through ChangeType with invariant
        // culture, so "2.5" becomes 2.5f for a float parameter and "true" becomes true for a bool.
        return type.IsEnum ? Enum.Parse(type, arg, true) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void Press(GameObject go)
    {
        // The checks run in this order: no Button, not active in the hierarchy (itself or an
        // ancestor inactive), not interactable. Only the first failing reason is printed.
        Button b = go.GetComponent<Button>();
        if (b == null)
        {
            Console.WriteLine(go.name + " has no Button");
        }
        else if (!go.activeInHierarchy)
        {
            Console.WriteLine(go.name + " is not shown");
        }
        else if (!b.interactable)
        {
            Console.WriteLine(go.name + " is not interactable");
        }
        else
        {
            try
            {
                // Listener exceptions are logged the same way as in Send.
                b.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }
    }

    static void Show(GameObject go, List<GameObject> all, string indent)
    {
        // The line shows activeSelf, the object's own flag. An object under an inactive parent can
        // print "active".
        string line = indent + go.name + (go.activeSelf ? " active" : " inactive");
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null)
        {
            line += " text=\"" + text.text + "\"";
        }
        if (image != null)
        {
            // The sprite part is added only when a sprite is set; the check uses
            // UnityEngine.Object's truth test.
            line += " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.sprite ? " sprite=" + image.sprite.name : "");
        }
        if (go.GetComponent<Light>() != null)
        {
            line += " intensity=" + go.GetComponent<Light>().intensity.ToString("0.00", CultureInfo.InvariantCulture);
        }
        if (go.GetComponent<Camera>() != null)
        {
            line += " camera=" + (go.GetComponent<Camera>().enabled ? "on" : "off");
        }
        // Cameras are skipped here because they were already printed as camera=on/off. Disabled
        // Text, Image or Button components do show up here, as for example "Text=off".
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Camera) && !Enabled(c)))
        {
            line += " " + c.GetType().Name + "=off";
        }
        if (button != null)
        {
            line += " interactable=" + button.interactable.ToString().ToLower();
        }
        Console.WriteLine(line);
        // Children are found by scanning the whole snapshot for objects parented to go. Each level
        // adds two spaces of indent.
        foreach (GameObject child in all.Where(o => o.transform.parent == go.transform))
        {
            Show(child, all, indent + "  ");
        }
    }

    static bool Enabled(Component c)
    {
        // Only Behaviours, Renderers and Colliders can be off. Any other component, a Transform
        // for example, counts as enabled and is never listed as off.
        return c is Behaviour b ? b.enabled : c is Renderer r ? r.enabled : !(c is Collider col) || col.enabled;
    }

    static void Prefs()
    {
        // Keys are printed in ordinal order, so the output does not depend on culture sorting.
        foreach (string key in PlayerPrefs.AllKeys.OrderBy(k => k, StringComparer.Ordinal))
        {
            // int.MinValue marks "not stored as an int". A key that fails the int read is printed
            // through GetFloat instead.
            int i = PlayerPrefs.GetInt(key, int.MinValue);
            Console.WriteLine(key + " = " + (i != int.MinValue ? i.ToString() : PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture)));
        }
    }
}
