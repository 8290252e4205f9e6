// The host's part of the engine: starts the game at a scene, runs the frames and carries out the
// typed commands (README lists them). The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from text lines. Start clears the static state left by an earlier run, points
/// the save folder at dataFolder, registers the scenes, and loads the first scene with one frame.
/// Execute then parses one command per line, acts on active objects found by name through Active
/// (or on the board through Board), and advances a frame. Show renders the screen as text by
/// walking the active object trees through Tree and Describe. It empties the played-sound list each
/// time, so each report covers only sounds since the previous Show.
/// </summary>
public static class Host
{
    /// <summary>A new start of the player, keeping saves and prefs in dataFolder.</summary>
    public static void Start(string dataFolder, string scene = "Splash")
    {
        // Engine, profile, user and sound state are static, so they are cleared here. A second
        // Start in the same process, as the tests do, then begins with nothing left from the last
        // run.
        Engine.Reset();
        PlayerProfile.control = null;
        CurrentUser.main = null;
        SoundManager.music = null;
        SoundManager.musicPaused = false;
        SoundManager.uiSoundsPlayed.Clear();
        SoundManager.globalMusicVolume = SoundManager.globalUISoundsVolume = 1;
        // GetFullPath resolves a relative dataFolder against the caller's working folder, so it
        // must run before the working folder changes two lines below; "save" becomes a save folder
        // under the folder the player was started in.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        // The game reads its data folder from the working folder, as a built player does.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Scenes.Register();
        Engine.LoadScene(scene);
        // One frame after loading lets the first scene run before any command arrives.
        Engine.Frame();
    }

    /// <summary>Carries out one command; returns what it prints.</summary>
    public static string Execute(string line)
    {
        // Splits off only the command word; the remainder stays whole in words[1], so "type" can
        // keep the spaces inside typed text.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and advance no frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return string.Empty;
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        // A command given too few words fails on args[n] with an exception for the caller to
        // report.
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Engine.StartPending();
        switch (words[0])
        {
            // An optional second word picks the nth match counted from 1, so "click Slot1Button 2"
            // clicks the second active Slot1Button.
            case "click": Click(Active(args[0], args.Length > 1 ? int.Parse(args[1]) : 1)); break;
            // Takes the text after the object name from rest, not from args, so "type InputName
            // Ann  Lee" sets the field to "Ann  Lee" with both spaces kept.
            case "type": Active(args[0]).GetComponent<InputField>().text = rest.Substring(args[0].Length).Trim(); break;
            case "set": Active(args[0]).GetComponent<Slider>().value = Number(args[1]); break;
            case "key": Engine.Press(Input.KeyNamed(args[0])); break;
            // hold and wait return early: Engine.Run gets the seconds, and the single Frame after
            // the switch is skipped.
            case "hold": Engine.Hold(Input.KeyNamed(args[0]), Number(args[1])); Engine.Run(Number(args[1])); return string.Empty;
            case "wait": Engine.Run(Number(args[0])); return string.Empty;
            case "focus": Application.isFocused = args[0] == "on"; break;
            case "show": return Show(rest);
            // Takes a name, then an optional count that defaults to 1 and a third value that
            // defaults to 0, passed to Clear in that order.
            case "clear": Board().Clear(args[0], args.Length > 1 ? int.Parse(args[1]) : 1, args.Length > 2 ? int.Parse(args[2]) : 0); break;
            case "score": Board().Score(int.Parse(args[0])); break;
            case "use": Board().Use(args[0]); break;
            case "end": Board().End(); break;
            // Sends OnTriggerEnter with a new, blank Collider as the other party, so the named
            // object's scripts react as if something entered it.
            case "touch": Active(args[0]).SendMessage("OnTriggerEnter", new Collider()); break;
            // An unknown word returns its message without the frame a known command gets.
            default: return "unknown command: " + words[0] + "\n";
        }
        // Every command that breaks out of the switch gets exactly one frame, so its effects
        // appear in the next Show.
        Engine.Frame();
        return string.Empty;
    }

    /// <summary>
    /// Invariant culture keeps "0.5" parsing the same on machines whose locale uses a comma.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>The nth active object of that name.</summary>
    public static GameObject Active(string name, int nth = 1)
    {
        // Follows Engine.Objects order and skips inactive objects. An nth of 0 or less gives a
        // negative index, which ElementAtOrDefault turns into null, so it throws like a missing
        // name.
        GameObject found = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ElementAtOrDefault(nth - 1);
        if (found == null) throw new ArgumentException("nothing active is named " + name);
        return found;
    }

