// The start: does the engine's part. It builds scene 0, runs frames and plays the commands read
// from standard input, one a line (see host/session.txt).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands, echoes them, and drives the engine and the scene's components by reflection. A
/// command that fails prints a line starting with "!" and the loop goes on to the next one.
/// </summary>
public static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        // The builder must be set before LoadScene, so that scene 0 is built by Scenes.Build.
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(0);
        Engine.Frame();
        string line;
        // The loop ends when a component asks to quit or when input runs out. Either way,
        // PlayerPrefs are saved once below.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped, and they are not echoed.
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            // The echo joins the split words with single spaces, so "tap   X.Y" prints as "> tap
            // X.Y".
            Console.WriteLine("> " + string.Join(" ", a));
            // Errors thrown inside a method called through reflection arrive wrapped in
            // TargetInvocationException, so the inner message is printed instead. Missing words,
            // such as "set" with one argument, throw an index error and are reported the same way.
            try { Run(a); }
            catch (Exception e) { Console.WriteLine("! " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
        PlayerPrefs.Save();
    }

    static void Run(string[] a)
    {
        switch (a[0])
        {
            // Every command except wait and show is followed by exactly one engine frame, so its
            // effects are processed before the next line is read.
            case "tap": Tap(a[1], a.Skip(2).ToArray()); Engine.Frame(); break;
            case "set": Set(a[1], a[2]); Engine.Frame(); break;
            case "stick":
                var v = new Vector3(F(a[2]), F(a[3]), 0);
                // Only the word "left" picks the left pad; any other word sets the right one. For
                // example, "stick right 1 0" holds (1, 0, 0).
                if (a[1] == "left") LeftJoystick.held = v; else RightJoystick.held = v;
                Engine.Frame(); break;
            // Key names are parsed ignoring case, so "key uparrow" presses KeyCode.UpArrow.
            case "key": Input.Press(Enum.Parse<KeyCode>(a[1], true)); Engine.Frame(); break;
            case "wait": Engine.Run(F(a[1])); break;
            case "show": Show(a[1]); break;
            default: Console.WriteLine("! unknown command " + a[0]); break;
        }
    }

    /// <summary>
    /// The invariant culture reads "0.5" the same way whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, Inv);

    // The active component with that type name (for show, an inactive one will do).
    static Component Find(string type, bool activeOnly = true)
    {
        // Components are looked up by type name. Both Where(x => x) steps drop objects and
        // components that convert to false.
        var all = Engine.Objects.Where(o => o).Select(o => o.GetComponent(type)).Where(c => c).ToList();
        // A component active in the hierarchy wins. Only when activeOnly is false can an inactive
        // match stand in; otherwise the method throws.
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault())
            ?? throw new Exception("no " + (activeOnly ? "active " : "") + type);
    }

    /// <summary>
    /// Active objects sort first. OrderBy is stable, so ties keep the order of Engine.Objects.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.Objects.Where(o => o && o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault()
        ?? throw new Exception("no object " + name);

    static object Convert(string s, Type t)
    {
        // A GameObject argument names an object, and enum names ignore case. Everything else goes
        // through ChangeType, for example "false" to bool or "3" to int.
        if (t == typeof(GameObject)) return Named(s);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(string)) return s;
        return System.Convert.ChangeType(s, t, Inv);
    }

    // tap Type.Method args: what a button does. "tap GameObject.SetActive Name false" acts on an object.
    static void Tap(string target, string[] args)
    {
        int dot = target.IndexOf('.');
        string type = target.Substring(0, dot), method = target.Substring(dot + 1);
        object obj;
        if (type == "GameObject") { obj = Named(args[0]); args = args.Skip(1).ToArray(); }
        else obj = Find(type);
        // Takes the first public method with that name whose parameter count fits: at least its
        // required parameters and at most all of them. With Foo(int a, int b = 0), one or two
        // words match.
        var m = obj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length
                && x.GetParameters().Count(p => !p.IsOptional) <= args.Length)
            ?? throw new Exception("no method " + target + " for " + args.Length + " argument(s)");
        var ps = m.GetParameters();
        if (ps.Any(p => p.ParameterType == typeof(UnityEngine.Advertisements.ShowResult)))
            throw new Exception("an ad's answer comes from the ad service, not from a tap");
        // Words fill the parameters in order, and any parameter past the last word takes its
        // declared default.
        var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        var result = m.Invoke(obj, values);
        // Calling an iterator method does not run its body; handing the IEnumerator to
        // StartCoroutine does.
        if (result is IEnumerator co) ((MonoBehaviour)obj).StartCoroutine(co);
    }

    // set Type.field.member value: what a toggle or a slider does (then tap its handler).
    static void Set(string path, string value)
    {
        // For example, "set Type.f.isOn true" reads field f of the active Type component, then
        // writes isOn on the object it holds. A public field is tried before a property of the
        // same name.
        string[] p = path.Split('.');
        object obj = Find(p[0]);
        for (int i = 1; i < p.Length; i++)
        {
            var t = obj.GetType();
            var f = t.GetField(p[i], BindingFlags.Public | BindingFlags.Instance);
            var pr = f == null ? t.GetProperty(p[i], BindingFlags.Public | BindingFlags.Instance) : null;
            if (f == null && pr == null) throw new Exception("no member " + p[i] + " in " + t.Name);
            // Only the last member is written. The earlier ones are only read, to reach the object
            // that owns it.
            if (i < p.Length - 1) obj = f != null ? f.GetValue(obj) : pr.GetValue(obj);
            else if (f != null) f.SetValue(obj, Convert(value, f.FieldType));
            else pr.SetValue(obj, Convert(value, pr.PropertyType));
        }
    }

    // show Type: the text of each Text, the sprite of each Image, whether each GameObject is shown,
    // Buttons, Toggles, Sliders and the numbers, bools and strings of the component.
    static void Show(string type)
    {
        // Inactive components are accepted here, so hidden panels can still be inspected.
        var c = Find(type, false);
        Console.WriteLine(type + " (" + c.gameObject.name + ")");
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object v = f.GetValue(c);
            // List fields print one line per element with its index, such as "hearts[0] = ...".
            if (v is IList list && !(v is string))
                for (int i = 0; i < list.Count; i++) Line(f.Name + "[" + i + "]", list[i]);
            else Line(f.Name, v);
        }
    }

    static void Line(string name, object v)
    {
        // The "none" arms cover objects that are non-null but convert to false. A null field
        // matches no typed arm and falls to the discard, so it prints nothing, as do fields of
        // types not listed. Bools print as True or False.
        string s = v switch
        {
            Text t => t ? "\"" + t.text + "\"" : "none",
            Image im => im ? (im.sprite ? im.sprite.name : "no sprite") : "none",
            GameObject g => g ? (g.activeInHierarchy ? "shown" : "hidden") : "none",
            Button b => b ? (b.interactable ? "interactable" : "not interactable") : "none",
            Toggle tg => tg ? (tg.isOn ? "on" : "off") : "none",
            Slider sl => sl ? sl.value.ToString(Inv) : "none",
            string str => "\"" + str + "\"",
            float x => x.ToString(Inv),
            int or bool => v.ToString(),
            _ => null
        };
        if (s != null) Console.WriteLine("  " + name + " = " + s);
    }
}
