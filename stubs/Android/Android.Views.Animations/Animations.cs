// Stand-in for Android.Views.Animations: an animation raises AnimationStart on the frame after it
// is started and AnimationEnd when its duration is over. Animations are read from the app's
// anim/ and animator/ files (their root element and android:duration).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace Android.Views.Animations
{
    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2
    }

    public class Animation : Java.Lang.Object
    {
        private int _run;
        private View _view;
        private bool _started;

        public Animation()
        {
        }

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public bool FillEnabled { get; set; }
        /// <summary>
        /// A negative count, Android's infinite repeat, is timed as one run and then ends here,
        /// while Android repeats until cancelled.
        /// </summary>
        public int RepeatCount { get; set; }
        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        /// <summary>How long it runs in all, start offset included.</summary>
        internal virtual long TotalDuration => StartOffset + Duration * (RepeatCount < 0 ? 1 : RepeatCount + 1);

        internal void Start(View view)
        {
            int run = ++_run;
            _view = view;
            _started = false;
            HasEnded = false;
            var handler = new Handler();
            handler.Post(() =>
            {
                if (run != _run)
                {
                    return;
                }
                _started = true;
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                handler.PostDelayed(() =>
                {
                    if (run == _run)
                    {
                        Finish();
                    }
                }, TotalDuration);
            });
        }

        private void Finish()
        {
            _run++;
            HasEnded = true;
            _view?.AnimationFinished(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        /// <summary>Stops it; a started animation still reports its end, as Android's clearAnimation does.</summary>
        public void Cancel()
        {
            if (_started && !HasEnded)
            {
                Finish();
            }
            else
            {
                _run++;
            }
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    /// <summary>
    /// This and the animation kinds below ignore their arguments and never change how the view is
    /// drawn, unlike Android, which transforms the view on each frame.
    /// </summary>
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
        }
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY)
        {
        }

        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
        }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees)
        {
        }

        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
        }
    }

    /// <summary>Animations run together; the set lasts as long as the longest of them.</summary>
    public class AnimationSet : Animation
    {
        private readonly List<Animation> _animations = new List<Animation>();

        public AnimationSet(bool shareInterpolator)
        {
        }

        public void AddAnimation(Animation a)
        {
            _animations.Add(a);
        }

        /// <summary>
        /// The set's own duration only sets a minimum here, while Android pushes a set's duration
        /// down to each child.
        /// </summary>
        internal override long TotalDuration => StartOffset + Math.Max(Duration, _animations.Select(a => a.TotalDuration).DefaultIfEmpty(0).Max());
    }

    public static class AnimationUtils
    {
        /// <summary>An animation file of anim/ or animator/: a set takes the longest of its children.</summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            return Load(XDocument.Load(context.Resources.FilePath(id)).Root);
        }

        private static Animation Load(XElement e)
        {
            Animation animation;
            if (e.Name.LocalName == "set")
            {
                var set = new AnimationSet(true);
                foreach (XElement child in e.Elements())
                {
                    set.AddAnimation(Load(child));
                }
                animation = set;
            }
            else
            {
                // Other elements become a plain Animation: their kind, values, repeatCount and
                // interpolator are not read, so only timing and fillAfter follow the file.
                animation = new Animation();
            }
            animation.Duration = Number(e, "duration");
            animation.StartOffset = Number(e, "startOffset");
            animation.FillAfter = (string)e.Attribute(Resources.AndroidNs + "fillAfter") == "true";
            return animation;
        }

        private static long Number(XElement e, string name)
        {
            string value = (string)e.Attribute(Resources.AndroidNs + name);
            return value == null ? 0 : long.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
