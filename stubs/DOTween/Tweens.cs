/*
 * Stand-in for the tween library (DG.Tweening): linear tweens of an image's fill, a transform's
 * position and its euler angles, run on the engine's frames in scaled time. A tween goes from the
 * value at its start to its end value, lands on it exactly, then calls OnComplete once; a yoyo
 * loop goes back and forth (-1 loops: for ever); a tween whose target is destroyed is dropped.
 * Not the library's code.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public enum LoopType { Yoyo }

    public enum RotateMode { Fast }

    public class Tween
    {
        readonly float duration;
        readonly Action<float> apply;
        TweenCallback onComplete;
        int loops = 1;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Engine.Run(target, Play());
        }

        IEnumerator Play()
        {
            for (int loop = 0; loops < 0 || loop < loops; loop++)
            {
                float elapsed = 0;
                do
                {
                    yield return null;
                    elapsed += Time.deltaTime;
                    float t = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
                    apply(loop % 2 == 1 ? 1 - t : t);
                }
                while (elapsed < duration - 1e-4f);
            }
            onComplete?.Invoke();
        }

        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetLoops(int count, LoopType loopType)
        {
            loops = count;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            return new Tween(target, duration, t => target.fillAmount = t == 1 ? endValue : from + (endValue - from) * t);
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tween(target, duration, t => target.position = t == 1 ? endValue : from + (endValue - from) * t);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = target.eulerAngles;
            return new Tween(target, duration, t => target.eulerAngles = t == 1 ? endValue : from + (endValue - from) * t);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    static class NamespaceMarker
    {
    }
}
