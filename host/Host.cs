// The start: registers the scenes in build order, loads scene 0, runs its first frame and reads
// commands, one a line, from standard input until it ends (click, type, key, drag, move, wait, show).
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line, Console.Out);
    }

    public static void Boot()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
    }

    public static GameObject Find(string name) =>
        Engine.Objects.Where(o => o.name == name || Path(o.transform) == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault();

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A name may hold spaces ("Obi Rope"): show takes the rest of the line, move all but X Y Z.
        string name = words[0] == "show" ? string.Join(" ", words.Skip(1)) : words[0] == "move" ? string.Join(" ", words.Skip(1).SkipLast(3)) : words.ElementAtOrDefault(1);
        GameObject target = name == null ? null : Find(name);
        int loads = Engine.Loads;
        switch (words[0])
        {
            case "click":
                Button button = target == null ? null : target.GetComponent<Button>();
                if (button == null) output.WriteLine("no button " + words[1]);
                else if (!target.activeInHierarchy) output.WriteLine(words[1] + " is hidden");
                else if (!button.interactable) output.WriteLine(words[1] + " is not interactable");
                else
                {
                    EventSystem.current.SetSelectedGameObject(target);
                    button.onClick.Invoke();
                    Engine.Frame();
                }
                break;
            case "type":
                InputField field = target == null ? null : target.GetComponent<InputField>();
                if (field == null) output.WriteLine("no input field " + words[1]);
                else { field.text = string.Join(" ", words.Skip(2)); Engine.Frame(); }
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame();
                break;
            case "drag":
                Vector2[] points = words.Skip(1).Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0]), float.Parse(p[1]))).ToArray();
                Engine.Mouse(EventType.MouseDown, points[0]);
                Engine.Frame();
                foreach (Vector2 p in points.Skip(1)) { Engine.Mouse(EventType.MouseDrag, p); Engine.Frame(); }
                Engine.Mouse(EventType.MouseUp, points[points.Length - 1]);
                Engine.Frame();
                break;
            case "move":
                if (target == null) output.WriteLine("no object " + name);
                else { target.transform.position = new Vector3(float.Parse(words[^3]), float.Parse(words[^2]), float.Parse(words[^1])); Engine.Frame(); }
                break;
            case "wait":
                var clock = Stopwatch.StartNew();
                int frames = (int)Math.Round(double.Parse(words[1]) * 60);
                for (int i = 1; i <= frames; i++)
                {
                    Engine.Frame();
                    int ahead = (int)(i * 1000 / 60.0 - clock.ElapsedMilliseconds);
                    if (ahead > 0) Thread.Sleep(ahead);
                }
                break;
            case "show":
                if (words.Length == 1) ShowScreen(output);
                else if (target == null) output.WriteLine("no object " + name);
                else ShowObject(target, output);
                break;
            default:
                output.WriteLine("commands: click NAME, type NAME TEXT, key KEY, drag X,Y X,Y ..., move NAME X Y Z, wait SECONDS, show [NAME]");
                break;
        }
        // A scene loaded at the end of the last frame is shown after its first frame, as a player sees it.
        if (Engine.Loads != loads) Engine.Frame();
        output.Flush();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    static void ShowScreen(TextWriter output)
    {
        Scene scene = SceneManager.GetActiveScene();
        output.WriteLine("scene " + scene.buildIndex + " (" + scene.name + ")");
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string state = "";
            if (go.GetComponent<Text>() is Text text && text.enabled) state += " text=\"" + text.text + "\"";
            if (go.GetComponent<InputField>() is InputField field) state += " input=\"" + field.text + "\"";
            if (go.GetComponent<Image>() is Image image && image.enabled) state += " sprite=" + (image.sprite == null ? "none" : image.sprite.name);
            if (go.GetComponent<Button>() is Button button) state += button.interactable ? " [button]" : " [button, not interactable]";
            if (state != "") output.WriteLine(Path(go.transform) + state);
        }
    }

    static void ShowObject(GameObject go, TextWriter output)
    {
        output.WriteLine(Path(go.transform) + " position=" + go.transform.position + " scale=" + go.transform.localScale + " rotation=" + go.transform.eulerAngles + " active=" + go.activeInHierarchy
            + " children=[" + string.Join(", ", go.transform.Cast<Transform>().Select(t => t.name)) + "]");
        foreach (Component c in go.GetComponents<Component>())
        {
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Transform));
            output.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Describe(f.GetValue(c)))));
        }
    }

    static string Describe(object value) => value switch
    {
        null => "null",
        string s => "\"" + s + "\"",
        UnityEngine.Object o => o ? o.name : "null",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]",
        _ => value.ToString(),
    };
}
