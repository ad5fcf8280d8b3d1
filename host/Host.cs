/*
 * Runs the game from text commands, one line at a time, with no screen. The constructor resets the
 * engine and registers the scenes. Start loads a scene and runs one frame. Run splits a line into
 * a command word and its rest and hands both to Command. Command finds objects through Find and
 * calls game code through Guard, which logs a thrown exception rather than stopping the command.
 * The show command writes its text through Group, Render and Describe.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the player: builds the first scene, then turns each typed command into what a user does
/// and runs the frames that follow it. Each input command runs one frame afterwards.
/// </summary>
public class Host
{
    public const string Help = @"commands:
  frames [n]                       run n frames (1 by default; 60 frames are one second)
  click <object> [method [arg]]    click a button: its onClick, or the public method it is wired to
  tap <object>                     press on an object (its pointer-down handlers), then release
  type <object> <text>             type into an input field
  toggle <object>                  turn a toggle on
  picker <#RRGGBB>                 set the colour picker
  mouse <x> <y>                    move the pointer (screen pixels, 1920x1080, y up)
  press | release                  press or release the mouse button
  show [object]                    show the active objects, or one object and its children
objects are named by name or by the script they hold, then by child name or number: listController/2";

    /// <summary>
    /// Scenes.isIOS is set before any scene is built, since the builders copy it into the
    /// controllers they make.
    /// </summary>
    public Host(bool isIOS)
    {
        Engine.Reset();
        Scenes.isIOS = isIOS;
        Scenes.Register();
    }

    public void Start(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public string Run(string line)
    {
        // The line is split into at most two parts, so the rest keeps its inner spaces; blank
        // lines and lines starting with # return "".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        string rest = words.Length > 1 ? words[1] : "";
        // Only errors recorded after this count are reported below, so each command shows just its
        // own.
        int errors = Engine.errors.Count;
        StringBuilder output = new StringBuilder();
        try
        {
            Command(words[0], rest, output);
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            output.AppendLine("cannot do that: " + e.Message);
        }
        foreach (Exception e in Engine.errors.Skip(errors)) output.AppendLine("error: " + e.GetType().Name + ": " + e.Message);
        if (Application.quitRequested) output.AppendLine("the application has quit");
        return output.ToString();
    }

    void Command(string command, string rest, StringBuilder output)
    {
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "frames":
                // This returns before the closing frame, so "frames 3" runs exactly three frames;
                // a non-number gives "cannot do that".
                Frames(args.Length > 0 ? int.Parse(args[0]) : 1);
                return;
            case "click":
                // Words after the method are joined into one argument, which is "" when there are
                // none.
                Click(Find(args[0]), args.Length > 1 ? args[1] : null, string.Join(" ", args.Skip(2)));
                break;
            case "tap":
                GameObject target = Find(rest);
                // The button stays down through one frame so the handlers see it pressed, then is
                // released; with the closing frame, tap runs two frames in all.
                Input.Press();
                foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                {
                    Guard(() => handler.OnPointerDown(new PointerEventData { position = Input.mousePosition }));
                }
                Engine.Frame();
                Input.Release();
                break;
            case "type":
                // The first word is the path and the rest is the text; with no text the field is
                // emptied.
                string[] field = rest.Split(' ', 2);
                Find(field[0]).GetComponent<InputField>().text = field.Length > 1 ? field[1] : "";
                break;
            case "toggle":
                Find(rest).GetComponent<Toggle>().isOn = true;
                break;
            case "picker":
                ColorUtility.TryParseHtmlString(rest, out Color colour);
                Engine.FindAll<ColorPicker>().First().color = colour;
                break;
            case "mouse":
                // Invariant culture, so "12.5" parses the same in every locale.
                Input.mousePosition = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), 0);
                break;
            case "press":
                Input.Press();
                break;
            case "release":
                Input.Release();
                break;
            case "show":
                // show and unknown commands return early and run no frame; a hidden object is
                // prefixed "(hidden) ".
                if (rest == "") Group(output, Engine.roots, "");
                else output.Append(Render(Find(rest), "").Insert(0, Find(rest).activeInHierarchy ? "" : "(hidden) "));
                return;
            default:
                output.AppendLine(Help);
                return;
        }
        Engine.Frame();
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Frame();
    }

    static void Guard(Action action)
    {
        // Reflection wraps the thrown exception, so the inner one is logged to show the real
        // cause.
        try { action(); }
        catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
    }

    /// <summary>
    /// Without a method, the object's Button is clicked. With one, the first component of the
    /// object that has that public method is called, missing optional arguments taking their
    /// defaults.
    /// </summary>
    static void Click(GameObject target, string method, string arg)
    {
        if (method == null)
        {
            Guard(() => target.GetComponent<Button>().onClick.Invoke());
            return;
        }
        foreach (Component c in target.GetComponents<Component>())
        {
            // Takes the first public method of that name that needs at most one argument when one
            // is given, or none otherwise; with arg "3", f(float v, bool b = false) matches.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= (arg == "" ? 0 : 1));
            if (m == null) continue;
            // For that example the values are [3f, false]: the argument is converted to the first
            // parameter's type and every other parameter takes its default; a method with no
            // parameters is called with the argument dropped.
            object[] values = m.GetParameters().Select((p, i) => i == 0 && arg != "" ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
            Guard(() => m.Invoke(c, values));
            return;
        }
        throw new ArgumentException(target.name + " has no method " + method);
    }

    /// <summary>
    /// A path of names: the first is looked up in the whole scene (active objects first), else it
    /// names a script's type and stands for the object holding it; each later name is a child's
    /// name or number.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Every object is searched, inactive ones too, with active matches first; failing that,
        // the first component whose type name matches stands for its object.
        GameObject found = All(Engine.roots).Where(g => g.name == names[0]).OrderByDescending(g => g.activeInHierarchy).FirstOrDefault()
            ?? Engine.FindAll<Component>().FirstOrDefault(c => c.GetType().Name == names[0])?.gameObject;
        foreach (string name in names.Skip(1))
        {
            Transform t = found.transform;
            // A number picks the child at that index and a name the first child so named; either
            // throws when there is none.
            found = int.TryParse(name, out int n) ? t.GetChild(n).gameObject : t.Cast<Transform>().First(c => c.name == name).gameObject;
        }
        return found ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Depth-first, each object before its descendants.
    /// </summary>
    static IEnumerable<GameObject> All(IEnumerable<GameObject> objects) => objects.SelectMany(g => All(g.transform.Cast<Transform>().Select(t => t.gameObject)).Prepend(g));

    static string Render(GameObject o, string indent)
    {
        StringBuilder s = new StringBuilder(indent + Describe(o) + "\n");
        Group(s, o.transform.Cast<Transform>().Select(t => t.gameObject), indent + "  ");
        return s.ToString();
    }

    /// <summary>Shows the active objects; identical neighbours are shown once with their count.</summary>
    static void Group(StringBuilder output, IEnumerable<GameObject> objects, string indent)
    {
        string last = null;
        int count = 0;
        // Whole rendered subtrees are compared, and the trailing null flushes the last group;
        // empty input writes nothing. Two identical "codeItem" subtrees print once, with "codeItem
        // x2" as the top line.
        foreach (string part in objects.Where(g => g.activeSelf).Select(g => Render(g, indent)).Append(null))
        {
            if (part == last)
            {
                count++;
                continue;
            }
            // The count goes before the first newline, onto the group's top line.
            if (last != null) output.Append(count > 1 ? last.Insert(last.IndexOf('\n'), " x" + count) : last);
            last = part;
            count = 1;
        }
    }

    static string Describe(GameObject o)
    {
        StringBuilder s = new StringBuilder(o.name);
        foreach (Component c in o.GetComponents<Component>())
        {
            switch (c)
            {
                // Newlines are escaped so each object keeps to one line.
                case Text t: s.Append(" \"" + t.text.Replace("\n", "\\n") + "\""); break;
                case InputField f: s.Append(" [" + f.text + "]"); break;
                case Toggle t: s.Append(t.isOn ? " (on)" : " (off)"); break;
                case Image i: s.Append(" " + Colour(i.color)); break;
                case ColorPicker p: s.Append(" " + Colour(p.color)); break;
                case Renderer r: s.Append(" " + Colour(r.material.color) + " at " + o.transform.localPosition); break;
                case shapeHolder h:
                    s.Append(" pos=" + h.transform.position + " rot=" + h.transform.rotation.eulerAngles.z.ToString("0.##", CultureInfo.InvariantCulture) + " scale=" + h.transform.localScale);
                    break;
            }
        }
        return s.ToString();
    }

    /// <summary>
    /// Alpha is shown only when it is not 1: Color(1, 1, 1, 0) gives "#FFFFFF a=0".
    /// </summary>
    static string Colour(Color c) => "#" + ColorUtility.ToHtmlStringRGB(c) + (c.a == 1 ? "" : " a=" + c.a.ToString("0.##", CultureInfo.InvariantCulture));
}
