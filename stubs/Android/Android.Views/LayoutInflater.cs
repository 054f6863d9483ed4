// Stand-in for Android.Views.LayoutInflater: builds views from the app's layout files
// (Resources/layout/*.axml). Plain names are Android widgets; dotted names are the app's own
// views; <fragment class=...> asks the activity's FragmentManager for the fragment's view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using System.Reflection;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement element = XDocument.Load(Context.Resources.FilePath(resource)).Root;
            // With a null root the merge children reach a null parent here, while Android throws
            // InflateException for merge unless a root is given and attachToRoot is true.
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, root);
                return root;
            }
            View view = CreateView(element, root);
            InflateChildren(element, view as ViewGroup);
            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    // Skipped here, while Android gives the focus to the enclosing view.
                    case "requestFocus":
                        continue;
                    case "include":
                        // Only the layout attribute is read, while Android also applies the
                        // include's id and layout_ attributes to the included root.
                        Inflate(ResolveReference("layout", child.Attribute("layout").Value), parent, true);
                        continue;
                    case "fragment":
                        InflateFragment(child, parent);
                        continue;
                }
                View view = CreateView(child, parent);
                InflateChildren(child, view as ViewGroup);
                view.FinishInflate();
                parent.AddView(view);
            }
        }

        private void InflateFragment(XElement element, ViewGroup parent)
        {
            var attrs = Attributes(element);
            string className = attrs.GetAttributeValue(null, "class") ?? attrs.GetAttributeValue(null, "name");
            var activity = (Android.App.Activity)Context;
            View view = activity.FragmentManager.InflateFragment(FindType(className), attrs, parent);
            parent.AddView(view, parent.GenerateLayoutParams(attrs));
        }

        private View CreateView(XElement element, ViewGroup parent)
        {
            string name = element.Name.LocalName;
            if (name == "view")
            {
                name = element.Attribute("class").Value;
            }
            IAttributeSet attrs = Attributes(element);
            View view = (View)Activator.CreateInstance(FindType(name), Context, attrs);
            if (parent != null)
            {
                view.LayoutParameters = parent.GenerateLayoutParams(attrs);
            }
            return view;
        }

        private static IAttributeSet Attributes(XElement element)
        {
            var values = new Dictionary<string, string>();
            foreach (XAttribute a in element.Attributes())
            {
                if (!a.IsNamespaceDeclaration)
                {
                    // Keyed by local name only, so android:x and app:x collide and the later one
                    // wins, while Android keeps their namespaces apart.
                    values[a.Name.LocalName] = a.Value;
                }
            }
            return new AttributeSet(values);
        }

        private static Type FindType(string name)
        {
            lock (Types)
            {
                if (Types.TryGetValue(name, out Type cached))
                {
                    return cached;
                }
                Type type;
                if (!name.Contains("."))
                {
                    Assembly mine = typeof(View).Assembly;
                    type = mine.GetType("Android.Widget." + name) ?? mine.GetType("Android.Views." + name);
                }
                else
                {
                    type = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => !a.IsDynamic)
                        .Select(a => a.GetType(name, false, true))
                        .FirstOrDefault(t => t != null);
                }
                Types[name] = type ?? throw new InflateException("Error inflating class " + name);
                return type;
            }
        }

        /// <summary>The id of "@+id/x", "@id/x" or "@android:id/x".</summary>
        public static int ResolveId(string value)
        {
            return ResolveReference("id", value);
        }

        internal static int ResolveReference(string kind, string value)
        {
            bool framework = value.StartsWith("@android:");
            string name = value.Substring(value.IndexOf('/') + 1);
            int id = ResourceIdManager.GetId(framework ? "android:" + kind : kind, name);
            if (id == 0)
            {
                throw new InflateException("No resource " + value);
            }
            return id;
        }

        /// <summary>A drawable written in a layout: "@drawable/x", "@color/x", "#rrggbb" or "@null".</summary>
        public static Drawable ResolveDrawable(Resources resources, string value)
        {
            if (value == "@null")
            {
                return null;
            }
            if (value.StartsWith("#") || value.StartsWith("@color/") || value.StartsWith("@android:color/"))
            {
                return new ColorDrawable(Color.ParseColor(value == "@android:color/transparent" ? "#00000000" : resources.Resolve(value)));
            }
            return resources.GetDrawable(ResolveReference("drawable", value));
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }
}
