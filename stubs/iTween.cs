// A stand-in for the iTween tweening asset, not the asset itself: MoveTo and ScaleTo with the
// options and eases that the scripts use. Each tween is a component on the tweened object that
// the engine stand-in's frame loop updates.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three eases exist in this stub; iTween itself has many more, such as easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutElastic,
        easeOutBounce
    }

    public enum LoopType
    {
        pingPong
    }

    Hashtable args;
    bool scaling;
    double begin;
    bool running;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the position, or with "islocal" the localPosition, toward the "x", "y", "z" given.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    static void Launch(GameObject target, Hashtable args, bool scaling)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scaling = scaling;
        tween.begin = Time.now + Number(args, "delay", 0f);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Value
    {
        get { return scaling ? transform.localScale : args["islocal"] is true ? transform.localPosition : transform.position; }
        set
        {
            if (scaling)
            {
                transform.localScale = value;
            }
            else if (args["islocal"] is true)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    void Update()
    {
        if (Time.now < begin)
        {
            return;
        }
        if (!running)
        {
            running = true;
            from = Value;
        }
        Vector3 to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
        double t = (Time.now - begin) / Number(args, "time", 1f);
        bool pingPong = args["looptype"] is LoopType.pingPong;
        if (pingPong)
        {
            // Forward on even rounds, back on odd ones, with no end.
            int round = (int)t;
            t = round % 2 == 0 ? t - round : 1 - (t - round);
        }
        else if (t >= 1)
        {
            Value = to;
            gameObject.components.Remove(this);
            if (args.ContainsKey("oncomplete"))
            {
                GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
                receiver.SendMessage((string)args["oncomplete"]);
            }
            return;
        }
        // An unset easetype falls back to linear in this stub, whereas iTween's own default is
        // easeOutExpo.
        float k = Ease(args["easetype"] is EaseType ease ? ease : EaseType.linear, (float)t);
        Value = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
    }

    static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeOutElastic)
        {
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
        }
        if (ease == EaseType.easeOutBounce)
        {
            // Four falling arcs, each lower than the last, landing on 1.
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d)
            {
                return n * t * t;
            }
            if (t < 2 / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
        return t;
    }
}
