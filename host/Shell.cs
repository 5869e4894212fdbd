// The start's typed commands: each line acts as the player would, then runs the frames it needs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns each typed line into what a player would do, then runs frames so the game reacts. A
/// command finds its target by hierarchy path, then either sends it NGUI-style messages (OnPress,
/// OnClick, OnHover), sets a UI value, or changes the Input state, and then runs one or more frames
/// through Engine.RunFrame. Mouse clicks are split over two commands, mousedown and mouseup, which
/// share the object pressed in _pressed. Screen and World only print the current state. Bad input
/// is reported as a line on the output and the command is skipped, never thrown.
/// </summary>
public class Shell
{
    readonly TextWriter _out;
    /// <summary>
    /// Set by mousedown to whatever lay under the mouse. Mouseup releases that object even if the
    /// mouse has moved, then clears it, so a mouseup with no earlier hit sends no messages.
    /// </summary>
    GameObject _pressed;

    public Shell(TextWriter output)
    {
        _out = output;
    }

    public void Execute(string line)
    {
        int hash = line.IndexOf('#');
        // Drops anything after '#' and splits at most once, so "type Menu/Name Ann Lee" yields the
        // command and "Menu/Name Ann Lee", with the text's spaces kept.
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // Converts seconds to whole frames. For example, with a step of 0.02 s, "wait 1" runs
            // 50 frames. An unreadable number runs none.
            case "wait": Frames((int)Math.Round(Number(arg) / Engine.FrameStep)); break;
            // Truncates toward zero, and a zero or negative count runs no frames.
            case "frames": Frames((int)Number(arg)); break;
            case "click": Touch(arg, true, true); break;
            case "hover": Send(arg, "OnHover", true); break;
            case "unhover": Send(arg, "OnHover", false); break;
            case "type": Type(arg); break;
            case "slide": Slide(arg); break;
            case "key": Key(arg, true, true); break;
            case "hold": Key(arg, true, false); break;
            case "release": Key(arg, false, true); break;
            case "mouse": Mouse(arg); break;
            case "mousedown": MouseButton(true); break;
            case "mouseup": MouseButton(false); break;
            // Any argument other than "on" sends false.
            case "focus": Engine.Broadcast("OnApplicationFocus", arg == "on"); Frames(1); break;
            case "screen": Screen(); break;
            case "world": World(); break;
            case "quit": Application.Quit(); break;
            default: _out.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static float Number(string s)
    {
        float f;
        // Invariant culture, so "1.5" parses the same on every machine. Bad text gives 0 instead
        // of throwing.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
    }

    public void Frames(int n)
    {
        // Stops early once a command has asked to quit.
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
            Engine.RunFrame();
    }

    GameObject Find(string path)
    {
        // GameObject.Find only finds active objects, so a hidden target is reported as missing.
        GameObject go = path.Length == 0 ? null : GameObject.Find(path);
        if (go == null)
            _out.WriteLine("no active object: " + path);
        return go;
    }

    void Send(string path, string message, object value)
    {
        GameObject go = Find(path);
        if (go == null)
            return;
        go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        Frames(1);
    }

    /// <summary>NGUI's order for a touch: OnPress(true), then OnPress(false) and OnClick.</summary>
    void Touch(string path, bool press, bool release)
    {
        GameObject go = Find(path);
        if (go == null)
            return;
        if (press)
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (release)
        {
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            // Unity's bool check fails once the object is destroyed, so if the release handler
            // destroys it, OnClick is skipped.
            if (go)
                go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }
        Frames(1);
    }

    void Type(string arg)
    {
        // Splits once into path and text. With no text, an empty value is submitted.
        string[] parts = arg.Split(new[] { ' ' }, 2);
        GameObject go = Find(parts[0]);
        UIInput input = go == null ? null : go.GetComponentInChildren<UIInput>();
        // Find has already reported a missing object, so this line only covers an object that has
        // no input.
        if (go != null && input == null)
            _out.WriteLine("no input at " + parts[0]);
        if (input == null)
            return;
        input.value = parts.Length > 1 ? parts[1] : "";
        input.Submit();
        Frames(1);
    }

    void Slide(string arg)
    {
        string[] parts = arg.Split(' ');
        GameObject go = Find(parts[0]);
        if (go == null)
            return;
        // Clamps the value to 0..1. A missing or bad number sets 0.
        float value = Mathf.Clamp01(Number(parts.Length > 1 ? parts[1] : "0"));
        UIProgressBar bar = go.GetComponentInChildren<UIProgressBar>();
        if (bar == null)
        {
            _out.WriteLine("no slider at " + parts[0]);
            return;
        }
        bar.value = value;
        Frames(1);
    }

    void Key(string name, bool press, bool release)
    {
        KeyCode key;
        // Case-insensitive, so "space" matches KeyCode.Space.
        if (!Enum.TryParse(name, true, out key))
        {
            _out.WriteLine("unknown key: " + name);
            return;
        }
        // "key" spans two frames, pressed then released; "hold" and "release" each take one.
        if (press)
        {
            Input.SetKey(key, true);
            Frames(1);
        }
        if (release)
        {
            Input.SetKey(key, false);
            Frames(1);
        }
    }

    void Mouse(string arg)
    {
        string[] parts = arg.Split(' ');
        // Screen pixels; a missing y becomes 0.
        Input.mousePosition = new Vector3(Number(parts[0]), parts.Length > 1 ? Number(parts[1]) : 0f, 0f);
        Frames(1);
    }

    void MouseButton(bool down)
    {
        // Set alongside the messages so code that polls Input sees the button too.
        Input.SetKey(KeyCode.Mouse0, down);
        if (down)
        {
            _pressed = UnderMouse();
            if (_pressed != null)
                _pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        else if (_pressed != null)
        {
            _pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (_pressed)
                _pressed.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            _pressed = null;
        }
        Frames(1);
    }

    /// <summary>The UI object whose collider lies under the mouse: the camera of greatest depth first, then the nearest.</summary>
    GameObject UnderMouse()
    {
        Vector3 mouse = Input.mousePosition;
        // Only active UICamera cameras are tried, the highest depth first.
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<UICamera>().Select(u => u.GetComponent<Camera>())
            .Where(c => c != null && c.isActiveAndEnabled).OrderByDescending(c => c.depth))
        {
            GameObject best = null;
            float bestDepth = float.MaxValue;
            foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
            {
                // Skips colliders the camera does not draw.
                if (!box.enabled || (cam.cullingMask & (1 << box.gameObject.layer)) == 0)
                    continue;
                Transform t = box.transform;
                // Projects two opposite corners of the box to the screen. Min and max are used
                // because the projection can swap their order.
                Vector3 a = cam.WorldToScreenPoint(t.TransformPoint(box.center - box.size * 0.5f));
                Vector3 b = cam.WorldToScreenPoint(t.TransformPoint(box.center + box.size * 0.5f));
                if (mouse.x < Mathf.Min(a.x, b.x) || mouse.x > Mathf.Max(a.x, b.x) || mouse.y < Mathf.Min(a.y, b.y) || mouse.y > Mathf.Max(a.y, b.y))
                    continue;
                // The lowest world z counts as the nearest.
                float depth = t.position.z;
                if (depth < bestDepth)
                {
                    bestDepth = depth;
                    best = box.gameObject;
                }
            }
            // The first camera with any hit wins, so cameras of lower depth are tried only when
            // nothing above is hit.
            if (best != null)
                return best;
        }
        return null;
    }

    /// <summary>A widget's alpha as NGUI draws it: its own times that of each widget and panel above it.</summary>
    static float Alpha(Transform t)
    {
        float alpha = 1f;
        for (; t != null; t = t.parent)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            UIPanel p = t.GetComponent<UIPanel>();
            // For example, a widget at 0.5 inside a panel at 0.5 gives 0.25.
            alpha *= (w != null ? w.alpha : 1f) * (p != null ? p.alpha : 1f);
        }
        return alpha;
    }

