// Stand-in for DOTween (DG.Tweening): delayed calls and transform tweens, advanced by a hidden engine object each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum UpdateType { Normal, Late, Fixed }
    public enum RotateMode { Fast }

    public class Tween
    {
        internal object id;
        internal bool ignoreTimeScale;
        internal float delay, duration, elapsed;
        internal Action start;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween SetId(object tweenId) { id = tweenId; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { ignoreTimeScale = isIndependentUpdate; return this; }
        /// <summary>
        /// The update type is ignored here and tweens always advance in Update, unlike DOTween,
        /// which can run them in LateUpdate or FixedUpdate.
        /// </summary>
        public Tween SetUpdate(UpdateType updateType) { return this; }
    }

    /// <summary>The engine object that runs the tweens; it goes with the scene.</summary>
    public class DOTween : MonoBehaviour
    {
        readonly List<Tween> tweens = new List<Tween>();
        static DOTween instance;

        internal static Tween Add(Tween tween)
        {
            if (!instance)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTween>();
                DontDestroyOnLoad(instance);
            }
            instance.tweens.Add(tween);
            return tween;
        }

        public static int Kill(object id)
        {
            // Matches only the id set by SetId, unlike DOTween's Kill, which also accepts a
            // tween's target.
            return instance ? instance.tweens.RemoveAll(t => Equals(t.id, id)) : 0;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.delay || !tweens.Contains(t)) continue;
                if (t.start != null) { t.start(); t.start = null; }
                // Progress is applied linearly here with no easing, unlike DOTween, whose default
                // ease is OutQuad.
                float p = t.duration <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
                if (t.apply != null) t.apply(p);
                if (p < 1) continue;
                tweens.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { delay = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale });
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Transform t, float duration, Func<Action<float>> start)
        {
            Tween tween = new Tween { duration = duration };
            tween.start = delegate { Action<float> step = start(); tween.apply = p => { if (t) step(p); }; };
            return DOTween.Add(tween);
        }
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => { Vector3 from = t.position; return p => t.position = Vector3.Lerp(from, endValue, p); });
        }
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(t, duration, () => { Vector3 from = t.eulerAngles; return p => t.eulerAngles = Vector3.Lerp(from, endValue, p); });
        }
        public static Tween DOLookAt(this Transform t, Vector3 towards, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 from = t.forward;
                return p => t.rotation = Quaternion.LookRotation(Vector3.Lerp(from, (towards - t.position).normalized, p));
            });
        }
    }
}
