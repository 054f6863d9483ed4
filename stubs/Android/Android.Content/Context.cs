// Stand-in for Android.Content: contexts, intents, preferences, loaders and the content
// resolver. The app's personal folder is $HOME; its resources and assets lie beside its assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";
        public const string SensorService = "sensor";
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Resources Resources => Resources.App;
        public AssetManager Assets => Resources.Assets;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual string PackageName => PackageManager.Instance.Manifest.Package;

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public abstract Java.Lang.Object GetSystemService(string name);

        public virtual void StartActivity(Intent intent)
        {
            StandIn.Device.Current.StartActivity(this, intent);
        }

        /// <summary>
        /// Only the attribute values written on the element are read. Android also fills attributes
        /// from the element's style and the theme.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs)
        {
            return new TypedArray(set, attrs);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoAnimation = 0x10000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000
    }

    public class Intent : Java.Lang.Object
    {
        /// <summary>
        /// packageContext is ignored here. Android uses it to take the package for the intent's
        /// component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    /// <summary>
    /// Preferences kept in an XML file under $HOME/shared_prefs, as Android keeps them. Each read
    /// goes to the file, so a new HOME is a new install.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly object Lock = new object();
        private readonly string _file;

        private SharedPreferences(string file)
        {
            _file = file;
        }

        internal static SharedPreferences Get(string name)
        {
            return new SharedPreferences(Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", "shared_prefs", name + ".xml"));
        }

        private Dictionary<string, object> Load()
        {
            var values = new Dictionary<string, object>();
            lock (Lock)
            {
                if (File.Exists(_file))
                {
                    foreach (XElement e in XDocument.Load(_file).Root.Elements())
                    {
                        string key = (string)e.Attribute("name");
                        switch (e.Name.LocalName)
                        {
                            case "int": values[key] = (int)e.Attribute("value"); break;
                            case "boolean": values[key] = (bool)e.Attribute("value"); break;
                            default: values[key] = e.Value; break;
                        }
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// A key that holds a value of another type gives defValue here. Android throws
        /// ClassCastException instead.
        /// </summary>
        public int GetInt(string key, int defValue) => Load().TryGetValue(key, out object v) && v is int i ? i : defValue;
        public string GetString(string key, string defValue) => Load().TryGetValue(key, out object v) && v is string s ? s : defValue;
        public bool GetBoolean(string key, bool defValue) => Load().TryGetValue(key, out object v) && v is bool b ? b : defValue;
        public bool Contains(string key) => Load().ContainsKey(key);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        private void Save(Dictionary<string, object> changes)
        {
            lock (Lock)
            {
                Dictionary<string, object> values = Load();
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        values.Remove(change.Key);
                    }
                    else
                    {
                        values[change.Key] = change.Value;
                    }
                }
                var root = new XElement("map");
                foreach (var entry in values)
                {
                    switch (entry.Value)
                    {
                        case int i: root.Add(new XElement("int", new XAttribute("name", entry.Key), new XAttribute("value", i))); break;
                        case bool b: root.Add(new XElement("boolean", new XAttribute("name", entry.Key), new XAttribute("value", b ? "true" : "false"))); break;
                        default: root.Add(new XElement("string", new XAttribute("name", entry.Key), entry.Value)); break;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_file));
                new XDocument(root).Save(_file);
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _prefs;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences prefs)
            {
                _prefs = prefs;
            }

            public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { _changes[key] = null; return this; }

            public bool Commit()
            {
                _prefs.Save(_changes);
                // The result is always true here. A failed write throws instead of returning
                // false, as Android would.
                return true;
            }

            /// <summary>
            /// The file is written at once, on the caller's thread. Android's Apply updates memory
            /// at once and writes the disk file later in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    /// <summary>Loads data for a LoaderManager and delivers it to the registered listener.</summary>
    public class Loader : Java.Lang.Object
    {
        public Loader(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        internal Action<Loader, Java.Lang.Object> Listener;
        internal int Id;

        public void ForceLoad()
        {
            OnForceLoad();
        }

        protected virtual void OnForceLoad()
        {
        }

        public virtual void DeliverResult(Java.Lang.Object data)
        {
            Listener?.Invoke(this, data);
        }
    }

    /// <summary>Runs LoadInBackground off the UI thread and delivers the result on it.</summary>
    public abstract class AsyncTaskLoader : Loader
    {
        protected AsyncTaskLoader(Context context) : base(context)
        {
        }

        public abstract Java.Lang.Object LoadInBackground();

        protected override void OnForceLoad()
        {
            var looper = Android.OS.Looper.MainLooper;
            var handler = new Android.OS.Handler(looper);
            looper.BeginBackground();
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    Java.Lang.Object data = LoadInBackground();
                    handler.Post(() => DeliverResult(data));
                }
                finally
                {
                    looper.EndBackground();
                }
            });
        }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return SharedPreferences.Get(context.PackageName + "_preferences");
        }
    }
}
