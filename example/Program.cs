// The host example: plays the device's part. It loads the start, runs the player loop in real
// time and reads one user act a line (see README.md).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Public members only, both instance and static, so Call and Find cannot reach private fields
    /// or methods by name.
    /// </summary>
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Set by the pause and resume acts. While it is true the loop keeps reading acts but runs no
    /// frames.
    /// </summary>
    private static bool paused;

    public static int Main(string[] args)
    {
        // The first argument picks the save folder, made absolute. Without an argument the folder
        // is "save" under the working directory.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Every component is built, woken and run through its first frame before any act is read.
        Scene.Load();

        var lines = new BlockingCollection<string>();
        // Console.ReadLine blocks, so this thread feeds the queue and the loop polls it without
        // stalling frames. CompleteAdding at end of input is what lets the loop end.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        // last is the clock time of the previous pass, used for the frame delta. waitUntil is the
        // earliest time the next act may be taken.
        double last = 0, waitUntil = 0;
        while (true)
        {
            // An act is taken only once the previous wait has run out. For example, "wait 2.5"
            // read at 10 s sets waitUntil to 12.5, and frames keep running until then.
            if (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryTake(out var line))
            {
                // Piped acts are echoed so the output reads as a transcript.
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                waitUntil = clock.Elapsed.TotalSeconds + Act(line.Trim());
            }
            else if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil)
            {
                // IsCompleted is true only when input has ended and the queue is empty. The
                // waitUntil check lets a trailing wait run its full length before exit.
                return 0;
            }
            if (Application.quitRequested)
            {
                // The quit message goes to the components before the process returns.
                PlayerLoop.SendApplicationQuit();
                return 0;
            }
            // While the app is in the background the engine runs no frames.
            double now = clock.Elapsed.TotalSeconds;
            // last advances even while paused, so the first frame after a resume gets no delta
            // spanning the pause.
            if (!paused) PlayerLoop.Frame((float)(now - last));
            last = now;
            // Sleeps one frame period at the target rate, or 60 fps (16 ms) when no rate is set.
            // Work done in the frame comes on top of this, but the delta is taken from the clock.
            Thread.Sleep(1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
        }
    }

    /// <summary>Carries out one act; returns how long to let the game run before the next.</summary>
    private static double Act(string line)
    {
        // Acts are space-separated words; repeated spaces are ignored.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line is no act and no wait.
        if (words.Length == 0) return 0;
        try
        {
            switch (words[0])
            {
                // This is the only act that delays the next one. The invariant culture makes "0.5"
                // parse the same in any locale.
                case "wait": return double.Parse(words[1], CultureInfo.InvariantCulture);
                case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "drag":
                    Input.AddTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) });
                    break;
                case "pause": paused = true; PlayerLoop.SendApplicationPause(true); break;
                case "resume": paused = false; PlayerLoop.SendApplicationPause(false); break;
                case "quit": Application.Quit(); break;
                case "show": Console.WriteLine(words[1] + " = " + Show(Find(words[1]).Get())); break;
                // The rest of the line is joined back together, so a set value may contain spaces.
                case "set": Set(Find(words[1]), string.Join(' ', words.Skip(2))); break;
                case "tap":
                    // Form "tap Class.button Class.method args". A place that does not hold a
                    // Button throws here, and the catch reports it.
                    var button = (Button)Find(words[1]).Get();
                    if (!button.interactable)
                    {
                        Console.WriteLine("refused: " + words[1] + " is not interactable");
                        break;
                    }
                    // The button's own click listeners are not used. The method named in the act
                    // is called directly, and only when the button is interactable.
                    Call(words[2], words.Skip(3).ToArray());
                    break;
                // Any other first word is taken as Class.method, with the remaining words as its
                // arguments.
                default: Call(words[0], words.Skip(1).ToArray()); break;
            }
        }
        catch (Exception e)
        {
            // Any failure, such as a missing word, a bad parse or an unknown name, is printed and
            // the loop goes on. Reflection wraps exceptions thrown inside the called method, so
            // the inner message is shown.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        return 0;
    }

    private static void Call(string name, string[] args)
    {
        var (component, member) = Split(name);
        // Overloads are told apart only by argument count. The first match wins.
        var method = component.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("unknown method " + name);
        // Each argument string is converted to its parameter's type, so "3" becomes 3 for an int
        // parameter.
        var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    private static (MonoBehaviour, string) Split(string name)
    {
        var parts = name.Split('.');
        // Matches the class by its simple name. A name with no dot throws at parts[1].
        var type = Scene.Components.Keys.FirstOrDefault(t => t.Name == parts[0]) ?? throw new ArgumentException("unknown class " + parts[0]);
        return (Scene.Components[type], parts[1]);
    }

    /// <summary>A field or property, or one element of an array field, written as Class.field or Class.field[i].</summary>
    private class Place
    {
        public Func<object> read;
        public Action<object> write;
        public Type type;
        /// <summary>
        /// -1 means the whole member; any other value is an element index.
        /// </summary>
        public int index = -1;

        public object Get()
        {
            var value = read();
            return index < 0 ? value : ((Array)value).GetValue(index);
        }

        public void Put(object value)
        {
            // An element is written into the array the member already holds, so the member keeps
            // the same array.
            if (index < 0) write(value);
            else ((Array)read()).SetValue(value, index);
        }

        /// <summary>
        /// An indexed place reports its element type, so that Set converts the value for it.
        /// </summary>
        public Type Type { get { return index < 0 ? type : type.GetElementType(); } }
    }

    private static Place Find(string name)
    {
        var place = new Place();
        int bracket = name.IndexOf('[');
        if (bracket > 0)
        {
            // The index is the text between '[' and the last character, so
            // "Market.marketChangesInt[1]" gives 1.
            place.index = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
            name = name.Substring(0, bracket);
        }
        var (component, member) = Split(name);
        var fieldInfo = component.GetType().GetField(member, Members);
        var property = component.GetType().GetProperty(member, Members);
        // When a field and a property share a name, the field is used.
        if (fieldInfo != null)
        {
            place.read = () => fieldInfo.GetValue(component);
            place.write = value => fieldInfo.SetValue(component, value);
            place.type = fieldInfo.FieldType;
        }
        else if (property != null)
        {
            place.read = () => property.GetValue(component);
            place.write = value => property.SetValue(component, value);
            place.type = property.PropertyType;
        }
        else
        {
            throw new ArgumentException("unknown field " + name);
        }
        return place;
    }

    private static void Set(Place place, string value)
    {
        // UI elements keep their object and have their visible state changed. Any other value is
        // replaced by the text converted to Place.Type.
        switch (place.Get())
        {
            case Text text: text.text = value; break;
            case Toggle toggle: toggle.isOn = bool.Parse(value); break;
            case Slider slider: slider.value = float.Parse(value, CultureInfo.InvariantCulture); break;
            default: place.Put(Convert.ChangeType(value, place.Type, CultureInfo.InvariantCulture)); break;
        }
    }

    private static string Show(object value)
    {
        // The order of cases matters: string comes before IEnumerable, or a string would print as
        // spaced characters.
        switch (value)
        {
            case Text text: return text.text;
            case GameObject gameObject: return gameObject.activeSelf ? "shown" : "hidden";
            case Toggle toggle: return toggle.isOn.ToString();
            case Slider slider: return slider.value.ToString(CultureInfo.InvariantCulture);
            case Button button: return button.interactable ? "interactable" : "not interactable";
            case Transform transform: return transform.localPosition.ToString();
            case Image image: return image.sprite == null ? "(no sprite)" : image.sprite.name;
            case string s: return s;
            // Arrays and lists print each element through Show, separated by spaces.
            case IEnumerable items: return string.Join(" ", items.Cast<object>().Select(Show));
            // Numbers print in the invariant culture, so a half prints as 0.5.
            case IFormattable number: return number.ToString(null, CultureInfo.InvariantCulture);
            default: return value == null ? "null" : value.ToString();
        }
    }
}
