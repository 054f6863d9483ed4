// Part of the Android stand-in: one window on the device's screen (an activity, a popup added
// with WindowManager.AddView, or a dialog), with its place, its layout pass and its focus.
using System;
using Android.Content;
using Android.Views;

namespace StandIn
{
    public sealed class Window : Java.Lang.Object
    {
        internal Window(View root, WindowManagerLayoutParams lp, Context owner, string kind)
        {
            Root = root;
            Params = lp;
            Owner = owner;
            Kind = kind;
        }

        public View Root { get; }
        public WindowManagerLayoutParams Params { get; internal set; }
        public Context Owner { get; }

        /// <summary>activity, popup or dialog.</summary>
        public string Kind { get; }

        public int X { get; private set; }
        public int Y { get; private set; }
        public View Focused { get; private set; }

        internal void SetFocus(View view)
        {
            if (Focused == view)
            {
                return;
            }
            View old = Focused;
            Focused = view;
            old?.OnFocusChanged(false);
            view?.OnFocusChanged(true);
        }

        internal void ScheduleLayout()
        {
            Device.Current?.ScheduleLayout();
        }

        /// <summary>Sizes the window from its parameters and lays its views out.</summary>
        internal void Layout(int screenWidth, int screenHeight)
        {
            int w = Params.Width >= 0 ? Params.Width : screenWidth;
            int h = Params.Height >= 0 ? Params.Height : screenHeight;
            var lp = new ViewGroup.LayoutParams(Params.Width == ViewGroup.LayoutParams.WrapContent ? ViewGroup.LayoutParams.WrapContent : w,
                Params.Height == ViewGroup.LayoutParams.WrapContent ? ViewGroup.LayoutParams.WrapContent : h);
            ViewGroup.LayoutParams saved = Root.LayoutParameters;
            Root.LayoutParametersSilently = lp;
            Root.MeasureView(w, h);
            Root.LayoutParametersSilently = saved;
            // As on Android, an axis whose gravity pulls to neither side (Center) is centred, and
            // the window is then moved to lie within the screen.
            int g = (int)Params.Gravity;
            X = Math.Max(0, Math.Min((g & 0x06) == 0 ? (screenWidth - Root.MeasuredWidth) / 2 : Params.X, screenWidth - Root.MeasuredWidth));
            Y = Math.Max(0, Math.Min((g & 0x60) == 0 ? (screenHeight - Root.MeasuredHeight) / 2 : Params.Y, screenHeight - Root.MeasuredHeight));
            Root.LayoutView(0, 0);
        }

        private Android.Graphics.Bitmap _surface;
        private Android.Graphics.Canvas _canvas;

        /// <summary>A view was invalidated or resized since the last frame.</summary>
        internal bool Dirty;

        internal void Invalidate()
        {
            Dirty = true;
            Device.Current?.ScheduleDraw();
        }

        /// <summary>A frame: the laid-out views are drawn onto the window's surface, as a screen shows them.</summary>
        internal void Draw()
        {
            if (!Dirty || Root.Width <= 0 || Root.Height <= 0)
            {
                return;
            }
            Dirty = false;
            if (_surface == null || _surface.Width != Root.Width || _surface.Height != Root.Height)
            {
                _surface = Android.Graphics.Bitmap.CreateBitmap(Root.Width, Root.Height, Android.Graphics.Bitmap.Config.Argb8888);
                _canvas = new Android.Graphics.Canvas(_surface);
            }
            _canvas.Value.Clear();
            Root.Draw(_canvas);
        }
    }
}
