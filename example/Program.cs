// The start: does Unity's part for the game. Builds each scene as it loads (Scenes.Build), starts at Cover,
// and reads one command a line from standard input (listed in the README), running three seconds of frames
// after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Runs once at start and after each command that does not throw, on top of the command's own
    /// frames, so "frames 10" runs 10 frames and then 90.
    /// </summary>
    const int ThreeSeconds = 90;
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        // Set before the first LoadScene so that Cover and every later scene are built by
        // Scenes.Build.
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("Cover");
        PlayerLoop.Step(ThreeSeconds);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
                PlayerLoop.Step(ThreeSeconds);
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps an exception thrown by the called method, so the inner
                // message is printed; a failing command skips its three-second step.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string line)
    {
        // Splits into at most two parts: "drag 100 300" gives "drag" and rest "100 300".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        if (words[0] == "screen") Screen();
        else if (words[0] == "frames") PlayerLoop.Step(int.Parse(rest));
        else if (words[0] == "key")
        {
            Input.keysDown.Add(Enum.Parse<KeyCode>(rest));
            PlayerLoop.Step();
        }
        else if (words[0] == "drag")
        {
            // Invariant culture makes "12.5" parse the same on any machine; the first number is
            // the press point and the second the release point.
            var x = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Drag(x[0], x[1]);
        }
        else if (words[0] == "add")
        {
            var go = new GameObject(rest);
            // The object is built inactive, filled, then activated, so Awake and OnEnable see
            // Fill's objects as they would after a scene load.
            go.SetActive(false);
            Scenes.Fill(go.AddComponent(TypeNamed(rest)));
            go.SetActive(true);
        }
        else Tap(words[0], rest);
    }

    /// <summary>Presses the mouse at x = from (on the scene's swipe area), moves it to x = to, and lets go.</summary>
    public static void Drag(float from, float to)
    {
        Input.mousePosition = new Vector3(from, 0, 0);
        Input.mouseDown = true;
        // Called at the press, before any frame runs; null in scenes with no swipe area.
        Scenes.swipePress?.Invoke();
        PlayerLoop.Step();
        Input.mousePosition = new Vector3(to, 0, 0);
        PlayerLoop.Step();
        Input.mouseUp = true;
        PlayerLoop.Step();
    }

    static void Screen()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled)) Console.WriteLine($"  {text.name}: {text.text}");
        foreach (var panel in Object.FindObjectsOfType<UITween>()) Console.WriteLine($"  [{panel.tweenName}] {(panel.isShow ? "shown" : "hidden")}");
    }

    /// <summary>
    /// Searches the game assembly first, then the engine's; the first short-name match wins, and
    /// First throws if there is none.
    /// </summary>
    static Type TypeNamed(string name) =>
        new[] { typeof(Main).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name);

    /// <summary>
    /// Type[#N].member[.member...] [args]: on the Nth (from 0) active object of that type, reads each field or
    /// property in turn, or calls the method with the arguments, and prints what it gives.
    /// </summary>
    static void Tap(string path, string rest)
    {
        var parts = path.Split('.');
        var head = parts[0].Split('#');
        var type = TypeNamed(head[0]);
        // Static whenever the type has any static method named like the first member; then no
        // object is looked up.
        bool isStatic = type.GetMethods(All).Any(m => m.Name == parts[1] && m.IsStatic);
        // "#N" picks the Nth found object, default 0; past the end the command fails with "no
        // active".
        object target = isStatic ? null : Object.FindObjectsOfType(type).ElementAtOrDefault(head.Length > 1 ? int.Parse(head[1]) : 0)
            ?? throw new Exception("no active " + parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            // Members are looked up on the runtime type of the value so far, or on the named type
            // when that value is null.
            var t = target?.GetType() ?? type;
            var methods = t.GetMethods(All).Where(m => m.Name == parts[i]).ToArray();
            // Every method in the chain gets the same rest words; a field is tried before a
            // property of that name.
            if (methods.Length > 0) target = Call(target, methods, rest);
            else target = t.GetField(parts[i], All)?.GetValue(target) ?? t.GetProperty(parts[i], All).GetValue(target);
        }
        if (target != null) Console.WriteLine("= " + target);
    }

    static object Call(object target, MethodInfo[] methods, string rest)
    {
        var words = rest == "" ? new string[0] : rest.Split(' ');
        // Prefers exactly as many parameters as words, then a method whose required and total
        // counts bracket the word count, then any one-parameter method.
        var method = methods.FirstOrDefault(m => m.GetParameters().Length == words.Length)
            ?? methods.FirstOrDefault(m => m.GetParameters().Count(p => !p.IsOptional) <= words.Length && words.Length <= m.GetParameters().Length)
            ?? methods.First(m => m.GetParameters().Length == 1);
        var ps = method.GetParameters();
        // A one-parameter method takes the whole rest, so "Lift the crank" stays one string.
        if (ps.Length == 1 && words.Length > 1) words = new[] { rest };
        return method.Invoke(target, ps.Select((p, i) => i < words.Length ? Arg(words[i], p.ParameterType) : p.DefaultValue).ToArray());
    }

    static object Arg(string word, Type type)
    {
        // A Collider argument is a new object named Other, tagged with the word.
        if (type == typeof(Collider)) return new GameObject("Other") { tag = word }.AddComponent<Collider>();
        if (type == typeof(Transform[])) return word.Split(' ').Select(n => GameObject.Find(n).transform).ToArray();
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }
}
