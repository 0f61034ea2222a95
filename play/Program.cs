// The start: runs the game's scenes from typed commands at 60 frames a second and prints what the
// screen shows (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float Frame = 1f / 60;
    static double clock;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Stage.Register();
        Host.Start(args.Length > 0 ? args[0] : "Branding");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try {
                Run(words);
                Console.WriteLine(Status());
            } catch (Exception e) {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0]) {
            case "wait": Wait(Num(w[1])); break;
            case "hold": Input.SetKey(Key(w[1]), true); Wait(Num(w[2])); Input.SetKey(Key(w[1]), false); break;
            case "press": Input.SetKey(Key(w[1]), true); Wait(Frame); Input.SetKey(Key(w[1]), false); break;
            case "mouse": Input.mousePosition = new Vector3(Num(w[1]), Num(w[2]), 0); break;
            case "click":
                Input.mousePosition = new Vector3(Num(w[1]), Num(w[2]), 0);
                Input.SetMouseButton(true); Wait(Frame); Input.SetMouseButton(false);
                break;
            case "button": Click(Find(w[1])); break;
            case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Num(w[3]) : null); break;
            case "screen": Screen.width = (int)Num(w[1]); Screen.height = (int)Num(w[2]); break;
            case "look": Look(Find(w[1])); break;
            default: throw new Exception("unknown command: " + w[0] + " (wait, hold, press, mouse, click, button, send, screen, look)");
        }
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    static KeyCode Key(string s) { return Enum.Parse<KeyCode>(s, true); }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new Exception("no object " + name);
        return go;
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) {
            Host.Frame(Frame);
            clock += Frame;
        }
    }

    /// <summary>
    /// As Unity's event system: a button takes a click only while the Canvas that holds it is on.
    /// </summary>
    static void Click(GameObject go)
    {
        Canvas canvas = null;
        for (Transform t = go.transform; t != null && canvas == null; t = t.parent) canvas = t.GetComponent<Canvas>();
        if (canvas == null || !canvas.enabled) throw new Exception(go.name + " is not on screen");
        go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    static string Alpha(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? "gone" : Show(go.GetComponent<CanvasGroup>().alpha);
    }

    static string Status()
    {
        string s = "t=" + clock.ToString("0.00") + " " + SceneManager.GetActiveScene().name + " loader=" + Alpha("Loader")
            + " menu=" + Alpha("MainMenu") + " ui=" + Alpha("UI") + " pause=" + Alpha("Pause") + " over=" + Alpha("GameOver")
            + " timeScale=" + Show(Time.timeScale) + " started=" + GD.isStarted + " paused=" + GD.isPaused + " gameOver=" + GD.isGameOver
            + " mana=" + GD.mana + " cursor=" + (Cursor.visible ? "shown" : "hidden");
        GameObject camera = GameObject.Find("Camera");
        if (camera != null) s += " cam=" + Show(camera.transform.position.x);
        GameObject zones = GameObject.Find("Zones");
        if (zones == null || zones.GetComponent<ZoneManager>().zones == null) return s;
        foreach (LevelZone zone in zones.GetComponent<ZoneManager>().zones) {
            s += " | " + zone.name + " crystal=" + Show(zone.crystal.health);
            foreach (Enemy e in zone.GetComponentsInChildren<Enemy>()) s += " " + e.name.Replace("(Clone)", "") + "[" + Show(e.health) + "]" + Pixel(e.transform.position, camera);
        }
        return s;
    }

    static string Pixel(Vector3 p, GameObject camera)
    {
        float unit = camera.GetComponent<Camera>().orthographicSize * 2 / Screen.height;
        Vector3 c = camera.transform.position;
        return "(" + Math.Round(Screen.width / 2f + (p.x - c.x) / unit) + "," + Math.Round(Screen.height / 2f + (p.y - c.y) / unit) + ")";
    }

    static void Look(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine(go.name + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
        foreach (Component c in go.transform.GetComponentsInChildren<Component>().Where(c => c.gameObject == go && c.GetType() != typeof(Transform))) {
            string line = "  " + c.GetType().Name + ":";
            for (Type type = c.GetType(); type != typeof(Component) && type != typeof(Transform); type = type.BaseType) {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
                    line += " " + f.Name + "=" + Show(f.GetValue(c));
                }
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
                    if (!p.PropertyType.IsNested && p.Name != "material") line += " " + p.Name + "=" + Show(p.GetValue(c));
                }
            }
            Console.WriteLine(line);
        }
    }

    static string Show(object v)
    {
        switch (v) {
            case null: return "null";
            case float f: return f.ToString("0.###");
            case UnityEngine.Object o when !(o is Material || o is Sprite || o is AudioClip): return o.name;
            case IList list: return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
            default: return v.ToString();
        }
    }
}
