// The host: does Unity's part for the game's scripts. It registers the scenes, runs frames and
// turns typed commands (one a line, on standard input) into taps, keys, touches and physics events.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Runs a line-based session. The first argument picks the starting scene, and "Init" is used
    /// when none is given. Each input line is echoed with "&gt; " before its output, so the
    /// transcript pairs each command with its reply. The loop stops at end of input, on "quit", or
    /// once Engine.QuitRequested is set. An exception from a command, such as a missing argument or
    /// an unknown path, is printed as "error: " plus its message, and the next line is then read.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Init");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (line.Trim() == "quit") break;
            try { Console.Write(Do(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Registers the scenes and loads the first one.</summary>
    public static void Start(string scene)
    {
        // Register removes Landed from Engine.SceneLoaded before adding it, so calling Start twice
        // still leaves one Landed subscription.
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>Carries out one command; returns what it has to say.</summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so "click  Start   OnClick" still gives three tokens, and a
        // blank line returns "". Arguments are positional, and a missing one throws
        // IndexOutOfRangeException, which Main prints as an error line.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        switch (a[0])
        {
            case "load": SceneManager.LoadScene(a[1]); return "";
            case "frames":
                // The count is parsed again on every pass. The loop ends early when a frame
                // requests quit, so "frames 100" runs at most 100 frames.
                for (int i = 0; i < int.Parse(a[1]) && !Engine.QuitRequested; i++) Engine.Frame();
                return "";
            // The button must be shown, and a disabled UIButton gets a message instead of a call.
            // A button listed in Scenes.Targets has the method named by the third token sent to
            // its target through Engine.Send. Any other button uses SendMessageUpwards from the
            // button itself. A false result from either route produces the "nothing at ... handles
            // ..." line.
            case "click":
                GameObject button = Shown(a[1]);
                UIButton b = button.GetComponent<UIButton>();
                if (b != null && !b.isEnabled) return a[1] + " is disabled\n";
                GameObject target;
                bool handled = Scenes.Targets.TryGetValue(button, out target) ? Engine.Send(target, a[2], null) : button.SendMessageUpwards(a[2]);
                return handled ? "" : "nothing at " + a[1] + " handles " + a[2] + "\n";
            // press and release send OnPress to the object alone, with true for down and false for
            // up.
            case "press": Shown(a[1]).SendMessage("OnPress", true); return "";
            case "release": Shown(a[1]).SendMessage("OnPress", false); return "";
            // The key name is parsed case-insensitively, so "key escape" and "key Escape" both
            // give KeyCode.Escape.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); return "";
            // Coordinates go through Number, so "1.5" parses the same in every locale.
            case "touch": Input.Tap(new Vector2(Number(a[1]), Number(a[2]))); return "";
            case "drag": Input.Drag(new Vector2(Number(a[1]), Number(a[2]))); return "";
            case "pause": Engine.SendToAll("OnApplicationPause", true); return "";
            case "resume": Engine.SendToAll("OnApplicationPause", false); return "";
            // Sets the velocity of the object's Rigidbody2D. An optional fifth token also sets
            // angular velocity; for example "body Truck/Body 3 0 90" gives velocity (3, 0) and
            // angular velocity 90.
            case "body":
                Rigidbody2D body = Shown(a[1]).GetComponent<Rigidbody2D>();
                body.velocity = new Vector2(Number(a[2]), Number(a[3]));
                if (a.Length > 4) body.angularVelocity = Number(a[4]);
                return "";
            // hit and leave wrap the second object's Collider2D in a Collision2D, while enter
            // passes the Collider2D itself. Both objects must be shown.
            case "hit": Shown(a[1]).SendMessage("OnCollisionEnter2D", Contact(a[2])); return "";
            case "leave": Shown(a[1]).SendMessage("OnCollisionExit2D", Contact(a[2])); return "";
            case "enter": Shown(a[1]).SendMessage("OnTriggerEnter2D", Shown(a[2]).GetComponent<Collider2D>()); return "";
            case "show": return Show(a.Length > 1 ? Shown(a[1]) : null);
            default: return "unknown command " + a[0] + "\n";
        }
    }

    /// <summary>
    /// Uses the invariant culture, so the decimal separator is '.' whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Only the collider is filled in; every other Collision2D member keeps its default.
    /// </summary>
    static Collision2D Contact(string path) { return new Collision2D { collider = Shown(path).GetComponent<Collider2D>() }; }

    /// <summary>The object at a path of names joined by '/', where "#N" is the N-th child; a root name picks the newest.</summary>
    public static GameObject Find(string path)
    {
        // The first segment picks the last root with that name in Engine.Roots() order. "#N" takes
        // the zero-based child N, so "MenuController/#1" is the second child; other segments use
        // Transform.Find by name. Once a step finds nothing, the loop stops and null is returned.
        string[] parts = path.Split('/');
        GameObject go = Engine.Roots().LastOrDefault(r => r.name == parts[0]);
        foreach (string part in parts.Skip(1))
        {
            if (go == null) break;
            Transform t = part.StartsWith("#") ? go.transform.GetChild(int.Parse(part.Substring(1))) : go.transform.Find(part);
            go = t == null ? null : t.gameObject;
        }
        return go;
    }

    /// <summary>
    /// activeInHierarchy is false when the object or any ancestor is inactive, so commands cannot
    /// act on hidden UI.
    /// </summary>
    static GameObject Shown(string path)
    {
        GameObject go = Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        if (!go.activeInHierarchy) throw new ArgumentException(path + " is not shown");
        return go;
    }

    /// <summary>The screen: the active objects with what a player sees of each.</summary>
    public static string Show(GameObject top)
    {
        StringBuilder sb = new StringBuilder();
        // With a top object only its subtree is listed; otherwise every root is listed in
        // Engine.Roots() order.
        foreach (GameObject root in top != null ? new[] { top } : Engine.Roots().ToArray()) Show(root, 0, sb);
        return sb.ToString();
    }

    /// <summary>
    /// An inactive object is skipped together with its whole subtree. Each line is indented two
    /// spaces per level. It holds the name, then what a player would see: label text, sprite fill
    /// (0.33333 prints as "fill=0.333") with the sprite name, toggle state, button state, playing
    /// particles and playing clips.
    /// </summary>
    static void Show(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) sb.Append(" \"" + label.text + "\"");
        UI2DSprite sprite = go.GetComponent<UI2DSprite>();
        if (sprite != null && sprite.enabled) sb.Append(string.Format(CultureInfo.InvariantCulture, " fill={0:0.###}", sprite.fillAmount) + (sprite.sprite2D ? " sprite=" + sprite.sprite2D.name : ""));
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null) sb.Append(toggle.value ? " [on]" : " [off]");
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) sb.Append(button.isEnabled ? " (button)" : " (button, disabled)");
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        if (particles != null && particles.isPlaying) sb.Append(" (playing)");
        foreach (AudioSource source in go.GetComponents<AudioSource>()) if (source.isPlaying) sb.Append(" plays " + source.clip.name);
        Vector3 local = go.transform.localPosition;
        // The test uses the local position, but the printed value is the world position cut to x
        // and y.
        if (local.x != 0 || local.y != 0) sb.Append(" at " + (Vector2)go.transform.position);
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }
}
