// Part of the Android stand-in: the device. It starts the app's launcher activity, runs every
// activity's lifecycle on one UI thread with a message loop, keeps the windows on its 1280 x 800
// screen, lays them out, and carries out a user's commands (screen, tap, item, type, done,
// touch, sensor, back, wait).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace StandIn
{
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }

    public sealed class Device
    {
        /// <summary>
        /// The screen is a fixed 1280 by 800 pixels, in landscape, where a real device reports its
        /// own size.
        /// </summary>
        public const int ScreenWidth = 1280;
        public const int ScreenHeight = 800;

        private readonly Assembly _app;
        private readonly List<Activity> _activities = new List<Activity>();
        private readonly List<Window> _windows = new List<Window>();
        private readonly List<string> _log = new List<string>();
        private Looper _looper;
        private bool _layoutScheduled;
        private bool _inTraversal;
        private bool _drawScheduled;
        private View _gestureTarget;
        private View _gestureView;

        public Device(Assembly app)
        {
            _app = app;
        }

        public static Device Current { get; private set; }

        /// <summary>Every line the app and the device printed: logs, sounds, analytics hits.</summary>
        public IReadOnlyList<string> Log
        {
            get
            {
                lock (_log)
                {
                    return _log.ToList();
                }
            }
        }

        /// <summary>What brought the app down, or null while it runs.</summary>
        public Exception Crash { get; private set; }

        public bool Running => _activities.Count > 0 && Crash == null;

        public IReadOnlyList<Window> Windows => _windows;

        public Activity CurrentActivity => _activities.LastOrDefault();

        public void Print(string line)
        {
            lock (_log)
            {
                _log.Add(line);
            }
            Console.WriteLine(line);
        }

        /// <summary>
        /// Installs the app's folders ($HOME is its personal folder), starts the UI thread and the
        /// launcher activity, and returns once the first screen is idle.
        /// </summary>
        public void Start()
        {
            Current = this;
            string home = Environment.GetEnvironmentVariable("HOME");
            System.IO.Directory.CreateDirectory(home);
            // Android's personal folder is the app's files folder; .NET finds it here.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            ResourceIdManager.SetAppAssembly(_app);
            SensorManager.Reset();
            Camera.Reset();
            _looper = Looper.Prepare();
            var ui = new Thread(() =>
            {
                // The device's language is Dutch, as the app's.
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
                _looper.Loop(OnCrash);
            }) { IsBackground = true, Name = "main" };
            ui.Start();
            Type launcher = _app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true && typeof(Activity).IsAssignableFrom(t));
            if (launcher == null)
            {
                throw new DeviceException("the app has no activity with MainLauncher = true");
            }
            Run(() => Launch(launcher, new Android.Content.Intent(null, launcher)));
        }

        private void OnCrash(Exception e)
        {
            Crash = e;
            Print("FATAL EXCEPTION: main\n" + e);
            Print("app stopped");
            _looper.Quit();
        }

        /// <summary>Runs work on the UI thread, then waits until nothing more is due.</summary>
        public void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            _looper.Post(() =>
            {
                try
                {
                    action();
                }
                catch (DeviceException e)
                {
                    error = e;
                }
                finally
                {
                    done.Set();
                }
            }, 0);
            while (!done.Wait(50))
            {
                if (Crash != null)
                {
                    throw new DeviceException("the app has stopped");
                }
            }
            WaitSettled();
            if (error != null)
            {
                throw error;
            }
        }

        public T Run<T>(Func<T> function)
        {
            T result = default;
            Run(() => { result = function(); });
            return result;
        }

        // Activities

        internal void StartActivity(Android.Content.Context from, Android.Content.Intent intent)
        {
            _looper.Post(() => Launch(intent.Component, intent), 0);
        }

        private void Launch(Type type, Android.Content.Intent intent)
        {
            Activity previous = CurrentActivity;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            _activities.Add(activity);
            // The activity's window is added before onCreate runs, while Android adds an
            // activity's window to the window manager only after onResume.
            AddWindow(new Window(activity.Window.DecorView, new WindowManagerLayoutParams(), activity, "activity"));
            activity.PerformCreate();
            activity.PerformStart();
            activity.PerformResume();
            if (previous != null)
            {
                previous.PerformStop();
                // A NoHistory activity is finished as soon as another one covers it.
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Destroy(previous);
                }
            }
        }

        internal void FinishActivity(Activity activity)
        {
            _looper.Post(() =>
            {
                if (!_activities.Contains(activity))
                {
                    return;
                }
                bool top = activity == CurrentActivity;
                if (top)
                {
                    activity.PerformPause();
                    Activity below = _activities.Count > 1 ? _activities[_activities.Count - 2] : null;
                    if (below != null)
                    {
                        below.PerformStart();
                        below.PerformResume();
                    }
                }
                activity.PerformStop();
                Destroy(activity);
                if (_activities.Count == 0)
                {
                    Print("app closed");
                }
            }, 0);
        }

        private void Destroy(Activity activity)
        {
            activity.PerformDestroy();
            _activities.Remove(activity);
            foreach (Window window in _windows.Where(w => w.Owner == activity).ToList())
            {
                RemoveWindow(window);
            }
        }

        // Windows and layout

        internal void AddWindow(Window window)
        {
            window.Root.AttachedWindow = window;
            _windows.Add(window);
            window.Root.DispatchAttached(true);
            ScheduleLayout();
        }

        internal void RemoveWindow(Window window)
        {
            window.SetFocus(null);
            window.Root.AttachedWindow = null;
            _windows.Remove(window);
            window.Root.DispatchAttached(false);
            ScheduleLayout();
        }

        internal void ScheduleLayout()
        {
            if (_layoutScheduled || _looper == null)
            {
                return;
            }
            _layoutScheduled = true;
            // A layout asked for by a layout listener waits for the next frame.
            _looper.Post(Traverse, _inTraversal ? 16 : 0);
        }

        /// <summary>Waits until nothing is due, layouts asked for by layout listeners included (a few frames at most).</summary>
        private void WaitSettled()
        {
            _looper.WaitIdle();
            for (int frames = 0; frames < 10 && _layoutScheduled; frames++)
            {
                Thread.Sleep(17);
                _looper.WaitIdle();
            }
        }

        /// <summary>An invalidated view is drawn in the next frame, without a layout pass.</summary>
        internal void ScheduleDraw()
        {
            if (_drawScheduled || _looper == null)
            {
                return;
            }
            _drawScheduled = true;
            _looper.Post(() =>
            {
                _drawScheduled = false;
                foreach (Window window in _windows.ToList())
                {
                    window.Draw();
                }
            }, 16);
        }

        private void Traverse()
        {
            _layoutScheduled = false;
            _inTraversal = true;
            foreach (Window window in _windows.ToList())
            {
                window.Layout(ScreenWidth, ScreenHeight);
            }
            foreach (Window window in _windows.ToList())
            {
                foreach (View view in Walk(window.Root, false))
                {
                    view.ObserverIfAny?.DispatchGlobalLayout();
                }
            }
            _inTraversal = false;
            foreach (Window window in _windows.ToList())
            {
                window.Draw();
            }
        }

        private static IEnumerable<View> Walk(View root, bool visibleOnly)
        {
            if (visibleOnly && root.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return root;
            if (root is ViewGroup group)
            {
                foreach (View child in group.Children.ToList())
                {
                    foreach (View v in Walk(child, visibleOnly))
                    {
                        yield return v;
                    }
                }
            }
        }

        // The user's commands

        public static string IdName(int id)
        {
            return id != -1 && ResourceIdManager.TryGet(id, out string kind, out string name) && kind == "id" ? name : null;
        }

        /// <summary>Each window and, indented, each visible view: class, id, text and state.</summary>
        public string Screen()
        {
            return Run(() =>
            {
                var sb = new StringBuilder();
                for (int i = 0; i < _windows.Count; i++)
                {
                    Window w = _windows[i];
                    sb.Append("window ").Append(i).Append(": ").Append(w.Kind).Append(' ').Append(w.Owner.GetType().Name)
                        .Append(" at ").Append(w.X).Append(',').Append(w.Y).Append(' ').Append(w.Root.Width).Append('x').Append(w.Root.Height).Append('\n');
                    Describe(sb, w.Root, 1);
                }
                return sb.ToString();
            });
        }

        /// <summary>A view's line and, below it, its children's; repeated leaf lines are counted once.</summary>
        private static void Describe(StringBuilder sb, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(Line(view)).Append('\n');
            if (!(view is ViewGroup group))
            {
                return;
            }
            var children = group.Children.Where(c => c.Visibility == ViewStates.Visible).ToList();
            for (int i = 0; i < children.Count; i++)
            {
                View child = children[i];
                int same = 1;
                while (!(child is ViewGroup) && i + same < children.Count && !(children[i + same] is ViewGroup) && Line(children[i + same]) == Line(child))
                {
                    same++;
                }
                if (same > 1)
                {
                    sb.Append(' ', (depth + 1) * 2).Append(Line(child)).Append(" (x").Append(same).Append(")\n");
                    i += same - 1;
                }
                else
                {
                    Describe(sb, child, depth + 1);
                }
            }
        }

        private static string Line(View view)
        {
            var sb = new StringBuilder(view.GetType().Name);
            string id = IdName(view.Id);
            if (id != null)
            {
                sb.Append(' ').Append(id);
            }
            sb.Append(view.Describe());
            if (view.Background != null && !(view.Background is Android.Graphics.Drawables.ColorDrawable))
            {
                sb.Append(" bg=").Append(view.Background.Name);
            }
            if (!view.Enabled)
            {
                sb.Append(" disabled");
            }
            if (view.Selected)
            {
                sb.Append(" selected");
            }
            if (view.Activated)
            {
                sb.Append(" activated");
            }
            if (view.Alpha == 0f)
            {
                sb.Append(" transparent");
            }
            if (view.IsFocused)
            {
                sb.Append(" focused");
            }
            return sb.ToString();
        }

        /// <summary>The nth visible view with this id name, in the order the screen lists them.</summary>
        public View Find(string id, int n = 0)
        {
            var found = _windows.ToList().SelectMany(w => Walk(w.Root, true)).Where(v => IdName(v.Id) == id).ToList();
            if (n >= found.Count)
            {
                throw new DeviceException(found.Count == 0 ? "no visible view " + id : "only " + found.Count + " visible views " + id);
            }
            return found[n];
        }

        /// <summary>Down, then a frame (its layout pass), then up, as a screen delivers a tap.</summary>
        public void Tap(string id, int n = 0)
        {
            View view = null;
            Run(() =>
            {
                view = Find(id, n);
                DeliverTouch(view, MotionEventActions.Down, view.Width / 2f, view.Height / 2f);
            });
            Run(() => DeliverTouch(view, MotionEventActions.Up, view.Width / 2f, view.Height / 2f));
        }

        /// <summary>A touch at view coordinates of the view with this id; down starts a gesture.</summary>
        public void Touch(string id, string action, float x, float y)
        {
            MotionEventActions a = action switch
            {
                "down" => MotionEventActions.Down,
                "move" => MotionEventActions.Move,
                "up" => MotionEventActions.Up,
                _ => throw new DeviceException("touch takes down, move or up")
            };
            Run(() =>
            {
                View view = a == MotionEventActions.Down || _gestureView == null ? Find(id) : _gestureView;
                DeliverTouch(view, a, x, y, true);
            });
        }

        /// <summary>
        /// As Android does with a down: the children under the point, topmost first, then the view
        /// itself; the one that takes it gets the rest of the gesture.
        /// </summary>
        private bool DownInto(View view, float rawX, float rawY)
        {
            if (view is ViewGroup group)
            {
                foreach (View child in group.Children.Reverse())
                {
                    int[] at = new int[2];
                    child.GetLocationOnScreen(at);
                    if (child.Visibility == ViewStates.Visible && rawX >= at[0] && rawX < at[0] + child.Width && rawY >= at[1] && rawY < at[1] + child.Height && DownInto(child, rawX, rawY))
                    {
                        return true;
                    }
                }
            }
            if (view.DispatchTouchEvent(EventFor(view, MotionEventActions.Down, rawX, rawY)))
            {
                _gestureTarget = view;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Down goes to the view and, while nobody takes it, up to its parents; the rest of the
        /// gesture goes to the view that took the down.
        /// </summary>
        private void DeliverTouch(View view, MotionEventActions action, float x, float y, bool intoChildren = false)
        {
            int[] location = new int[2];
            view.GetLocationOnScreen(location);
            float rawX = location[0] + x;
            float rawY = location[1] + y;
            if (action == MotionEventActions.Down)
            {
                _gestureView = view;
                _gestureTarget = null;
                if (intoChildren && DownInto(view, rawX, rawY))
                {
                    return;
                }
                // A tap's down goes first to the found view itself and then up through its
                // parents. Android's hit test starts at the deepest view under the point instead,
                // so here a child covering the view's centre never gets the tap.
                for (View target = intoChildren ? view.Parent as View : view; target != null; target = target.Parent as View)
                {
                    if (target.DispatchTouchEvent(EventFor(target, action, rawX, rawY)))
                    {
                        _gestureTarget = target;
                        break;
                    }
                }
                return;
            }
            _gestureTarget?.DispatchTouchEvent(EventFor(_gestureTarget, action, rawX, rawY));
            if (action == MotionEventActions.Up)
            {
                _gestureTarget = null;
                _gestureView = null;
            }
        }

        private static MotionEvent EventFor(View target, MotionEventActions action, float rawX, float rawY)
        {
            int[] location = new int[2];
            target.GetLocationOnScreen(location);
            return new MotionEvent(action, rawX - location[0], rawY - location[1], rawX, rawY);
        }

        /// <summary>Taps item n of a list, grid or spinner.</summary>
        public void Item(string id, int n)
        {
            Run(() =>
            {
                if (!(Find(id) is AdapterView list))
                {
                    throw new DeviceException(id + " is not a list");
                }
                if (n >= list.ChildCount)
                {
                    throw new DeviceException(id + " has " + list.ChildCount + " items");
                }
                // On Android, GetChildAt counts from the first visible item, so child n is
                // position n only while the list is not scrolled. Here both are n, and an item
                // past the created child views gives an error instead of a click.
                list.PerformItemClick(list.GetChildAt(n), n, list.RawAdapter.GetItemId(n));
            });
        }

        /// <summary>
        /// Focuses the field, clears it and types the text a key at a time into whichever field
        /// has the focus, as the soft keyboard would.
        /// </summary>
        public void Type(string id, string text)
        {
            Run(() =>
            {
                if (!(Find(id) is EditText field))
                {
                    throw new DeviceException(id + " is not a text field");
                }
                if (!field.Enabled)
                {
                    throw new DeviceException(id + " is disabled");
                }
                field.RequestFocus();
                if (field.Text.Length > 0)
                {
                    field.Text = "";
                }
                foreach (char c in text)
                {
                    EditText target = field.Window?.Focused as EditText ?? field;
                    if (target.MaxLength < 0 || target.Text.Length < target.MaxLength)
                    {
                        // Each key is appended at the end of the text, not inserted at the cursor
                        // as a real keyboard would.
                        target.Text += c;
                    }
                }
            });
        }

        /// <summary>The keyboard's Done key on a field.</summary>
        public void Done(string id)
        {
            Run(() =>
            {
                if (!(Find(id) is TextView field))
                {
                    throw new DeviceException(id + " is not a text field");
                }
                field.OnEditorAction(ImeAction.Done);
            });
        }

        /// <summary>An accelerometer reading for the registered listeners.</summary>
        public void Sensor(float x, float y, float z)
        {
            Run(() => SensorManager.Instance.Deliver(SensorType.Accelerometer, new[] { x, y, z }));
        }

        /// <summary>Back closes the top dialog, or else goes to the current activity.</summary>
        public void Back()
        {
            Run(() =>
            {
                Window top = _windows.LastOrDefault();
                if (top != null && top.Kind == "dialog")
                {
                    foreach (var d in DialogsOf(top))
                    {
                        // Every dialog shown in the top window is cancelled, including one made
                        // non-cancelable. On Android, back leaves a dialog open after
                        // SetCancelable(false).
                        d.Cancel();
                    }
                    return;
                }
                CurrentActivity?.OnBackPressed();
            });
        }

        private readonly List<Dialog> _dialogs = new List<Dialog>();

        internal void Track(Dialog dialog, bool showing)
        {
            if (showing)
            {
                _dialogs.Add(dialog);
            }
            else
            {
                _dialogs.Remove(dialog);
            }
        }

        private IEnumerable<Dialog> DialogsOf(Window window)
        {
            return _dialogs.Where(d => d.ShownIn == window).ToList();
        }

        /// <summary>Lets the UI thread run for this many milliseconds.</summary>
        public void Wait(int millis)
        {
            Thread.Sleep(millis);
            WaitSettled();
        }

        /// <summary>Closes the app: every activity is destroyed, then the UI thread ends.</summary>
        public void Quit()
        {
            if (_looper != null && Crash == null && _activities.Count > 0)
            {
                Run(() =>
                {
                    // Every activity gets pause and stop, including covered ones that were already
                    // stopped when another activity was launched over them. Android destroys those
                    // without pausing them again.
                    foreach (Activity activity in _activities.AsEnumerable().Reverse().ToList())
                    {
                        activity.PerformPause();
                        activity.PerformStop();
                        Destroy(activity);
                    }
                });
            }
            _looper?.Quit();
            if (Current == this)
            {
                Current = null;
            }
        }
    }
}
