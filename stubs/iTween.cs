// Stand-in for iTween: ValueTo sends an eased value to a method each frame, ShakePosition jiggles an object and puts it back.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }

    Hashtable args;
    float elapsed, duration;
    bool shake;
    Vector3 origin, amount;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        // A missing time converts to 0 here and sends the end value at once, whereas iTween
        // defaults to one second.
        tween.duration = Convert.ToSingle(args["time"]);
        if (tween.duration <= 0f)
        {
            tween.Send(Convert.ToSingle(args["to"]));
            Destroy(tween);
        }
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null || !tween.shake)
        {
            tween = target.AddComponent<iTween>();
            tween.shake = true;
            tween.origin = target.transform.localPosition;
        }
        tween.amount = amount;
        tween.duration = time;
        tween.elapsed = 0f;
    }

    void Send(float value)
    {
        ((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], value);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
        if (shake)
        {
            transform.localPosition = t < 1f ? origin + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) : origin;
        }
        else
        {
            float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
            // A missing easetype gives linear here, whereas iTween defaults to easeOutExpo.
            float eased = args["easetype"] is EaseType ease && ease == EaseType.easeOutExpo ? 1f - (float)Math.Pow(2, -10 * t) : t;
            Send(t < 1f ? from + (to - from) * eased : to);
        }
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}
