// Stand-in for DOTween (DG.Tweening): tweens that advance with the engine's frames. Only what the
// scripts call: DORotate (LocalAxisAdd), SetEase, SetLoops, IsPlaying, Duration and fullPosition.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum Ease { Unset, Linear }

    public class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal bool playing = true;
        internal float elapsed;
        internal UnityEngine.Object target;
        /// <summary>Puts the target where it is at that elapsed time.</summary>
        internal Action<float> apply;
        /// <summary>Runs after each frame's advance.</summary>
        internal Action<float, float> onAdvance;

        public bool IsPlaying() { return playing; }

        /// <summary>With endless loops the whole duration is infinite.</summary>
        public float Duration(bool includeLoops = true) { return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops; }

        public float fullPosition
        {
            get { return elapsed; }
            set { elapsed = Mathf.Clamp(value, 0, Duration()); apply(elapsed); }
        }

        internal void Advance(float dt)
        {
            if (!playing) return;
            float before = elapsed;
            elapsed = Math.Min(elapsed + dt, Duration());
            apply(elapsed);
            onAdvance?.Invoke(before, elapsed);
            if (elapsed >= Duration()) { playing = false; DOTween.tweens.Remove(this); }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Advances the tweens each frame, from an object of its own kept across scenes.</summary>
    public class DOTween : MonoBehaviour
    {
        internal static List<Tween> tweens = new List<Tween>();
        private static DOTween instance;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (instance == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTween>();
            }
            tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.target == null) tweens.Remove(t);
                else t.Advance(Time.deltaTime);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>LocalAxisAdd turns by endValue over each duration, evenly with a linear ease.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localEulerAngles;
            Tweener tween = new Tweener { duration = duration, target = target };
            tween.apply = t => target.localEulerAngles = start + endValue * (t / duration);
            return DOTween.Add(tween);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }
}
