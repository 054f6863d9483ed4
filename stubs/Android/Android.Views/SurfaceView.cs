// Stand-in for Android.Views.SurfaceView: its surface exists while the view is in a window; the
// holder tells its callbacks when it is created, sized and destroyed.
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public enum SurfaceType
    {
        Normal = 0,
        PushBuffers = 3
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
        void SetType(SurfaceType type);
        void SetFixedSize(int width, int height);
    }

    public class SurfaceView : View
    {
        private readonly SurfaceHolder _holder;

        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _holder = new SurfaceHolder(this);
        }

        public ISurfaceHolder Holder => _holder;

        protected internal override void OnAttachedToWindow()
        {
            // Only attaching and detaching create and destroy the surface here, while Android also
            // destroys it while the view or its window is hidden.
            Post(_holder.Create);
        }

        protected internal override void OnDetachedFromWindow()
        {
            _holder.Destroy();
        }

        private sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            private readonly SurfaceView _view;
            private readonly List<ISurfaceHolderCallback> _callbacks = new List<ISurfaceHolderCallback>();
            private bool _created;
            private int _width;
            private int _height;

            public SurfaceHolder(SurfaceView view)
            {
                _view = view;
            }

            public void AddCallback(ISurfaceHolderCallback callback) => _callbacks.Add(callback);
            public void RemoveCallback(ISurfaceHolderCallback callback) => _callbacks.Remove(callback);

            public void SetType(SurfaceType type)
            {
            }

            public void SetFixedSize(int width, int height)
            {
                _width = width;
                _height = height;
                if (_created)
                {
                    foreach (var c in _callbacks.ToArray())
                    {
                        c.SurfaceChanged(this, Android.Graphics.Format.Rgba8888, width, height);
                    }
                }
            }

            public void Create()
            {
                if (_created || !_view.IsAttachedToWindow)
                {
                    return;
                }
                _created = true;
                foreach (var c in _callbacks.ToArray())
                {
                    c.SurfaceCreated(this);
                }
                foreach (var c in _callbacks.ToArray())
                {
                    // Size changes reach the callbacks only here and from SetFixedSize, so a later
                    // resize of the view sends none, unlike Android.
                    c.SurfaceChanged(this, Android.Graphics.Format.Rgba8888, _width > 0 ? _width : _view.Width, _height > 0 ? _height : _view.Height);
                }
            }

            public void Destroy()
            {
                if (!_created)
                {
                    return;
                }
                _created = false;
                foreach (var c in _callbacks.ToArray())
                {
                    c.SurfaceDestroyed(this);
                }
            }
        }
    }
}
