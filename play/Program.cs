// The start: loads the scene as the game's loading step would, then reads the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Each command line is split into words, run against the scene that Scene.Load builds, and
/// reported on standard output; the loop ends at end of input or at "quit".
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The scene must exist before the loop, since every command that names a script looks it
        // up in what Load built.
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces collapse, so text that call and type join back from the remaining
            // words always has single spaces.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            // A command that throws prints its message, and the next command runs.
            try { Run(words, line); }
            catch (Exception e) { Console.WriteLine((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message); }
        }
        // Reached both after "quit" and when input runs out.
        Host.Quit();
    }

    static void Run(string[] words, string line)
    {
        switch (words[0])
        {
            case "wait":
                // Invariant culture makes "0.5" parse the same on any locale; a missing argument
                // throws, and Main prints the message.
                Host.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
                return;
            case "pause":
                Host.Pause(true);
                return;
            case "resume":
                Host.Pause(false);
                return;
            case "show":
                // With no name, every root is printed; ToList takes the roots as they are before
                // printing starts.
                if (words.Length == 1)
                    foreach (GameObject root in Host.Roots.ToList())
                        Show(root, 0);
                else if (Script(words[1]) is Component shown)
                    Show(shown.gameObject, 0);
                return;
        }
        // click, call and type all need a script and a target name, so "click ShopManager" alone
        // is reported as unknown.
        if (words.Length < 3 || !(words[0] == "click" || words[0] == "call" || words[0] == "type"))
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        Component script = Script(words[1]);
        // Script has already printed "unknown script", so nothing more is said.
        if (script == null)
            return;
        // click defaults its method to "click"; call gets the rest joined, or null when there is
        // none; type writes the rest, possibly empty, into the named child's UILabel.
        if (words[0] == "click")
            Click(script, words[2], words.Length > 3 ? words[3] : "click");
        else if (words[0] == "call")
            Call(script, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
        else
            Child(script, words[2]).GetComponent<UILabel>().text = string.Join(" ", words.Skip(3));
        // Only these three commands run a frame here, so their effects, such as queued messages,
        // land before the next command.
        Host.Frame();
    }

    static Component Script(string name)
    {
        Component script = Scene.Find(name);
        if (script == null)
            Console.WriteLine("unknown script: " + name);
        return script;
    }

    /// <summary>The object named under the script's object, depth first; a blank placeholder child where absent.</summary>
    static GameObject Child(Component script, string name)
    {
        // The descendant search comes first; only when it finds nothing is the name passed to
        // transform.Find.
        return Depth(script.transform, name) ?? script.transform.Find(name).gameObject;
    }

    /// <summary>
    /// Pre-order: a match deep in an earlier child wins over a direct child named later. With shown
    /// set, an inactive child hides its whole subtree, but the parent's own state is not checked.
    /// </summary>
    static GameObject Depth(Transform parent, string name, bool shown = false)
    {
        foreach (Transform child in parent)
        {
            if (shown && !child.gameObject.activeSelf)
                continue;
            if (child.name == name)
                return child.gameObject;
            GameObject found = Depth(child, name, shown);
            if (found != null)
                return found;
        }
        return null;
    }

    static IEnumerable<Component> Shown(Transform obj, Type type)
    {
        // An inactive object yields nothing from itself or any of its descendants.
        if (!obj.gameObject.activeSelf)
            return Enumerable.Empty<Component>();
        return obj.gameObject.GetComponents<Component>().Where(type.IsInstanceOfType)
            .Concat(obj.Cast<Transform>().SelectMany(child => Shown(child, type)));
    }

    /// <summary>What NGUI does for a button: the method goes to the object's own script where it has one, else to the script's object.
    /// Of several objects holding the script (reward boxes, cells), the tap goes to the first shown one whose button shows.</summary>
    static void Click(Component script, string name, string method)
    {
        // The first component of the script's type, across roots in order, whose object has an
        // active path down to the named child; with none, the scene's own script is used.
        Component shown = Host.Roots.SelectMany(root => Shown(root.transform, script.GetType()))
            .FirstOrDefault(each => Depth(each.transform, name, true) != null);
        script = shown ?? script;
        GameObject obj = Child(script, name);
        // The object's own script takes the message only if one of its components declares the
        // method as an instance method, public or not.
        bool own = obj.GetComponents<Component>().Any(c => c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null);
        Host.Send(own ? obj : script.gameObject, method, obj);
    }

    /// <summary>What an NGUI EventDelegate with one parameter does: a public method of the script, static ones too.</summary>
    static void Call(Component script, string name, string value)
    {
        // Only public methods are looked up; several overloads of the name make GetMethod throw,
        // and Main prints that.
        MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        if (method == null)
        {
            Console.WriteLine("unknown method: " + name);
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        if (parameters.Length > 0)
        {
            Type type = parameters[0].ParameterType;
            // Only the first parameter is filled, and any others stay null. For example, "call X
            // SetLevel 3" converts "3" for an int parameter, while a GameObject parameter resolves
            // the value as a child name.
            args[0] = type == typeof(GameObject) ? Child(script, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        // Invoke wraps exceptions in TargetInvocationException, which is why Main prints the inner
        // message.
        method.Invoke(script, args);
    }

    /// <summary>The screen: active objects as a tree, with each label's text, sprite, texture and non-zero position.</summary>
    static void Show(GameObject obj, int depth)
    {
        if (!obj.activeSelf)
            return;
        // Two spaces of indent per level.
        StringBuilder text = new StringBuilder(new string(' ', depth * 2)).Append(obj.name);
        UILabel label = obj.GetComponents<Component>().OfType<UILabel>().FirstOrDefault();
        if (label != null)
            text.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = obj.GetComponents<Component>().OfType<UISprite>().FirstOrDefault();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            text.Append(" [").Append(sprite.spriteName).Append(']');
        UITexture texture = obj.GetComponents<Component>().OfType<UITexture>().FirstOrDefault();
        if (texture != null && texture.mainTexture != null)
            text.Append(" <").Append(texture.mainTexture.name).Append(texture.mainTexture is Texture2D t ? " " + t.width + "x" + t.height : "").Append('>');
        Vector3 pos = obj.transform.localPosition;
        // Zero positions are left out; the Floating root prints as "Floating @(40, 20, 0)".
        if (pos.x != 0 || pos.y != 0 || pos.z != 0)
            text.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0.##}, {1:0.##}, {2:0.##})", pos.x, pos.y, pos.z));
        Console.WriteLine(text);
        foreach (Transform child in obj.transform)
            Show(child.gameObject, depth + 1);
    }
}
