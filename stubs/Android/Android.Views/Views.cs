// Stand-in for the smaller parts of Android.Views: the tree observer, the property animator,
// touch events, the window manager and the activity's window, and their enums.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    /// <summary>Raises GlobalLayout after each layout pass of the window its view is in.</summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;

        internal void DispatchGlobalLayout()
        {
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Animates a view's properties: they take their end values when the duration is over.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        private readonly List<Action> _changes = new List<Action>();
        private long _duration = 300;
        private long _startDelay;
        private Action _endAction;
        private bool _scheduled;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        private ViewPropertyAnimator Change(Action change)
        {
            _changes.Add(change);
            // Like Android, the animation starts on the next frame even without Start().
            if (!_scheduled)
            {
                _scheduled = true;
                new Handler().Post(Start);
            }
            return this;
        }

        public ViewPropertyAnimator Alpha(float value) => Change(() => _view.Alpha = value);
        public ViewPropertyAnimator X(float value) => Change(() => _view.X = value);
        public ViewPropertyAnimator Y(float value) => Change(() => _view.Y = value);
        public ViewPropertyAnimator ScaleX(float value) => Change(() => _view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Change(() => _view.ScaleY = value);
        public ViewPropertyAnimator TranslationX(float value) => Change(() => _view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Change(() => _view.TranslationY = value);
        public ViewPropertyAnimator Rotation(float value) => Change(() => _view.Rotation = value);

        public ViewPropertyAnimator SetDuration(long duration)
        {
            _duration = duration;
            return this;
        }

        public void Start()
        {
            if (_changes.Count == 0)
            {
                return;
            }
            var changes = new List<Action>(_changes);
            Action end = _endAction;
            _changes.Clear();
            _endAction = null;
            _scheduled = false;
            new Handler().PostDelayed(() =>
            {
                foreach (Action change in changes)
                {
                    change();
                }
                _view.RequestLayout();
                end?.Invoke();
            }, _startDelay + _duration);
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4
    }

    /// <summary>One touch, at coordinates relative to the view that receives it.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        private float _x;
        private float _y;

        /// <summary>
        /// Android gives MotionEvent no public constructor and builds events through
        /// MotionEvent.obtain; this stub lets them be created directly, with one pointer and no
        /// history.
        /// </summary>
        public MotionEvent(MotionEventActions action, float x, float y, float rawX, float rawY)
        {
            Action = action;
            _x = x;
            _y = y;
            RawX = rawX;
            RawY = rawY;
            EventTime = Looper.MainLooper.Now;
        }

        public MotionEventActions Action { get; }
        public float RawX { get; }
        public float RawY { get; }
        public long EventTime { get; }
        public int HistorySize => 0;

        public float GetX() => _x;
        public float GetY() => _y;
        public float GetX(int pointerIndex) => _x;
        public float GetY(int pointerIndex) => _y;
        public int GetPointerId(int pointerIndex) => 0;
        public int FindPointerIndex(int pointerId) => pointerId == 0 ? 0 : -1;
        public float GetHistoricalX(int pointerIndex, int pos) => throw new ArgumentOutOfRangeException(nameof(pos));
        public float GetHistoricalY(int pointerIndex, int pos) => throw new ArgumentOutOfRangeException(nameof(pos));

        /// <summary>The same touch seen from a view offset by (dx, dy).</summary>
        internal MotionEvent Offset(float dx, float dy)
        {
            return new MotionEvent(Action, _x + dx, _y + dy, RawX, RawY);
        }
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613
    }

    [Flags]
    public enum SoftInput
    {
        AdjustUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
        StateHidden = 2,
        StateAlwaysHidden = 3
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3
    }

    [Flags]
    public enum WindowManagerFlags
    {
        NotFocusable = 8,
        NotTouchModal = 32,
        Fullscreen = 1024
    }

    public enum WindowManagerTypes
    {
        Application = 2,
        SystemAlert = 2003
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        /// <summary>
        /// Type and Format keep their default values here, while Android's constructor sets
        /// TYPE_APPLICATION and PixelFormat.OPAQUE.
        /// </summary>
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public int X { get; set; }
        public int Y { get; set; }
        public GravityFlags Gravity { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public Android.Graphics.Format Format { get; set; }
        public WindowManagerTypes Type { get; set; }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// A fixed 1280 by 800 screen at rotation 0, where Android reports the device's real
        /// display.
        /// </summary>
        public int Width => 1280;
        public int Height => 800;
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
        public int Orientation => (int)Rotation;
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
        void AddView(View view, ViewGroup.LayoutParams lp);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams lp);
        void RemoveView(View view);
    }

    /// <summary>Adds views as windows of their own on the device's screen.</summary>
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        private readonly Context _owner;

        public WindowManagerImpl(Context owner)
        {
            _owner = owner;
        }

        public Display DefaultDisplay { get; } = new Display();

        public void AddView(View view, ViewGroup.LayoutParams lp)
        {
            // Parameters that are not WindowManagerLayoutParams are replaced with defaults here;
            // Android throws IllegalArgumentException for them.
            StandIn.Device.Current.AddWindow(new StandIn.Window(view, lp as WindowManagerLayoutParams ?? new WindowManagerLayoutParams(), _owner, "popup"));
        }

        public void UpdateViewLayout(View view, ViewGroup.LayoutParams lp)
        {
            StandIn.Window window = view.AttachedWindow;
            if (window == null)
            {
                throw new Java.Lang.IllegalArgumentException("View not attached to window manager");
            }
            // Parameters of another type leave the window's current ones in place here, where
            // Android throws IllegalArgumentException.
            window.Params = lp as WindowManagerLayoutParams ?? window.Params;
            window.ScheduleLayout();
        }

        public void RemoveView(View view)
        {
            StandIn.Window window = view.AttachedWindow;
            if (window == null)
            {
                throw new Java.Lang.IllegalArgumentException("View=" + view + " not attached to window manager");
            }
            StandIn.Device.Current.RemoveWindow(window);
        }
    }

    /// <summary>An activity's window: its decor view holds the content (android:id/content).</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            // Here the decor view itself carries the content id; on Android, the content view is a
            // frame inside the decor view.
            DecorView = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            DecorView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        public View DecorView { get; }
        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode)
        {
            SoftInputMode = mode;
        }

        /// <summary>
        /// The flags are dropped in this stub, where Android adds them to the window's attributes.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags)
        {
        }
    }
}
