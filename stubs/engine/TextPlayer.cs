// The text player: stands in for the game engine's player window. It runs the frames in real time,
// reads one command a line and prints the active UI after each (see the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CrazyMinnow.SALSA;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Drives the scene from text commands. The constructor stores the key=value arguments and
    /// resets the engine's shared state, and Begin writes each Type.field setting into every
    /// matching component. Every command is followed by Settle and then Print; Settle runs frames
    /// until two frames in a row have no coroutine, or for at most 5000 frames. Print numbers the
    /// visible UI components in hierarchy order and keeps them in shown, so click, type, toggle,
    /// slide and pick take a number from the latest screen. A command that throws is logged and the
    /// run goes on; quit or Application.quitting ends it.
    /// </summary>
    public class TextPlayer
    {
        readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        readonly List<Component> shown = new List<Component>();

        // data=DIR prefs=FILE platform=NAME, and Type.field=value for the scene's components
        public TextPlayer(IEnumerable<string> args)
        {
            foreach (string arg in args.Where(a => a.Contains('=')))
            {
                settings[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            }
            SceneManager.Reset();
            Time.Reset();
            Input.held.Clear();
            Selectable.selected = null;
            Application.quitting = false;
            Application.dataPath = Path.GetFullPath(Setting("data", "src"));
            Application.platform = Enum.Parse<RuntimePlatform>(Setting("platform", "LinuxPlayer"));
            PlayerPrefs.Open(settings.ContainsKey("prefs") ? Path.GetFullPath(settings["prefs"]) : null);
        }

        public string Setting(string name, string fallback)
        {
            return settings.TryGetValue(name, out string value) ? value : fallback;
        }

        // sets the Inspector values, runs the first frames and shows the screen
        public void Begin()
        {
            foreach (KeyValuePair<string, string> s in settings.Where(s => s.Key.Contains('.')))
            {
                string[] parts = s.Key.Split('.');
                foreach (Component c in SceneManager.All().SelectMany(o => o.components).Where(c => c.GetType().Name == parts[0]))
                {
                    FieldInfo f = c.GetType().GetField(parts[1]);
                    f.SetValue(c, f.FieldType == typeof(TextAsset)
                        ? new TextAsset(File.ReadAllText(s.Value)) { name = Path.GetFileNameWithoutExtension(s.Value) }
                        : f.FieldType.IsEnum ? Enum.Parse(f.FieldType, s.Value)
                        : Convert.ChangeType(s.Value, f.FieldType, CultureInfo.InvariantCulture));
                }
            }
            Settle();
            Print();
        }

        public void Run(TextReader input)
        {
            Begin();
            string line;
            while (!Application.quitting && (line = input.ReadLine()) != null && Do(line))
            {
            }
        }

        // one command; false when the run ends
        public bool Do(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0] == "quit")
            {
                return words.Length == 0;
            }
            try
            {
                string arg = words.Length > 2 ? words[2] : "";
                switch (words[0])
                {
                    case "click": Element<Button>(words[1]).onClick.Invoke(); break;
                    case "type": Element<InputField>(words[1]).text = arg; break;
                    case "toggle": Element<Toggle>(words[1]).isOn = !Element<Toggle>(words[1]).isOn; break;
                    case "slide": Element<Slider>(words[1]).value = float.Parse(arg, CultureInfo.InvariantCulture); break;
                    case "pick": Element<Dropdown>(words[1]).value = int.Parse(arg); break;
                    case "wait": RunFor(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "key":
                        KeyCode key = Enum.Parse<KeyCode>(words[1]);
                        Input.held.Add(key);
                        RunFor(float.Parse(arg, CultureInfo.InvariantCulture));
                        Input.held.Remove(key);
                        break;
                    case "show": Show(line.Trim().Substring(5)); break;
                    default: Console.WriteLine("unknown command: " + line); break;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Settle();
            Print();
            return !Application.quitting;
        }

        // the number of the element at that path on the last screen, 0 if none
        public int Number(string path)
        {
            return shown.FindIndex(c => PathOf(c.gameObject) == path) + 1;
        }

        T Element<T>(string number) where T : Component
        {
            return (T)shown[int.Parse(number) - 1];
        }

        void Settle()
        {
            for (int i = 0, quiet = 0; quiet < 2 && i < 5000 && !Application.quitting; i++)
            {
                SceneManager.Frame();
                quiet = SceneManager.Busy ? 0 : quiet + 1;
                Thread.Sleep(2);
            }
        }

        void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end && !Application.quitting)
            {
                SceneManager.Frame();
                Thread.Sleep(10);
            }
        }

        static string PathOf(GameObject obj)
        {
            Transform parent = obj.transform.parent;
            return parent == null ? obj.name : PathOf(parent.gameObject) + "/" + obj.name;
        }

        void Print()
        {
            shown.Clear();
            Console.WriteLine("--- screen ---");
            foreach (GameObject obj in SceneManager.All().Where(o => o.activeInHierarchy))
            {
                foreach (Component c in obj.components)
                {
                    string value;
                    if (c is Button button)
                    {
                        Text label = button.GetComponentInChildren<Text>();
                        value = label != null ? label.text : "";
                    }
                    else if (c is Text text && obj.GetComponentInParent<Button>() == null && obj.GetComponentInParent<Toggle>() == null)
                        value = text.text;
                    else if (c is InputField input)
                        value = input.text;
                    else if (c is Toggle toggle)
                        value = (toggle.isOn ? "on " : "off ") + toggle.GetComponentInChildren<Text>()?.text;
                    else if (c is Slider slider)
                        value = slider.value.ToString(CultureInfo.InvariantCulture);
                    else if (c is Dropdown drop)
                        value = string.Join(" | ", drop.options.Select((o, i) => i == drop.value ? "(" + o.text + ")" : o.text));
                    else
                        continue;
                    shown.Add(c);
                    Console.WriteLine(shown.Count + " " + PathOf(obj) + " [" + c.GetType().Name + "] " + value + (Selectable.selected == c ? " *" : ""));
                }
                foreach (RandomEyes3D eyes in obj.components.OfType<RandomEyes3D>().Where(e => e.groupsOn.Count > 0))
                {
                    Console.WriteLine("expressions on " + PathOf(obj) + ": " + string.Join(", ", eyes.groupsOn));
                }
            }
        }

        void Show(string path)
        {
            string[] parts = path.Split('/', 2);
            GameObject root = SceneManager.roots.Find(r => r.name == parts[0]);
            Transform found = root == null ? null : parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
            if (found == null)
            {
                Console.WriteLine("no object at " + path);
                return;
            }
            Console.WriteLine(path + (found.gameObject.activeInHierarchy ? "" : " (inactive)"));
            foreach (Component c in found.gameObject.components)
            {
                List<string> members = new List<string>();
                for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                    members.AddRange(t.GetFields(flags).Select(f => f.Name + "=" + Format(f.GetValue(c))));
                    members.AddRange(t.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Format(p.GetValue(c))));
                }
                Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", members));
            }
        }

        static string Format(object value)
        {
            if (value is Object obj)
            {
                return obj ? obj.ToString() : "null";
            }
            if (value is IEnumerable list && !(value is string))
            {
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            }
            return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
