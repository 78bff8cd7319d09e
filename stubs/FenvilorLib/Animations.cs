// Replaces the maker's framework: storyboards, animations and easing functions (stand-in written for this project).
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Animations
{
    /// <summary>Runs its children from Begin, advancing them by Time.deltaTime each frame.</summary>
    public class Storyboard : MonoBehaviour
    {
        public readonly List<AnimationBase> Children = new List<AnimationBase>();
        public bool IsDestroyOnStop;
        private double _time;

        public event EventHandler Completed;

        public bool IsEnabled { get; private set; }

        public void Begin()
        {
            _time = 0;
            IsEnabled = true;
        }

        /// <summary>Stops without raising Completed.</summary>
        public void Stop()
        {
            IsEnabled = false;
            if (IsDestroyOnStop)
                Destroy(this);
        }

        private void Update()
        {
            if (!IsEnabled)
                return;
            var previous = _time;
            _time += Time.deltaTime;
            var ended = true;
            foreach (var child in Children)
            {
                // An ended child ticks its last value once, then no more.
                if (!child.IsEnded(previous))
                    child.Update(_time);
                ended &= child.IsEnded(_time);
            }
            if (!ended)
                return;
            IsEnabled = false;
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }

    public abstract class AnimationBase
    {
        public TimeSpan Duration;
        /// <summary>A positive time delays the start; a negative one starts that far into it.</summary>
        public TimeSpan BeginTime;
        /// <summary>Goes there and back: twice the time.</summary>
        public bool AutoReverse;
        public bool RepeatForever;
        public EasingFunctionBase EasingFunction = new Linear();

        public event Action<object> Tick;

        private double Delay
        {
            get { return BeginTime.TotalSeconds; }
        }

        private double Cycle
        {
            get { return Duration.TotalSeconds * (AutoReverse ? 2 : 1); }
        }

        internal bool IsEnded(double time)
        {
            return !RepeatForever && time >= Delay + Cycle;
        }

        internal void Update(double time)
        {
            var local = time - Delay;
            if (local < 0)
                return;
            local = RepeatForever ? local % Cycle : Math.Min(local, Cycle);
            var p = local / Duration.TotalSeconds;
            if (p > 1)
                p = 2 - p;
            var value = GetValue(EasingFunction.Ease(Mathf.Clamp01((float)p)));
            if (Tick != null)
                Tick(value);
        }

        protected abstract object GetValue(float progress);
    }

    public class DoubleAnimation : AnimationBase
    {
        public float From;
        public float To;

        protected override object GetValue(float progress)
        {
            return From + (To - From) * progress;
        }
    }

    public class Vector2Animation : AnimationBase
    {
        public Vector2 From;
        public Vector2 To;

        protected override object GetValue(float progress)
        {
            return From + (To - From) * progress;
        }
    }

    public class Vector3Animation : AnimationBase
    {
        public Vector3 From;
        public Vector3 To;

        protected override object GetValue(float progress)
        {
            return From + (To - From) * progress;
        }
    }
}

namespace Assets.FenvilorLib.Unity3D.Animations.EasingFunction
{
    public enum EasingMode
    {
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public abstract class EasingFunctionBase
    {
        public EasingMode EasingMode;

        public float Ease(float t)
        {
            switch (EasingMode)
            {
                case EasingMode.EaseIn:
                    return EaseIn(t);
                case EasingMode.EaseOut:
                    return 1 - EaseIn(1 - t);
                default:
                    return t < 0.5f ? EaseIn(2 * t) / 2 : 1 - EaseIn(2 - 2 * t) / 2;
            }
        }

        protected abstract float EaseIn(float t);
    }

    public class PowerEase : EasingFunctionBase
    {
        public float Power = 2;

        protected override float EaseIn(float t)
        {
            return Mathf.Pow(t, Power);
        }
    }

    public class CubicEase : EasingFunctionBase
    {
        protected override float EaseIn(float t)
        {
            return t * t * t;
        }
    }

    public class Linear : EasingFunctionBase
    {
        protected override float EaseIn(float t)
        {
            return t;
        }
    }
}
