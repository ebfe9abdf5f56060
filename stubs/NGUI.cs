// Stand-in for the NGUI widgets: labels, sprites, progress bars and sliders, toggles and buttons with their wired handlers.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Handlers
{
    public static void Fire<T>(ref T current, T sender, List<Action> handlers)
    {
        T previous = current;
        current = sender;
        foreach (Action handler in handlers.ToArray()) handler();
        current = previous;
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<Action> onChange = new List<Action>();
    float barValue;

    public float value
    {
        get { return barValue; }
        set
        {
            float v = Math.Clamp(value, 0f, 1f);
            if (v == barValue) return;
            barValue = v;
            Handlers.Fire(ref current, this, onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public List<Action> onChange = new List<Action>();
    bool state;

    public bool value
    {
        get { return state; }
        set
        {
            if (value == state) return;
            state = value;
            Handlers.Fire(ref current, this, onChange);
        }
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<Action> onClick = new List<Action>();

    public void Click()
    {
        // The handlers run even when the button or its object is disabled, unlike NGUI's UIButton,
        // which ignores clicks while it is not enabled.
        Handlers.Fire(ref current, this, onClick);
    }
}
