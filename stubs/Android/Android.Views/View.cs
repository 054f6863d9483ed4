// Stand-in for Android.Views.View: a view holds its state, raises its events, takes part in the
// plain layout pass of its window and draws itself onto a Canvas.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum DrawingCacheQuality
    {
        Auto = 0,
        Low = 0x80000,
        High = 0x100000
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        private int _id = -1;
        private ViewStates _visibility = ViewStates.Visible;
        private ViewGroup.LayoutParams _layoutParams;
        private Drawable _background;
        private ViewTreeObserver _observer;
        private ViewPropertyAnimator _animator;
        private bool _clickable;
        private float _alpha = 1f;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context)
        {
            if (attrs == null)
            {
                return;
            }
            // Only these attributes are read, and no theme or defStyle is applied; paddingLeft and
            // the other single sides, focusableInTouchMode, minWidth and the rest are ignored,
            // unlike Android.
            string value;
            if ((value = attrs.GetAttributeValue(null, "id")) != null)
            {
                _id = LayoutInflater.ResolveId(value);
            }
            if ((value = attrs.GetAttributeValue(null, "visibility")) != null)
            {
                _visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            if ((value = attrs.GetAttributeValue(null, "background")) != null)
            {
                _background = LayoutInflater.ResolveDrawable(Resources, value);
            }
            if ((value = attrs.GetAttributeValue(null, "enabled")) != null)
            {
                Enabled = value == "true";
            }
            if ((value = attrs.GetAttributeValue(null, "clickable")) != null)
            {
                _clickable = value == "true";
            }
            if ((value = attrs.GetAttributeValue(null, "focusable")) != null)
            {
                Focusable = value == "true";
            }
            if ((value = attrs.GetAttributeValue(null, "alpha")) != null)
            {
                _alpha = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            if ((value = attrs.GetAttributeValue(null, "padding")) != null)
            {
                int p = (int)Resources.ParseDimension(value);
                SetPadding(p, p, p, p);
            }
        }

        public Context Context { get; }
        public Resources Resources => Context.Resources;

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        public Java.Lang.Object Tag { get; set; }

        private static int _nextGeneratedId = 1;

        /// <summary>An id for a view made at run time; it never equals a resource id (0x7f...).</summary>
        public static int GenerateViewId()
        {
            // The first id given is 2 here and the count never wraps, whereas Android starts at 1
            // and wraps back to 1 past 0x00FFFFFF.
            return System.Threading.Interlocked.Increment(ref _nextGeneratedId);
        }

        public ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    if (value != ViewStates.Visible && IsFocused)
                    {
                        ClearFocus();
                    }
                    RequestLayout();
                }
            }
        }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable
        {
            get => _clickable;
            set => _clickable = value;
        }

        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Pressed { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }

        /// <summary>
        /// Setting Alpha, the scale, the rotation or the translation doesn't redraw the view here,
        /// unlike Android, which invalidates on each change.
        /// </summary>
        public float Alpha
        {
            get => _alpha;
            set => _alpha = value;
        }

        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }

        public float X
        {
            get => Left + TranslationX;
            set => TranslationX = value - Left;
        }

        public float Y
        {
            get => Top + TranslationY;
            set => TranslationY = value - Top;
        }

        public void SetX(float x) => X = x;
        public void SetY(float y) => Y = y;

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right => Left + Width;
        public int Bottom => Top + Height;
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            set
            {
                _layoutParams = value;
                RequestLayout();
            }
        }

        /// <summary>Sets the parameters without asking for a new layout pass.</summary>
        internal ViewGroup.LayoutParams LayoutParametersSilently
        {
            set => _layoutParams = value;
        }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p)
                {
                    v = p;
                }
                return v;
            }
        }

        /// <summary>The window this view is shown in, or null while it is not attached.</summary>
        internal StandIn.Window Window
        {
            get
            {
                View root = RootView;
                return root.AttachedWindow;
            }
        }

        internal StandIn.Window AttachedWindow;

        public bool IsAttachedToWindow => Window != null;

        public Java.Lang.Object WindowToken => Window;

        public ViewTreeObserver ViewTreeObserver => _observer ??= new ViewTreeObserver();

        internal ViewTreeObserver ObserverIfAny => _observer;

        public Drawable Background
        {
            get => _background;
            set => SetBackgroundDrawable(value);
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            _background = drawable;
            Invalidate();
        }

        public void SetBackgroundResource(int resid)
        {
            SetBackgroundDrawable(resid == 0 ? null : Resources.GetDrawable(resid));
        }

        public void SetBackgroundColor(Color color)
        {
            SetBackgroundDrawable(new ColorDrawable(color));
        }

        // Events

        private EventHandler _click;

        public event EventHandler Click
        {
            add
            {
                _click += value;
                _clickable = true;
            }
            remove => _click -= value;
        }

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public bool PerformClick()
        {
            if (_click == null)
            {
                return false;
            }
            _click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>A touch reaches the Touch handlers first; what they leave goes to OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        /// <summary>A clickable view is pressed while touched and clicked when the touch ends.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!_clickable)
            {
                return false;
            }
            if (!Enabled)
            {
                return true;
            }
            // Move is not handled, so a touch that slides off the view still clicks on Up, while
            // Android unpresses the view once the touch leaves its bounds.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    Pressed = true;
                    break;
                case MotionEventActions.Up:
                    if (Pressed)
                    {
                        Pressed = false;
                        PerformClick();
                    }
                    break;
                case MotionEventActions.Cancel:
                    Pressed = false;
                    break;
            }
            return true;
        }

        // Focus

        public bool IsFocused => Window != null && Window.Focused == this;

        public virtual bool RequestFocus()
        {
            StandIn.Window window = Window;
            // There is no touch mode here, so Focusable alone suffices, while Android in touch
            // mode needs FocusableInTouchMode.
            if (window == null || !(Focusable || FocusableInTouchMode) || !IsShown)
            {
                return false;
            }
            window.SetFocus(this);
            return true;
        }

        public bool RequestFocusFromTouch() => RequestFocus();

        public void ClearFocus()
        {
            if (IsFocused)
            {
                // The window is left with no focus, while Android, when not in touch mode, gives
                // the focus to the first focusable view from the top.
                Window.SetFocus(null);
            }
        }

        internal void OnFocusChanged(bool hasFocus)
        {
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
        }

        /// <summary>Visible, with every ancestor visible, in an attached window.</summary>
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v._visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return Window != null;
            }
        }

        // Finding views

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewTraversal(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return _id == id ? this : null;
        }

        // Posting work to the UI thread

        public bool Post(Action action)
        {
            // The work is posted even while the view is detached, while Android holds it until the
            // view is attached.
            return new Handler().Post(action);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            return new Handler().PostDelayed(action, delayMillis);
        }

        // Animation

        public Animation Animation { get; private set; }

        public void StartAnimation(Animation animation)
        {
            Animation?.Cancel();
            Animation = animation;
            animation.Start(this);
        }

        internal void AnimationFinished(Animation animation)
        {
            if (Animation == animation)
            {
                Animation = null;
            }
        }

        public ViewPropertyAnimator Animate()
        {
            return _animator ??= new ViewPropertyAnimator(this);
        }

        // Layout

        public void RequestLayout()
        {
            Window?.ScheduleLayout();
        }

        public void Invalidate()
        {
            Window?.Invalidate();
        }

        /// <summary>The size a wrap_content view needs for its content, padding excluded.</summary>
        protected internal virtual (int Width, int Height) MeasureContent(int maxWidth, int maxHeight)
        {
            // A plain view wrapping its content measures just its padding here, while Android's
            // default onMeasure gives a wrap_content view all the space offered.
            return (0, 0);
        }

        internal void MeasureView(int maxWidth, int maxHeight)
        {
            ViewGroup.LayoutParams lp = _layoutParams ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            int w = lp.Width >= 0 ? lp.Width : lp.Width == ViewGroup.LayoutParams.MatchParent ? maxWidth : -1;
            int h = lp.Height >= 0 ? lp.Height : lp.Height == ViewGroup.LayoutParams.MatchParent ? maxHeight : -1;
            var content = MeasureContent((w >= 0 ? w : maxWidth) - PaddingLeft - PaddingRight, (h >= 0 ? h : maxHeight) - PaddingTop - PaddingBottom);
            if (w < 0)
            {
                w = Math.Min(content.Width + PaddingLeft + PaddingRight, Math.Max(0, maxWidth));
            }
            if (h < 0)
            {
                h = Math.Min(content.Height + PaddingTop + PaddingBottom, Math.Max(0, maxHeight));
            }
            MeasuredWidth = Math.Max(0, w);
            MeasuredHeight = Math.Max(0, h);
        }

        internal void LayoutView(int left, int top)
        {
            bool changed = Width != MeasuredWidth || Height != MeasuredHeight;
            int oldWidth = Width;
            int oldHeight = Height;
            Left = left;
            Top = top;
            Width = MeasuredWidth;
            Height = MeasuredHeight;
            if (changed)
            {
                OnSizeChanged(Width, Height, oldWidth, oldHeight);
                if (Window != null)
                {
                    Window.Dirty = true;
                }
            }
            OnLayoutChildren();
        }

        internal virtual void OnLayoutChildren()
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnFinishInflate()
        {
        }

        protected internal virtual void OnAttachedToWindow()
        {
        }

        protected internal virtual void OnDetachedFromWindow()
        {
        }

        internal virtual void DispatchAttached(bool attached)
        {
            if (attached)
            {
                OnAttachedToWindow();
            }
            else
            {
                OnDetachedFromWindow();
            }
        }

        internal void FinishInflate()
        {
            OnFinishInflate();
        }

        public void GetLocationInWindow(int[] location)
        {
            int x = 0;
            int y = 0;
            for (View v = this; v != null; v = v.Parent as View)
            {
                x += (int)v.X;
                y += (int)v.Y;
            }
            location[0] = x;
            location[1] = y;
        }

        public void GetLocationOnScreen(int[] location)
        {
            GetLocationInWindow(location);
            StandIn.Window window = Window;
            if (window != null)
            {
                location[0] += window.X;
                location[1] += window.Y;
            }
        }

        public bool GetLocalVisibleRect(Rect r)
        {
            // The rectangle is always the full size here, not clipped by the ancestors or the
            // screen as in Android.
            r.Set(0, 0, Width, Height);
            return IsShown && Width > 0 && Height > 0;
        }

        // Drawing

        public void Draw(Canvas canvas)
        {
            if (_background != null)
            {
                _background.SetBounds(0, 0, Width, Height);
                _background.Draw(canvas);
            }
            OnDraw(canvas);
            DispatchDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        internal virtual void DispatchDraw(Canvas canvas)
        {
        }

        public bool DrawingCacheEnabled { get; set; }
        public DrawingCacheQuality DrawingCacheQuality { get; set; }

        /// <summary>The view as it looks now, drawn into a new bitmap of its size.</summary>
        public Bitmap DrawingCache
        {
            get
            {
                if (!DrawingCacheEnabled || Width <= 0 || Height <= 0)
                {
                    return null;
                }
                // Each read draws a new bitmap, while Android keeps one cached bitmap until the
                // view is invalidated or the cache is destroyed.
                Bitmap bitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
                Draw(new Canvas(bitmap));
                return bitmap;
            }
        }

        /// <summary>The class name, as the device's screen listing shows it.</summary>
        internal virtual string Describe()
        {
            return "";
        }
    }
}
