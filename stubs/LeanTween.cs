// Replacement for LeanTween, the tweening library: not its code, written from the scripts' calls.
// Each tween goes from the current value to the target over the given seconds of game time,
// advanced by Engine.Frame; a later tween on the same value wins the frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    internal class Tween
    {
        internal float seconds, elapsed;
        internal Action<float> apply;
    }

    internal static readonly List<Tween> Tweens = new();

    /// <summary>Fades the Image of the object.</summary>
    public static void alpha(RectTransform rectTrans, float to, float time)
    {
        var image = rectTrans.GetComponent<Image>();
        float from = image.alpha;
        Add(time, t => image.alpha = from + (to - from) * t);
    }

    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.localScale;
        Add(time, t => gameObject.transform.localScale = from + (to - from) * t);
    }

    public static void move(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.position;
        Add(time, t => gameObject.transform.position = from + (to - from) * t);
    }

    public static void rotate(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.eulerAngles;
        Add(time, t => gameObject.transform.eulerAngles = from + (to - from) * t);
    }

    static void Add(float seconds, Action<float> apply) => Tweens.Add(new Tween { seconds = seconds, apply = apply });

    internal static void Advance()
    {
        foreach (var tween in Tweens.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            float t = tween.seconds > 0 ? Math.Min(1, tween.elapsed / tween.seconds) : 1;
            tween.apply(t);
            if (t >= 1) Tweens.Remove(tween);
        }
    }
}
