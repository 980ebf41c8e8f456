// Stand-in for iTween, a tween library that can't be had here: a small working replacement for the
// two tweens the scripts use, MoveTo and ScaleFrom, with linear easing. A tween is a component on
// its object, advanced each frame; a new tween of the same kind replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scaling, local, ignoreTimeScale;
    Vector3 from, to;
    float time, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    // Keys are read without regard to case, as the scripts write "Time" or "isLocal".
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = args["islocal"] is true;
        Begin(target, args, false, isLocal ? target.transform.localPosition : target.transform.position, Point(args));
    }

    // Sets the scale to x, y, z and grows it back to the scale it had.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        target.transform.localScale = Point(args);
        Begin(target, args, true, Point(args), scale);
    }

    static Vector3 Point(Hashtable args) =>
        new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));

    static void Begin(GameObject target, Hashtable args, bool scaling, Vector3 from, Vector3 to)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween running && running.scaling == scaling) Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.local = args["islocal"] is true;
        tween.ignoreTimeScale = args["ignoretimescale"] is true;
        tween.from = from;
        tween.to = to;
        tween.time = Convert.ToSingle(args["time"]);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        if (tween.time <= 0) tween.Update();
    }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = time > 0 ? Math.Min(1f, elapsed / time) : 1f;
        Vector3 v = Vector3.Lerp(from, to, t);
        if (scaling) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
        if (t < 1f) return;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }
}
