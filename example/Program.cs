/*
 * Runs the game without a screen, driven by typed commands. Main fixes the culture, registers the
 * scenes, loads scene 0 and steps one frame so that Start and a first Update run. It then reads
 * one command per line until input ends or quit is typed. Timed commands (wait, fire, button,
 * turn) step their own frames; click, toggle, slide, key and axis only change input or a widget
 * and then share a single Host.Step. A malformed command or number gives the same cannot read
 * message.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's host part: loads the menu, then steps frames and feeds input as the typed commands ask.
/// </summary>
public static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        // Both are set so that numbers printed by plain concatenation, such as the time scale,
        // volume and colors, use the invariant format: the first line covers threads made later,
        // the second this one.
        CultureInfo.DefaultThreadCurrentCulture = Inv;
        CultureInfo.CurrentCulture = Inv;
        Scenes.Register();
        Host.Load(0);
        Host.Step();
        Console.WriteLine("scene " + Host.sceneName + "; commands: wait S, click NAME, toggle NAME on|off, slide NAME V, key NAME, fire S, turn V S, button NAME S, axis NAME V, status, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Only the first word is checked, so quit followed by more words also ends the
            // program.
            if (words[0] == "quit") return;
            try
            {
                // Run returns false when no case matches, which includes a known command with the
                // wrong word count. Num throws FormatException for a bad number, and that gives
                // the same message below.
                if (!Run(words)) Console.WriteLine("cannot read: " + line.Trim());
            }
            catch (FormatException)
            {
                Console.WriteLine("cannot read: " + line.Trim());
            }
        }
    }

    static float Num(string word) { return float.Parse(word, Inv); }

    /// <summary>
    /// Takes the first shown object with that exact name that also carries a T, so a same-named
    /// object without one is skipped. When none is found it prints a notice and returns null, which
    /// callers test before use.
    /// </summary>
    static T Widget<T>(string name) where T : Component
    {
        GameObject go = Host.Active().FirstOrDefault(o => o.name == name && o.GetComponent<T>());
        if (go == null) Console.WriteLine("no " + typeof(T).Name + " named " + name + " is shown");
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// The button stays held for every frame of the run and is released afterward. For example,
    /// fire 0.5 holds Fire for 0.5 / 0.02 = 25 frames.
    /// </summary>
    static void Hold(string button, float seconds)
    {
        Host.HoldButton(button, true);
        Host.Run(seconds);
        Host.HoldButton(button, false);
    }

    /// <summary>
    /// Cases that return directly have already stepped the frames they need, or none for status.
    /// Cases that break fall through to one Step, even when the widget was not found.
    /// </summary>
    static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "wait" when w.Length == 2: Host.Run(Num(w[1])); return true;
            case "click" when w.Length == 2: Widget<UIButton>(w[1])?.Click(); break;
            case "toggle" when w.Length == 3 && (w[2] == "on" || w[2] == "off"):
                UIToggle toggle = Widget<UIToggle>(w[1]);
                if (toggle) toggle.value = w[2] == "on";
                break;
            case "slide" when w.Length == 3:
                // The number is parsed before the lookup, so a bad value ends as cannot read with
                // no widget notice and no frame stepped.
                float value = Num(w[2]);
                UISlider slider = Widget<UISlider>(w[1]);
                if (slider) slider.value = value;
                break;
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key): Host.PressKey(key); break;
            case "fire" when w.Length == 2: Hold("Fire", Num(w[1])); return true;
            case "button" when w.Length == 3: Hold(w[1], Num(w[2])); return true;
            case "turn" when w.Length == 3:
                Host.SetAxis("Joystick", Num(w[1]));
                Host.Run(Num(w[2]));
                // The axis goes back to 0 after the run so turning stops; the axis command instead
                // leaves its value in place.
                Host.SetAxis("Joystick", 0f);
                return true;
            case "axis" when w.Length == 3: Host.SetAxis(w[1], Num(w[2])); break;
            case "status" when w.Length == 1: Status(); return true;
            default: return false;
        }
        Host.Step();
        return true;
    }

    static void Status()
    {
        GameObject[] shown = Host.Active().ToArray();
        Console.WriteLine("scene " + Host.sceneName + ", time " + Time.time.ToString("F1", Inv) + " s, time scale " + Time.timeScale + ", volume " + AudioListener.volume);
        Console.WriteLine("  labels: " + string.Join(", ", shown.Select(o => o.GetComponent<UILabel>()).Where(l => l && l.alpha > 0).Select(l => l.name + " \"" + l.text + "\"")));
        Console.WriteLine("  bars: " + string.Join(", ", shown.Select(o => o.GetComponent<UIProgressBar>()).Where(b => b).Select(b => b.name + " " + b.value.ToString("F2", Inv))));
        Console.WriteLine("  sprites: " + string.Join(", ", shown.Select(o => o.GetComponent<UISprite>()).Where(s => s).Select(s => s.name + " " + s.color)));
        Console.WriteLine("  toggles: " + string.Join(", ", shown.Select(o => o.GetComponent<UIToggle>()).Where(t => t).Select(t => t.name + (t.value ? " on" : " off"))));
        Console.WriteLine("  shown: " + string.Join(", ", shown.Where(o => o.name.EndsWith("Panel") || o.name.EndsWith("Dialog") || o.name == "Blood" || o.name.StartsWith("AmmoIcon")).Select(o => o.name)));
        Console.WriteLine("  buttons: " + string.Join(", ", shown.Where(o => o.GetComponent<UIButton>()).Select(o => o.name)));
        foreach (AdmobScript ad in shown.Select(o => o.GetComponent<AdmobScript>()).Where(a => a))
            Console.WriteLine("  " + ad.name + ": banner " + (ad.bannerShown ? "shown" : "hidden") + ", interstitials shown " + ad.interstitialsShown);
        GameObject player = GameObject.FindWithTag("Player");
        if (player == null) return;
        if (player.GetComponent<PlayerController>())
            Console.WriteLine("  player: HP " + PlayerController.healthPoint + ", ammo " + string.Join("/", PlayerController.ammo) + ", weapon " + PlayerController.currentAmmo + ", facing " + Heading(player.transform.forward).ToString("F0", Inv) + " deg");
        // Only root objects count, so the TankTurret child, which also carries the Tank tag, is
        // not listed as a second tank.
        foreach (GameObject unit in shown.Where(o => o.transform.parent == null && new[] { "Tank", "Truck", "Soldier", "Aircraft" }.Contains(o.tag)))
        {
            Vector3 d = unit.transform.position - player.transform.position;
            float bearing = Heading(d) - Heading(player.transform.forward);
            // Folds the difference into -180..180. For example, 270 gives (270 + 540) % 360 - 180
            // = -90, meaning 90 degrees to the left.
            bearing = (bearing + 540f) % 360f - 180f;
            Console.WriteLine("  " + unit.tag + " " + unit.name + ": " + d.magnitude.ToString("F1", Inv) + " m, bearing " + bearing.ToString("F0", Inv) + " deg, HP " + unit.GetComponent<DamageManager>().HP);
        }
    }

    /// <summary>
    /// Gives degrees clockwise from +z as seen from above: (0,0,1) gives 0, (1,0,0) gives 90,
    /// (0,0,-1) gives 180 and (-1,0,0) gives -90.
    /// </summary>
    static float Heading(Vector3 v) { return (float)(Math.Atan2(v.x, v.z) * 180.0 / Math.PI); }
}
