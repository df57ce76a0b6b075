// Stand-in for iTween, the tweening library: a small replacement for the one tween the scripts use,
// MoveTo along a path at an even pace, and for iTweenPath, the named paths laid out in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none }

    Vector3[] path;
    float time, delay, elapsed;
    bool orientToPath;
    string onComplete;
    GameObject onCompleteTarget;

    // Keys are read without regard to case.
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // Moves target along "path" over "time" seconds after "delay", facing along the path with
    // "orienttopath", then sends "oncomplete" to "oncompletetarget". Linear and without loop.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        var tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.time = Convert.ToSingle(args["time"] ?? 1f);
        tween.delay = Convert.ToSingle(args["delay"] ?? 0f);
        tween.orientToPath = args["orienttopath"] is true;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed - delay >= time - 1e-4f;
        float left = (done ? 1 : Math.Max(0, elapsed - delay) / time) * Enumerable.Range(1, path.Length - 1).Sum(i => (path[i] - path[i - 1]).magnitude);
        for (int i = 1; i < path.Length; i++)
        {
            Vector3 step = path[i] - path[i - 1];
            if (left > step.magnitude && i < path.Length - 1)
            {
                left -= step.magnitude;
                continue;
            }
            transform.position = path[i - 1] + step.normalized * Math.Min(left, step.magnitude);
            if (orientToPath && step.magnitude > 0) transform.rotation = Quaternion.LookRotation(step);
            break;
        }
        if (!done) return;
        DestroyImmediate(this);
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete, null);
    }
}

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName) => FindObjectsOfType<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName)?.nodes.ToArray();
}