    static void Click(GameObject target)
    {
        // A Button is checked first, so an object with both is clicked as a button. A toggle in a
        // group is only ever set on, like a radio button; a toggle without a group flips, so on
        // becomes off.
        Button button = target.GetComponent<Button>();
        Toggle toggle = target.GetComponent<Toggle>();
        if (button != null) button.onClick.Invoke();
        else if (toggle != null) toggle.isOn = toggle.group != null || !toggle.isOn;
        else throw new ArgumentException(target.name + " is not a button or a toggle");
    }

    static Match3Board Board()
    {
        // Among the registered scenes only Game builds a Match3Board, so board commands throw
        // anywhere else.
        Match3Board board = UnityEngine.Object.FindObjectOfType<Match3Board>();
        if (board == null) throw new InvalidOperationException("there is no board in this scene");
        return board;
    }

    /// <summary>The screen: scene, window, music and sounds, then the active objects (under name)
    /// with what they show, then what OnGUI drew.</summary>
    public static string Show(string name = "")
    {
        StringBuilder text = new StringBuilder();
        text.Append("scene " + Engine.ActiveScene + " | window " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed"));
        if (SoundManager.music != null)
            text.Append(" | music " + SoundManager.music.name + " at " + SoundManager.musicVolume + " (global " + SoundManager.globalMusicVolume + ")" + (SoundManager.musicPaused ? " paused" : ""));
        if (Cursor.lockState == CursorLockMode.Locked) text.Append(" | cursor locked");
        text.AppendLine();
        if (SoundManager.uiSoundsPlayed.Count > 0) text.AppendLine("sounds played: " + string.Join(", ", SoundManager.uiSoundsPlayed));
        // Cleared after printing, so the next Show lists only sounds played since this one.
        SoundManager.uiSoundsPlayed.Clear();
        // With no name, every active root is printed with its active subtree. With a name, only
        // the first active match is printed, and a missing name throws from Active.
        IEnumerable<GameObject> roots = string.IsNullOrEmpty(name) ? Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy) : new[] { Active(name) };
        foreach (GameObject root in roots) Tree(root, 0, text);
        foreach (string drawn in Engine.Drawn) text.AppendLine("drawn: " + drawn);
        return text.ToString();
    }

    static void Tree(GameObject go, int depth, StringBuilder text)
    {
        // Each level of depth indents two spaces, so depth 2 puts four spaces before the name.
        text.Append(new string(' ', depth * 2)).Append(go.name).AppendLine(Describe(go));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // Inactive children are skipped together with their whole subtrees.
            if (child.activeInHierarchy) Tree(child, depth + 1, text);
        }
    }

    static string Describe(GameObject go)
    {
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            // Each component takes only the first case that fits, so order matters. A component
            // that fits none, such as an enabled Image or a RectTransform at anchored position
            // zero, adds nothing.
            switch (c)
            {
                case Text t: parts.Add("\"" + t.text + "\""); break;
                case Button _: parts.Add("[button]"); break;
                case Toggle t: parts.Add(t.isOn ? "[on]" : "[off]"); break;
                case Slider s: parts.Add("[" + s.value.ToString(CultureInfo.InvariantCulture) + "]"); break;
                case InputField f: parts.Add(f.isFocused ? "[field, focused]" : "[field]"); break;
                case Image i when !i.enabled: parts.Add("(image hidden)"); break;
                case Animation a when a.playing != null: parts.Add("playing " + a.playing); break;
                // Prints each float parameter with at most two decimals: 0.5 prints as 0.5, 1 as
                // 1, and 0.333 as 0.33.
                case Animator a: parts.AddRange(a.Floats.Select(p => p.Key + " " + p.Value.ToString("0.##", CultureInfo.InvariantCulture))); break;
                case SWS.splineMove m when m.tween != null: parts.Add(m.tween.IsPlaying() ? "moving" : "stopped"); break;
                case SWS.navMove n: parts.Add(n.stopped ? "stopped" : "walking"); break;
                case UnityEngine.AI.NavMeshAgent a when !a.enabled: parts.Add("agent off"); break;
                case Collider col: parts.Add(col.isTrigger ? "trigger" : "solid"); break;
                case Rigidbody r: parts.Add("velocity " + r.velocity); break;
                case TDTK.CameraControl cam: parts.Add(cam.scrollCursorOnEdge ? "camera free" : "camera locked"); break;
                case RectTransform r when r.anchoredPosition.x != 0 || r.anchoredPosition.y != 0: parts.Add("on screen at " + r.anchoredPosition); break;
                case Transform t when !(t is RectTransform):
                    if (t.position.magnitude > 0) parts.Add("at " + t.position);
                    if (t.localEulerAngles.magnitude > 0) parts.Add("turned " + t.localEulerAngles);
                    break;
            }
        }
        // A non-empty result starts with a space so it follows the object's name on the same line.
        return parts.Count == 0 ? string.Empty : " " + string.Join(" ", parts);
    }
}