    static bool Visible(GameObject go)
    {
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>())
        {
            if (!cam.isActiveAndEnabled || (cam.cullingMask & (1 << go.layer)) == 0)
                continue;
            Vector3 v = cam.WorldToViewportPoint(go.transform.position);
            // The 1% margin keeps objects exactly on the screen edge counted as visible.
            if (v.x >= -0.01f && v.x <= 1.01f && v.y >= -0.01f && v.y <= 1.01f)
                return true;
        }
        return false;
    }

    /// <summary>Prints the loaded scenes, then each visible active label and button in hierarchy order.</summary>
    public void Screen()
    {
        _out.WriteLine("scenes: " + string.Join(", ", Engine.LoadedScenes));
        foreach (GameObject go in Engine.Live())
            if (go.transform.parent == null)
                ScreenWalk(go);
    }

    void ScreenWalk(GameObject go)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy)
            return;
        if (Visible(go))
        {
            UILabel label = go.GetComponent<UILabel>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            // A UILabel is printed only while enabled and not fully faded. A TextMesh is printed
            // whatever its alpha.
            if (label != null && label.enabled && Alpha(go.transform) > 0f)
                _out.WriteLine("label " + go.Path() + ": " + label.text);
            else if (mesh != null)
                _out.WriteLine("label " + go.Path() + ": " + mesh.text);
            if (go.GetComponent<Button>() != null || go.GetComponent<UIButton>() != null)
                _out.WriteLine("button " + go.Path());
        }
        // Children are walked even when their parent is off camera.
        foreach (Transform child in go.transform)
            ScreenWalk(child.gameObject);
    }

    /// <summary>Prints the play field: players and enemies with health, drops, and the live bullets.</summary>
    public void World()
    {
        foreach (Hitable_Obj h in UnityEngine.Object.FindObjectsOfType<Hitable_Obj>())
            if (h.isActiveAndEnabled)
                _out.WriteLine((h is PlayerBehaviour ? "player " : h is Abstract_Enemy ? "enemy " : "object ") + h.name + " at " + Format(h.transform.position) + " health " + Mathf.CeilToInt(h.g_currentHealth) + "/" + h.g_maxHealth);
        foreach (Drop d in UnityEngine.Object.FindObjectsOfType<Drop>())
            if (d.gameObject.activeInHierarchy)
                _out.WriteLine("drop " + d.name + " at " + Format(d.transform.position));
        // Bullets are only counted, not listed.
        _out.WriteLine("bullets: " + UnityEngine.Object.FindObjectsOfType<Bullet>().Count(b => b.isActiveAndEnabled));
    }

    static string Format(Vector3 v)
    {
        // Only x and y are shown, with two decimals in invariant culture.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", v.x, v.y);
    }
}
