// Stand-in for Android.OS: the UI thread's message queue (Looper), Handler, Bundle and Build.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The message queue of the UI thread. Work runs in order of its due time; the device pumps
    /// it on one thread and waits until nothing is due.
    /// </summary>
    public sealed class Looper
    {
        private static Looper _main = new Looper();
        private readonly object _lock = new object();
        private readonly SortedDictionary<(long Due, long Seq), Action> _queue = new SortedDictionary<(long, long), Action>();
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private long _seq;
        private bool _busy;
        private bool _quit;
        private Thread _thread;

        /// <summary>The queue of the running device's UI thread.</summary>
        public static Looper MainLooper => _main;

        /// <summary>A new device starts with a new queue; work left in the old one never runs.</summary>
        internal static Looper Prepare()
        {
            _main = new Looper();
            return _main;
        }

        private int _background;

        /// <summary>Work off the UI thread that will post its result back: the queue is not idle meanwhile.</summary>
        internal void BeginBackground()
        {
            lock (_lock)
            {
                _background++;
            }
        }

        internal void EndBackground()
        {
            lock (_lock)
            {
                _background--;
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>Milliseconds since the device started.</summary>
        public long Now => _clock.ElapsedMilliseconds;

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        internal void Post(Action action, long delayMillis)
        {
            lock (_lock)
            {
                _queue.Add((Now + Math.Max(0, delayMillis), _seq++), action);
                Monitor.PulseAll(_lock);
            }
        }


        /// <summary>Runs the queue on the calling thread until Quit.</summary>
        public void Loop(Action<System.Exception> onError)
        {
            _thread = Thread.CurrentThread;
            while (true)
            {
                Action next = null;
                lock (_lock)
                {
                    while (next == null)
                    {
                        if (_quit)
                        {
                            return;
                        }
                        long wait = Timeout.Infinite;
                        if (_queue.Count > 0)
                        {
                            var first = FirstKey();
                            if (first.Due <= Now)
                            {
                                next = _queue[first];
                                _queue.Remove(first);
                                _busy = true;
                                break;
                            }
                            wait = first.Due - Now;
                        }
                        Monitor.Wait(_lock, (int)Math.Min(wait, int.MaxValue));
                    }
                }
                try
                {
                    next();
                }
                catch (System.Exception e)
                {
                    onError(e);
                }
                finally
                {
                    lock (_lock)
                    {
                        _busy = false;
                        Monitor.PulseAll(_lock);
                    }
                }
            }
        }

        private (long Due, long Seq) FirstKey()
        {
            using (var e = _queue.Keys.GetEnumerator())
            {
                e.MoveNext();
                return e.Current;
            }
        }

        /// <summary>Blocks until no work is running and none is due now.</summary>
        public void WaitIdle()
        {
            lock (_lock)
            {
                while (!_quit && (_busy || _background > 0 || (_queue.Count > 0 && FirstKey().Due <= Now)))
                {
                    Monitor.Wait(_lock, 10);
                }
            }
        }

        public void Quit()
        {
            lock (_lock)
            {
                _quit = true;
                Monitor.PulseAll(_lock);
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        public Handler()
        {
            _looper = Looper.MainLooper;
        }

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public bool Post(Action action)
        {
            _looper.Post(action, 0);
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable)
        {
            _looper.Post(runnable.Run, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Post(action, delayMillis);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis)
        {
            _looper.Post(runnable.Run, delayMillis);
            return true;
        }
    }

    /// <summary>Saved state. The device never recreates an activity, so it stays empty.</summary>
    public class Bundle : Java.Lang.Object
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            public const string Release = "4.4";
        }
    }
}
