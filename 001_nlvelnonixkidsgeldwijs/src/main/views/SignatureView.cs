/*
 * Records a single-finger stroke as a Path and draws it in black, anti-aliased, 1.5-pixel strokes.
 * Touch events extend the path with each batched historical point before the current point, and
 * every Move redraws the view. Because the drawing cache is enabled, ContentAsBitmap can return
 * the rendered stroke. A looping MediaPlayer sound plays while the finger is down and inside the
 * view. A SoundHelper sound is loaded as well, and StopSound stops both sounds.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Media;
using nl.velnonix.kidsgeldwijs.main.helpers;

namespace nl.velnonix.kidsgeldwijs.main.views
{
    public class SignatureView : View
    {
        /// <summary>
        /// Holds the id of the pointer that draws. The field starts at 0, and Up or Cancel on that
        /// pointer resets it to -1.
        /// </summary>
        private int _trackingPointerId;
        /// <summary>
        /// Set on Down and cleared on Up or Cancel; Move extends the path only while it is set.
        /// </summary>
        private bool _recording;

        private Paint _paint = new Paint();
        private Path _path = new Path();

        /// <summary>
        /// In this class only StopSound writes this field.
        /// </summary>
        private SoundState _state = SoundState.Stop;
        private SoundHelper soundhelper;
        private MediaPlayer _mediaPlayer;

        private enum SoundState
        {
            Play,
            Pause,
            Resume,
            Stop
        };

        public SignatureView(Context context)
            : base(context)
        {
            Initialize();
        }

        public SignatureView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public SignatureView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Becomes true once anything has been added to the path, and Clear makes it false again.
        /// </summary>
        public bool HasSigned()
        {
            return !_path.IsEmpty;
        }

        public void Clear()
        {
            _path.Reset();
            Invalidate();
        }

        public Bitmap ContentAsBitmap()
        {
            return DrawingCache;
        }

        protected override void OnDraw(Canvas canvas)
        {
            canvas.DrawPath(_path, _paint);
        }

        /// <summary>
        /// Every constructor calls this method. The view's Context must be an Activity, because it
        /// is cast to one for the sounds.
        /// </summary>
        private void Initialize()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Touch += OnTouch;

            _paint.Color = Android.Graphics.Color.Black;
            _paint.AntiAlias = true;
            _paint.StrokeWidth = 1.5f;
            _paint.SetStyle(Paint.Style.Stroke);
            // Without the drawing cache, ContentAsBitmap would return nothing to save.
            DrawingCacheEnabled = true;
            
            //Sound related
            Activity activity = (Activity)Context;
            soundhelper = new SoundHelper(activity);
            soundhelper.LoadSound(SoundIDS.WriteSignature);
            _mediaPlayer = MediaPlayer.Create(activity, Resource.Raw.background_writting_sound);
            // Looping keeps the sound going while the finger stays down and inside the view. Up,
            // Cancel, or leaving the bounds, pauses it.
            _mediaPlayer.Looping = true;
        }

        /// <summary>
        /// The scribble sound starts again with the next touch.
        /// </summary>
        public void StopSound()
        {
            // Stops the loaded sound and pauses the looping player, but does not release it.
            soundhelper.StopSound(SoundIDS.WriteSignature);
            if (_mediaPlayer.IsPlaying)
            {
                _mediaPlayer.Pause();
            }
            _state = SoundState.Stop;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // The view is not attached again, so its player goes with it.
            _mediaPlayer.Release();
        }
        
        private void OnTouch(object sender, TouchEventArgs e)
        {
            MotionEvent motionEvent = e.Event;
            MotionEventActions action = motionEvent.Action;

            // -1 means no pointer is tracked, and the first pointer of this event is taken. Up
            // and Cancel set it back to -1.
            if (_trackingPointerId == -1)
            {
                _trackingPointerId = motionEvent.GetPointerId(0);
            }

            // FindPointerIndex returns -1 when the tracked pointer is not in this event, and every
            // case below checks for that.
            int pointerIndex = motionEvent.FindPointerIndex(_trackingPointerId);

            // Action is not masked, so a second finger going down or up carries a different value
            // and matches no case.
            switch (action)
            {
                case MotionEventActions.Down:
                    if (pointerIndex > -1)
                    {
                        _recording = true;
                        _path.MoveTo(motionEvent.GetX(pointerIndex), motionEvent.GetY(pointerIndex));
                        // Playback starts only when the touch lands inside the bounds and the
                        // player is not already playing.
                        if (InBounds(motionEvent.GetX(pointerIndex), motionEvent.GetY(pointerIndex)) && !_mediaPlayer.IsPlaying)
                        {
                            _mediaPlayer.Start();
                        }
                    }
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    if(pointerIndex > -1)
                    {
                        _recording = false;
                        _trackingPointerId = -1;
                    }
                    // The sound pauses on any Up or Cancel, even when the tracked pointer was not
                    // found.
                    if (_mediaPlayer.IsPlaying)
                    {
                        _mediaPlayer.Pause();
                    }
                    break;
                case MotionEventActions.Move:
                    if (_recording && pointerIndex > -1)
                    {
                        int historySize = motionEvent.HistorySize;

                        // Move events batch the samples taken since the previous event. With a
                        // HistorySize of 3, four LineTo calls are made, so fast strokes keep their
                        // shape.
                        for (int i = 0; i < historySize; i++)
                        {
                            _path.LineTo(motionEvent.GetHistoricalX(pointerIndex, i), motionEvent.GetHistoricalY(pointerIndex, i));
                        }
                        _path.LineTo(motionEvent.GetX(pointerIndex), motionEvent.GetY(pointerIndex));

                        Invalidate();

                        // Leaving the bounds pauses the sound, and coming back inside resumes it,
                        // while the path keeps recording points outside the bounds.
                        if (InBounds(motionEvent.GetX(pointerIndex), motionEvent.GetY(pointerIndex)))
                        {
                            _mediaPlayer.Start();
                        }
                        else
                        {
                            _mediaPlayer.Pause();
                        }
                    }
                    break;
            }
        }

        private bool InBounds(float x, float y)
        {
            // The comparisons are strict, so the edges count as outside. With a Width of 200, x =
            // 199.5 is inside, while 0 and 200 are outside.
            if(x > 0 && x < Width && y > 0 && y < Height)
                return true;
            return false;
        }
    }
}
