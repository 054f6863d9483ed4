// Stand-in for Android.App.Activity: a screen with its window, fragments and loaders. The device
// runs its lifecycle.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Activity : Context
    {
        private Window _window;
        private FragmentManager _fragmentManager;
        private LoaderManager _loaderManager;
        private IWindowManager _windowManager;

        public Activity()
        {
        }

        public Window Window => _window ??= new Window(this);
        public FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
        public LoaderManager LoaderManager => _loaderManager ??= new LoaderManager();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public IWindowManager WindowManager => _windowManager ??= new WindowManagerImpl(this);
        public Intent Intent { get; internal set; }
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Android throws SuperNotCalledException when an override of OnCreate or another lifecycle
        /// callback does not call the base method. The bases in this stub are empty, and nothing
        /// checks that call.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        /// <summary>Back pops the fragment back stack, or else closes the activity.</summary>
        public virtual void OnBackPressed()
        {
            if (!FragmentManager.PopBackStackImmediate())
            {
                Finish();
            }
        }

        public void Finish()
        {
            IsFinishing = true;
            StandIn.Device.Current.FinishActivity(this);
        }

        public void SetContentView(int layoutResID)
        {
            var content = (ViewGroup)Window.DecorView;
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content, true);
        }

        public void SetContentView(View view)
        {
            var content = (ViewGroup)Window.DecorView;
            content.RemoveAllViews();
            content.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Window.DecorView.FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler().Post(action);
            }
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case WindowService: return (Java.Lang.Object)WindowManager;
                case InputMethodService: return new InputMethodManager(this);
                case SensorService: return SensorManager.Instance;
                case LayoutInflaterService: return LayoutInflater;
                default: return null;
            }
        }

        // The device drives the lifecycle through these.

        internal void PerformCreate()
        {
            // As Android's base OnCreate does, the fragments are created first, so a fragment
            // declared in the layout stays created.
            FragmentManager.DispatchState(FragmentManager.Created);
            // Android passes the saved-state bundle when it recreates an activity. This stub
            // always passes null, so restore code is never given a bundle.
            OnCreate(null);
            FragmentManager.DispatchState(FragmentManager.ActivityCreated);
        }

        internal void PerformStart()
        {
            OnStart();
            FragmentManager.DispatchState(FragmentManager.Started);
        }

        internal void PerformResume()
        {
            FragmentManager.StateSaved = false;
            OnResume();
            FragmentManager.DispatchState(FragmentManager.Resumed);
        }

        internal void PerformPause()
        {
            FragmentManager.DispatchState(FragmentManager.Started);
            OnPause();
        }

        internal void PerformStop()
        {
            if (!IsFinishing)
            {
                OnSaveInstanceState(new Bundle());
                FragmentManager.StateSaved = true;
            }
            FragmentManager.DispatchState(FragmentManager.ActivityCreated);
            OnStop();
        }

        internal void PerformDestroy()
        {
            FragmentManager.DispatchState(FragmentManager.Initializing);
            OnDestroy();
        }
    }

    /// <summary>Starts loaders for a fragment or activity and hands their results to its callbacks.</summary>
    public class LoaderManager : Java.Lang.Object
    {
        private readonly System.Collections.Generic.Dictionary<int, Loader> _loaders = new System.Collections.Generic.Dictionary<int, Loader>();

        public interface ILoaderCallbacks
        {
            Loader OnCreateLoader(int id, Bundle args);
            void OnLoadFinished(Loader loader, Java.Lang.Object data);
            void OnLoaderReset(Loader loader);
        }

        public Loader InitLoader(int id, Bundle args, ILoaderCallbacks callback)
        {
            if (!_loaders.TryGetValue(id, out Loader loader))
            {
                loader = callback.OnCreateLoader(id, args);
                loader.Id = id;
                _loaders[id] = loader;
            }
            // When an existing loader already has data, Android delivers its last result to the
            // new callbacks at once. This stub only re-points the listener and delivers nothing
            // here.
            loader.Listener = callback.OnLoadFinished;
            return loader;
        }
    }
}
