// Stand-in for DOTween (DG.Tweening): DOMove moves a transform linearly each frame over its
// duration of game time, then calls OnComplete. Like a coroutine, it stops with its object.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener tweener = new Tweener();
            Engine.StartRoutine(target, Move(target, endValue, duration, tweener));
            return tweener;
        }

        private static IEnumerator Move(Transform target, Vector3 end, float duration, Tweener tweener)
        {
            Vector3 start = target.position;
            float begin = Time.time;
            float k = 0;
            while (k < 1)
            {
                yield return null;
                k = duration <= 0 ? 1 : Math.Min(1, (Time.time - begin) / duration);
                target.position = start + (end - start) * k;
            }
            tweener.onComplete?.Invoke();
        }
    }
}
