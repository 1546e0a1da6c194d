// The start: plays the engine host's part. It loads scene 0, then reads commands, one a line, from
// standard input, echoes each, and turns them into frames, the player's input and ad clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Execute returns its output as text, ending in a newline when not empty, and Main prints it right
/// after the echo of the command.
/// </summary>
public static class Program
{
    /// <summary>
    /// DeclaredOnly limits each lookup to members declared on that exact type, so Set and State
    /// walk the base types one level at a time themselves.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static void Main()
    {
        // Both the current and the default thread culture are invariant, so the vectors and floats
        // that Show interpolates print with '.' as the decimal separator on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The scene table must be filled before Engine.Load reads scene 0 from it.
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with '#' are skipped without an echo.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // The echo rejoins the words with single spaces, so "wait   2" is echoed as "> wait
            // 2".
            Console.WriteLine("> " + string.Join(" ", words));
            // A missing word (IndexOutOfRangeException), a bad number or enum name, or a failed
            // conversion ends only this command; the inner exception's message is shown so that
            // errors wrapped by reflection read as the original error.
            try { Console.Write(Execute(words)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    internal static string Execute(params string[] w)
    {
        switch (w[0])
        {
            case "wait": Engine.Run(Number(w[1])); break;
            case "call": return Call(w);
            case "set": return Set(w);
            case "key":
                var key = Enum.Parse<KeyCode>(w[1], true);
                // "key Space up" releases the key; "key Space" or any other third word presses it.
                if (w.Length > 2 && w[2] == "up") Input.keys.Remove(key); else Input.keys.Add(key);
                break;
            case "mouse":
                // "mouse up" releases the button and keeps the last position; "mouse 120 40"
                // presses it at x 120, y 40.
                Input.mouseDown = w[1] != "up";
                if (Input.mouseDown) Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                break;
            // Only the x part of the acceleration is set; y and z are always 0.
            case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
            case "timescale": Time.timeScale = Number(w[1]); break;
            case "hit":
                var (a, b) = (Find(w[1]), Find(w[2]));
                // When both are missing, only the first path is reported.
                if (a == null || b == null) return "no object " + (a == null ? w[1] : w[2]) + "\n";
                Engine.Trigger(a, b);
                break;
            case "ad":
                if (w[1] == "close") AMEvents.Ad.Close(); else if (w[1] == "cross") AMEvents.Ad.ClickCross(); else return "unknown ad action " + w[1] + "\n";
                break;
            case "show":
                var o = Find(w[1]);
                return o == null ? "no object " + w[1] + "\n" : Show(o);
            default: return "unknown command " + w[0] + "\n";
        }
        // A command that succeeds without a report prints nothing after its echo.
        return "";
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A name, then child names or indexes: "Segment0/Blocks0/2".</summary>
    static GameObject Find(string path)
    {
        var parts = path.Split('/');
        var o = Engine.Find(parts[0]);
        foreach (var part in parts.Skip(1))
        {
            if (o == null) return null;
            var children = o.transform.children;
            // A part that parses as an index below the child count picks by position, otherwise
            // the first child with that name; so "Box0/0" is the first child, while "Box0/7" with
            // three children looks for a child named "7" and gives null when there is none.
            o = (int.TryParse(part, out var i) && i < children.Count ? children[i] : children.FirstOrDefault(c => c.name == part))?.gameObject;
        }
        return o;
    }

    /// <summary>A UI button or an animation event: a public method of a component on the object.</summary>
    static string Call(string[] w)
    {
        var o = Find(w[1]);
        if (o == null) return "no object " + w[1] + "\n";
        foreach (var c in o.components)
        {
            // GetMethods with no flags gives public methods only, inherited ones included; the
            // first component, then the first method with this name and exactly as many parameters
            // as the words after it, wins.
            var method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == w[2] && m.GetParameters().Length == w.Length - 3);
            if (method == null) continue;
            var args = method.GetParameters().Select((p, i) => Convert(w[3 + i], p.ParameterType)).ToArray();
            try { method.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return "";
        }
        return "no method " + w[2] + " on " + w[1] + "\n";
    }

    /// <summary>What an inspector would set: a public or serialized field, or a property.</summary>
    static string Set(string[] w)
    {
        var o = Find(w[1]);
        if (o == null) return "no object " + w[1] + "\n";
        foreach (var c in o.components)
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                var field = t.GetField(w[2], Members);
                // A private field counts only with [SerializeField]; on each level a matching
                // field is tried before a property, walking up until UnityEngine.Object.
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    field.SetValue(c, Convert(w[3], field.FieldType));
                    return "";
                }
                var property = t.GetProperty(w[2], Members);
                // A property needs a public setter; a read-only or privately settable one is
                // skipped.
                if (property?.SetMethod != null && property.SetMethod.IsPublic)
                {
                    property.SetValue(c, Convert(w[3], property.PropertyType));
                    return "";
                }
            }
        return "no field " + w[2] + " on " + w[1] + "\n";
    }

    static object Convert(string s, Type type) =>
        type.IsEnum ? Enum.Parse(type, s, true) : System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

    /// <summary>The object's state, each component's and its children's names.</summary>
    static string Show(GameObject o)
    {
        var t = o.transform;
        var text = $"{o.name} active={o.activeSelf} inHierarchy={o.activeInHierarchy} tag={o.tag} position={t.position} " +
                   $"rotation={t.rotation.eulerAngles} scale={t.localScale}\n";
        foreach (var c in o.components) text += "  " + c.GetType().Name + ": " + string.Join(", ", State(c)) + "\n";
        return text + "  children: " + string.Join(", ", t.children.Select((c, i) => $"{i} {c.name}{(c.gameObject.activeSelf ? "" : " (inactive)")}")) + "\n";
    }

    /// <summary>A game script's public fields; a stand-in component's fields and properties.</summary>
    static IEnumerable<string> State(Component c)
    {
        // A component whose class lives in the same assembly as UnityEngine.Object also shows its
        // internal fields and its readable public or internal properties; a game script shows only
        // public fields.
        var standIn = c.GetType().Assembly == typeof(Object).Assembly;
        if (c is Behaviour behaviour) yield return "enabled=" + behaviour.enabled;
        // The walk stops at the engine base classes so their members are not listed; enabled is
        // printed once above instead.
        for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (var f in t.GetFields(Members | BindingFlags.Static).Where(f => f.IsPublic || standIn && f.IsAssembly))
                yield return f.Name + "=" + Format(f.GetValue(f.IsStatic ? null : c));
            if (standIn)
                foreach (var p in t.GetProperties(Members).Where(p => p.GetMethod != null && (p.GetMethod.IsPublic || p.GetMethod.IsAssembly)))
                    yield return p.Name + "=" + Format(p.GetValue(c));
        }
    }

    /// <summary>
    /// The order matters: a string is enumerable and must be caught first, and a dictionary before
    /// the general IEnumerable, so it prints as {key=value} rather than as a list of pairs.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        string s => "\"" + s + "\"",
        Object u => u.name,
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Format(d[k]))) + "}",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        Delegate _ => v.GetType().Name,
        Matrix4x4 m => m.ToString().Replace("\n", "; ").Replace("\t", " "),
        _ => System.Convert.ToString(v, CultureInfo.InvariantCulture)
    };
}
