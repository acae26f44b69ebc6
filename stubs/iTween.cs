// Stand-in for iTween, the third-party tween script: MoveTo, ScaleTo, RotateTo (about z) and
// ValueTo over game time, with isLocal, easetype, looptype, onupdate and oncomplete (sent as
// messages, oncomplete at the end of each loop). As in iTween, a tween is a component on its
// object: it runs while the object is active, and a new tween of a kind replaces the old one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutBack }

    public enum LoopType { none, loop, pingPong }

    private string _kind;
    private Hashtable _args;
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;
    private bool _reverse;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            // An odd number of arguments fails here on the missing value. iTween's Hash instead
            // logs an error and returns null.
            hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        }

        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old._kind == kind)
            {
                Destroy(old);
            }
        }

        var tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween._from = tween.Read();

        switch (kind)
        {
            case "value":
                tween._from = new Vector3(Convert.ToSingle(args["from"]), 0f);
                tween._to = new Vector3(Convert.ToSingle(args["to"]), 0f);
                break;
            case "scale":
                tween._to = (Vector3)args["scale"];
                break;
            default:
                tween._to = new Vector3(Axis(args, "x", tween._from.x), Axis(args, "y", tween._from.y), Axis(args, "z", tween._from.z));
                break;
        }
    }

    private static float Axis(Hashtable args, string axis, float current)
    {
        return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : current;
    }

    private bool IsLocal
    {
        get { return _args.ContainsKey("islocal") && (bool)_args["islocal"]; }
    }

    private Vector3 Read()
    {
        switch (_kind)
        {
            case "move":
                return IsLocal ? transform.localPosition : transform.position;
            case "scale":
                return transform.localScale;
            case "rotate":
                Quaternion q = IsLocal ? transform.localRotation : transform.rotation;
                float z = (float)(Math.Atan2(q.z, q.w) * 360.0 / Math.PI);
                return new Vector3(0f, 0f, z > 180f ? z - 360f : z);
            default:
                return _from;
        }
    }

    private void Write(Vector3 value)
    {
        switch (_kind)
        {
            case "move":
                if (IsLocal)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
                break;
            case "scale":
                transform.localScale = value;
                break;
            case "rotate":
                // Only the z angle is tweened, and x and y are set to zero. iTween's RotateTo
                // tweens all three axes and keeps any axis not given at its current angle.
                Quaternion rotation = Quaternion.Euler(new Vector3(0f, 0f, value.z));
                if (IsLocal)
                {
                    transform.localRotation = rotation;
                }
                else
                {
                    transform.rotation = rotation;
                }
                break;
            default:
                Send("onupdate", value.x);
                break;
        }
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        float t = _time <= 0f ? 1f : Mathf.Clamp(_elapsed / _time, 0f, 1f);
        Write(Vector3.Lerp(_reverse ? _to : _from, _reverse ? _from : _to, Ease(t)));

        if (t >= 1f)
        {
            var loop = _args.ContainsKey("looptype") ? (LoopType)_args["looptype"] : LoopType.none;
            _elapsed = 0f;
            _reverse = loop == LoopType.pingPong && !_reverse;
            if (loop == LoopType.none)
            {
                Destroy(this);
            }

            Send("oncomplete", null);
        }
    }

    private float Ease(float t)
    {
        var ease = _args.ContainsKey("easetype") ? (EaseType)_args["easetype"] : EaseType.linear;
        switch (ease)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeOutBack:
                float s = 1.70158f;
                return 1f + (s + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + s * (t - 1f) * (t - 1f);
            default:
                return t;
        }
    }

    private void Send(string callback, object value)
    {
        if (_args.ContainsKey(callback))
        {
            var target = _args.ContainsKey(callback + "target") ? (GameObject)_args[callback + "target"] : gameObject;
            target.SendMessage((string)_args[callback], value);
        }
    }
}
