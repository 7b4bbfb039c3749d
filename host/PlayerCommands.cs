/*
 * Drives the running game from a text script, acting as a player would. Run reads one line at a
 * time, and Execute splits each line into a command and its rest. Execute then finds a GameObject
 * by its hierarchy path and acts on it through its UI components, its event triggers or
 * reflection. Every command ends by advancing one frame through GameHost. Run then prints only the
 * screen-dump lines that are new since before the command, so each step's visible effect appears
 * in the output. Screen, Print and PathOf build that dump from the active Text, Toggle and Slider
 * components.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's touches, one command a line (see README): tap, hold, release, toggle, slide,
    /// drag, call, set, wait, show, quit. A line starting with '#' is skipped.
    /// </summary>
    public class PlayerCommands
    {
        private readonly GameHost _game;
        private readonly TextWriter _out;

        public PlayerCommands(GameHost game, TextWriter output)
        {
            _game = game;
            _out = output;
        }

        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with '#' are skipped. "quit" stops reading even
                // when more input follows.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") return;
                try
                {
                    // A screen dump is taken before the command. Afterwards only lines absent from
                    // it are printed, indented two spaces, e.g. a Text going from "0" to "100"
                    // prints its new line. Except also drops duplicate lines. After show nothing
                    // extra is printed, because show already printed the screen itself.
                    var before = Screen("");
                    Execute(line);
                    if (!line.StartsWith("show"))
                        foreach (var changed in Screen("").Except(before)) _out.WriteLine("  " + changed);
                }
                catch (Exception e)
                {
                    // Any failure becomes one error line, and the script continues with the next
                    // line. The inner exception is preferred because reflective calls wrap the
                    // real error in a TargetInvocationException.
                    _out.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
        }

        public void Execute(string line)
        {
            // The line is split only at its first space, so the rest keeps its own spaces. For
            // example, "toggle Menu/Settings/Sound on" gives "toggle" and "Menu/Settings/Sound
            // on".
            var words = line.Split(new[] { ' ' }, 2);
            var rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap":
                    Tap(Find(rest));
                    break;
                case "hold":
                    Pointer(Find(rest), EventTriggerType.PointerDown);
                    break;
                case "release":
                    Pointer(Find(rest), EventTriggerType.PointerUp);
                    break;
                case "toggle":
                {
                    var (path, value) = SplitLast(rest);
                    // Only the exact word "on" turns the toggle on; any other word turns it off.
                    Find(path).GetComponent<Toggle>().isOn = value == "on";
                    break;
                }
                case "slide":
                {
                    var (path, value) = SplitLast(rest);
                    // Numbers are parsed with the invariant culture, so "0.5" means one half
                    // whatever the machine's locale.
                    Find(path).GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                }
                case "drag":
                {
                    var (path, value) = SplitLast(rest);
                    Drag(Find(path), float.Parse(value, CultureInfo.InvariantCulture));
                    break;
                }
                case "call":
                    Call(rest);
                    break;
                case "set":
                    Set(rest);
                    break;
                case "wait":
                    _game.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show(rest);
                    break;
                default:
                    // Run catches this exception and prints it as an error line.
                    throw new ArgumentException("unknown command " + words[0]);
            }
            // Every command, show and wait included, ends with one frame so the game can react
            // before the next line.
            _game.Frames(1);
        }

        public static GameObject Find(string path)
        {
            // GameObject.Find returns only active objects. A path with slashes is looked up
            // through the hierarchy.
            var target = GameObject.Find(path);
            if (target == null) throw new ArgumentException("nothing at " + path);
            return target;
        }

        public static void Tap(GameObject target)
        {
            // A tap raises the trigger's down, up and click entries in that order, as a real touch
            // would. It then clicks a Button directly, but only if that Button is interactable.
            Pointer(target, EventTriggerType.PointerDown);
            Pointer(target, EventTriggerType.PointerUp);
            Pointer(target, EventTriggerType.PointerClick);
            var button = target.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
        }

        public static void Pointer(GameObject target, EventTriggerType type)
        {
            var trigger = target.GetComponent<EventTrigger>();
            // An object without an EventTrigger ignores pointer events silently, so hold or
            // release on a plain Button does nothing.
            if (trigger == null) return;
            // Each callback gets fresh pointer data with no event system. ToList copies the
            // matching entries first, so a callback that changes the trigger list cannot break the
            // loop.
            var data = new PointerEventData(null);
            foreach (var entry in trigger.triggers.Where(e => e.eventID == type).ToList())
                entry.callback.Invoke(data);
        }

        /// <summary>
        /// A finger drags the scroll list at the path sideways by dx over a few frames: begin drag,
        /// the list moves with the finger (as a scroll view moves its content), end drag.
        /// </summary>
        private void Drag(GameObject target, float dx)
        {
            // The move is spread evenly over ten frames. For dx 200 the object moves 20 units
            // right each frame, 200 in all; a negative dx moves it left.
            const int steps = 10;
            Pointer(target, EventTriggerType.BeginDrag);
            for (int i = 0; i < steps; i++)
            {
                target.transform.localPosition += new Vector3(dx / steps, 0, 0);
                _game.Frames(1);
            }
            Pointer(target, EventTriggerType.EndDrag);
        }

        private static (string, string) SplitLast(string text)
        {
            // The text is split at its last space, so the path may itself contain spaces. For
            // example, "Menu/Store/Item List 120" gives ("Menu/Store/Item List", "120").
            int at = text.LastIndexOf(' ');
            return (text.Substring(0, at), text.Substring(at + 1));
        }

        /// <summary>call &lt;path&gt; &lt;Component&gt;.&lt;Method&gt; [args]</summary>
        private void Call(string text)
        {
            var (target, member, args) = Member(text);
            // A method matches only if it is public, non-static, has the given name and has
            // exactly as many parameters as there are arguments. At most one argument is allowed.
            // Among overloads, the first match in reflection order wins.
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length && args.Length <= 1)
                ?? throw new ArgumentException("no button can call " + member + " with " + args.Length + " arguments");
            // Each text argument is converted to its parameter's type through Convert, e.g. "3" to
            // int 3 or "on" to true.
            var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            method.Invoke(target, values);
        }

        /// <summary>set &lt;path&gt; &lt;Component&gt;.&lt;field&gt; &lt;value&gt;</summary>
        private void Set(string text)
        {
            var (target, member, args) = Member(text);
            // Non-public fields are found too, but only those marked SerializeField are accepted
            // alongside public ones. These are the fields the Unity inspector shows.
            var field = target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null || !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                throw new ArgumentException("the inspector shows no field " + member + " on " + target.GetType().Name);
            // Only the first word after the member is used as the value.
            field.SetValue(target, Convert(args[0], field.FieldType));
        }

        private static (Component, string, string[]) Member(string text)
        {
            // Repeated spaces are dropped. The first word that contains a dot and starts
            // upper-case is read as Component.member, and the words before it are rejoined with
            // single spaces as the path. For example, "Menu/Garage Panel GarageView.Refresh 2"
            // gives path "Menu/Garage Panel", component GarageView, member Refresh and args ["2"].
            var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int at = Array.FindIndex(words, w => w.Contains('.') && char.IsUpper(w[0]) && words.Length > 1);
            var path = string.Join(" ", words.Take(at));
            var dot = words[at].Split('.');
            var found = Find(path);
            // The kernel's services and loaders live in their own scene: the editor wires no button or field there.
            if (found.transform.root.GetComponent<uFrame.Kernel.uFrameKernel>() != null)
                throw new ArgumentException(path + " is in the kernel's scene");
            // The component is matched by its exact type name. First throws when no component on
            // the object has that name, and Run reports that as an error.
            var target = found.GetComponents<Component>().First(c => c.GetType().Name == dot[0]);
            return (target, dot[1], words.Skip(at + 1).ToArray());
        }

        private static object Convert(string value, Type type)
        {
            // A string is passed through unchanged. A bool is true only for "on" or "true", and an
            // enum is parsed by member name. Everything else goes through ChangeType with the
            // invariant culture, e.g. "0.5" to float.
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return value == "on" || value == "true";
            if (type.IsEnum) return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Prints the active texts, toggles and sliders under the path (all scenes when empty).</summary>
        public void Show(string path)
        {
            foreach (var line in Screen(path)) _out.WriteLine(line);
        }

        public static System.Collections.Generic.List<string> Screen(string path)
        {
            var lines = new System.Collections.Generic.List<string>();
            // With no path, every active root object of every loaded scene is dumped; otherwise
            // only the subtree at the path.
            var roots = string.IsNullOrEmpty(path)
                ? SceneRoots()
                : new[] { Find(path) };
            foreach (var root in roots)
                Print(root.transform, PathOf(root.transform), lines);
            return lines;
        }

        private static GameObject[] SceneRoots()
        {
            return UnityEngine.SceneManagement.SceneManager.GetAllScenes()
                .SelectMany(s => s.GetRootGameObjects()).Where(g => g.activeInHierarchy).ToArray();
        }

        private static void Print(Transform node, string path, System.Collections.Generic.List<string> lines)
        {
            // An inactive object and everything below it are left out.
            if (!node.gameObject.activeInHierarchy) return;
            var text = node.GetComponent<Text>();
            // Lines look like path: "text" for an enabled Text, path: on or off for a Toggle, and
            // path: 0.5 of 1 for a Slider. One object can produce several lines.
            if (text != null && text.enabled) lines.Add(path + ": \"" + text.text + "\"");
            var toggle = node.GetComponent<Toggle>();
            if (toggle != null) lines.Add(path + ": " + (toggle.isOn ? "on" : "off"));
            var slider = node.GetComponent<Slider>();
            if (slider != null) lines.Add(path + ": " + slider.value.ToString(CultureInfo.InvariantCulture) + " of " + slider.maxValue.ToString(CultureInfo.InvariantCulture));
            // Children are visited depth-first in sibling order, so the dump order follows the
            // hierarchy.
            for (int i = 0; i < node.childCount; i++)
            {
                var child = node.GetChild(i);
                Print(child, path + "/" + child.name, lines);
            }
        }

        private static string PathOf(Transform t)
        {
            // PathOf recurses up to the root. For example, "Label" under "Garage" under "Menu"
            // gives "Menu/Garage/Label".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
