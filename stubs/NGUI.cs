// Stand-in for the NGUI widgets: labels, sprites, progress bars and sliders, toggles and buttons with their wired handlers.
using System;
using System.Collections.Generic;
using UnityEngine;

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
            UIProgressBar previous = current;
            current = this;
            foreach (Action handler in onChange.ToArray()) handler();
            current = previous;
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
            UIToggle previous = current;
            current = this;
            foreach (Action handler in onChange.ToArray()) handler();
            current = previous;
        }
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<Action> onClick = new List<Action>();

    public void Click()
    {
        UIButton previous = current;
        current = this;
        foreach (Action handler in onClick.ToArray()) handler();
        current = previous;
    }
}
