// Stand-in for Mono.Android's Android.Runtime: Java collections and casts, and the resource
// id manager that maps the app's Resource ids to their kinds and names by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public interface IJavaObject
    {
    }

    public static class Extensions
    {
        /// <summary>
        /// This stub does a plain managed cast, which throws InvalidCastException when the object's
        /// managed type does not fit, unlike Mono.Android, which checks the cast against the Java
        /// object and can return a wrapper of another managed type.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class
        {
            return (TResult)(object)instance;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>A Java list that can travel as a Java.Lang.Object, e.g. a loader's result.</summary>
    public class JavaList<T> : Java.Lang.Object, IList<T>
    {
        private readonly List<T> _items;

        public JavaList()
        {
            _items = new List<T>();
        }

        public JavaList(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public T this[int index] { get => _items[index]; set => _items[index] = value; }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(T item) => _items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        public int IndexOf(T item) => _items.IndexOf(item);
        public void Insert(int index, T item) => _items.Insert(index, item);
        public bool Remove(T item) => _items.Remove(item);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>
    /// Knows every resource id of the app (its Resource class) and of the framework
    /// (Android.Resource): id to kind and name, and back.
    /// </summary>
    public static class ResourceIdManager
    {
        private static readonly object Lock = new object();
        private static Dictionary<int, (string Kind, string Name)> _byId;
        private static Dictionary<(string, string), int> _byName;
        private static Type _appResource;

        /// <summary>
        /// Does nothing in this stub; Mono.Android's version calls the app's
        /// Resource.UpdateIdValues to bring library resource ids up to date.
        /// </summary>
        public static void UpdateIdValues()
        {
        }

        /// <summary>The app's Resource class: the one beside the launcher activity.</summary>
        public static Type AppResource
        {
            get
            {
                Load();
                return _appResource;
            }
        }

        internal static void SetAppAssembly(Assembly assembly)
        {
            lock (Lock)
            {
                _appResource = assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
                _byId = null;
            }
        }

        private static void Load()
        {
            lock (Lock)
            {
                if (_byId != null)
                {
                    return;
                }
                _byId = new Dictionary<int, (string, string)>();
                _byName = new Dictionary<(string, string), int>();
                if (_appResource == null)
                {
                    _appResource = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => !a.IsDynamic && a != typeof(ResourceIdManager).Assembly)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                        .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
                }
                foreach (Type owner in new[] { typeof(Android.Resource), _appResource })
                {
                    if (owner == null)
                    {
                        continue;
                    }
                    foreach (Type kind in owner.GetNestedTypes())
                    {
                        foreach (FieldInfo f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (f.FieldType != typeof(int))
                            {
                                continue;
                            }
                            if (kind.Name == "Styleable")
                            {
                                continue;
                            }
                            int value = (int)f.GetValue(null);
                            string k = KindFolder(kind.Name);
                            // Framework names are written @android:id/content in layouts.
                            bool framework = owner == typeof(Android.Resource);
                            string name = framework ? f.Name.ToLowerInvariant() : f.Name;
                            _byId.TryAdd(value, (k, name));
                            _byName.TryAdd((framework ? "android:" + k : k, name), value);
                        }
                    }
                }
            }
        }

        /// <summary>The folder (anim, drawable, layout, string, id ...) of a Resource class.</summary>
        public static string KindFolder(string kindClass)
        {
            switch (kindClass)
            {
                case "Animation": return "anim";
                case "Animator": return "animator";
                case "Attribute": return "attr";
                case "Dimension": return "dimen";
                default: return kindClass.ToLowerInvariant();
            }
        }

        public static bool TryGet(int id, out string kind, out string name)
        {
            Load();
            if (_byId.TryGetValue(id, out var entry))
            {
                kind = entry.Kind;
                name = entry.Name;
                return true;
            }
            kind = null;
            name = null;
            return false;
        }

        public static int GetId(string kind, string name)
        {
            Load();
            return _byName.TryGetValue((kind, name), out int id) ? id : 0;
        }
    }
}

namespace Android
{
    /// <summary>The framework's own resources that the app uses.</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Empty = 16908292;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Year = 16909401;
            public const int Month = 16909402;
            public const int Day = 16909403;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
