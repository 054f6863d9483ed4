// Stand-in for Android.Content.Res: the app's resources, read from the Resources folder that is
// copied beside the app's assembly (values/*.xml, layout, drawable, anim, raw ...), and its assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static Resources _app;
        private readonly Dictionary<(string Kind, string Name), XElement> _values = new Dictionary<(string, string), XElement>();

        private Resources(string appDirectory)
        {
            Root = System.IO.Path.Combine(appDirectory, "Resources");
            Assets = new AssetManager(System.IO.Path.Combine(appDirectory, "Assets"));
            // Only the unqualified values folder is read. Android also picks values-* folders by
            // locale, density and other qualifiers.
            string values = System.IO.Path.Combine(Root, "values");
            if (Directory.Exists(values))
            {
                foreach (string file in Directory.GetFiles(values, "*.xml"))
                {
                    foreach (XElement e in XDocument.Load(file).Root.Elements())
                    {
                        string kind = e.Name.LocalName;
                        if (kind == "string-array" || kind == "integer-array")
                        {
                            kind = "array";
                        }
                        _values[(kind, (string)e.Attribute("name"))] = e;
                    }
                }
            }
        }

        /// <summary>The resources of the app whose Resource class the ResourceIdManager knows.</summary>
        public static Resources App
        {
            get
            {
                if (_app == null)
                {
                    Type resource = ResourceIdManager.AppResource;
                    _app = new Resources(System.IO.Path.GetDirectoryName(resource.Assembly.Location));
                }
                return _app;
            }
        }

        public string Root { get; }
        public AssetManager Assets { get; }
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>The kind and name of a resource id; an unknown id is an error, as on Android.</summary>
        internal static (string Kind, string Name) Entry(int id)
        {
            if (ResourceIdManager.TryGet(id, out string kind, out string name))
            {
                return (kind, name);
            }
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        private XElement ValueOf(int id, string kind)
        {
            var entry = Entry(id);
            if (_values.TryGetValue((kind, entry.Name), out XElement e))
            {
                return e;
            }
            throw new NotFoundException(kind + "/" + entry.Name);
        }

        /// <summary>The file of a file-based resource (layout, drawable, anim, raw ...).</summary>
        public string FilePath(int id)
        {
            var entry = Entry(id);
            // Only the unqualified folder is searched, so a file in drawable-hdpi or a similar
            // qualified folder is not found.
            string dir = System.IO.Path.Combine(Root, entry.Kind);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, entry.Name + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                throw new NotFoundException(entry.Kind + "/" + entry.Name);
            }
            return file;
        }

        public string GetString(int id)
        {
            return Unescape(ValueOf(id, "string").Value);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return JavaFormat.Format(GetString(id), formatArgs.Select(a => a?.JavaValue).ToArray());
        }

        public string[] GetStringArray(int id)
        {
            return ValueOf(id, "array").Elements("item").Select(e => Resolve(e.Value)).ToArray();
        }

        public Color GetColor(int id)
        {
            return Color.ParseColor(Resolve(ValueOf(id, "color").Value.Trim()));
        }

        public float GetDimension(int id)
        {
            return ParseDimension(ValueOf(id, "dimen").Value);
        }

        /// <summary>A colour resource gives a drawable of that colour, as on Android.</summary>
        public Drawable GetDrawable(int id)
        {
            if (Entry(id).Kind == "color")
            {
                return new ColorDrawable(GetColor(id));
            }
            return Drawable.CreateFromResource(this, id);
        }

        public System.IO.Stream OpenRawResource(int id)
        {
            return File.OpenRead(FilePath(id));
        }

        public string GetResourceName(int id)
        {
            var entry = Entry(id);
            return Android.Content.PM.PackageManager.Instance.Manifest.Package + ":" + entry.Kind + "/" + entry.Name;
        }

        public string GetResourceEntryName(int id)
        {
            return Entry(id).Name;
        }

        /// <summary>A value written in a layout or values file: "@string/x", "@dimen/x", or literal.</summary>
        public string Resolve(string value)
        {
            if (value != null && value.StartsWith("@") && value.Contains("/"))
            {
                string kind = value.Substring(1, value.IndexOf('/') - 1);
                string name = value.Substring(value.IndexOf('/') + 1);
                if (_values.TryGetValue((kind, name), out XElement e))
                {
                    return Resolve(kind == "string" ? Unescape(e.Value) : e.Value.Trim());
                }
            }
            return value;
        }

        public float ParseDimension(string value)
        {
            value = Resolve(value.Trim());
            Match m = Regex.Match(value, @"^(-?[0-9.]+)\s*(dp|dip|px|sp|pt)?$");
            if (!m.Success)
            {
                throw new NotFoundException("dimension " + value);
            }
            float number = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            // sp and pt are scaled by Density here, like dp. Android scales sp by the font scale,
            // pt by xdpi/72, and also accepts in and mm.
            return m.Groups[2].Value == "px" ? number : number * DisplayMetrics.Density;
        }

        private static string Unescape(string text)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char c = text[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else
                {
                    sb.Append(text[i]);
                }
            }
            string s = sb.ToString();
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        private readonly string _root;

        internal AssetManager(string root)
        {
            _root = root;
        }

        public System.IO.Stream Open(string fileName)
        {
            string path = System.IO.Path.Combine(_root, fileName);
            if (!File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }
            return new AssetInputStream(fileName, path);
        }

        public string[] List(string path)
        {
            string dir = System.IO.Path.Combine(_root, path);
            return Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(System.IO.Path.GetFileName).ToArray() : new string[0];
        }

        public sealed class AssetInputStream : FileStream
        {
            internal AssetInputStream(string assetName, string path) : base(path, FileMode.Open, FileAccess.Read)
            {
                AssetName = assetName;
            }

            public string AssetName { get; }
        }
    }

    /// <summary>The values of a styleable's attributes, read from a layout element.</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly string[] _values;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _values = attrs.Select(a => ResourceIdManager.TryGet(a, out _, out string name) ? set?.GetAttributeValue(null, name) : null).ToArray();
        }

        public string GetString(int index)
        {
            // The raw attribute text is returned, so a reference such as @string/x is not
            // resolved. Android's TypedArray gives the referenced string.
            return index < _values.Length ? _values[index] : null;
        }

        public void Recycle()
        {
        }
    }

    /// <summary>Formats a string with Java's format syntax (%s, %1$s, %d, %.2f, %%).</summary>
    public static class JavaFormat
    {
        public static string Format(string format, object[] args)
        {
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([a-zA-Z%])", m =>
            {
                char conversion = m.Groups[5].Value[0];
                if (conversion == '%')
                {
                    return "%";
                }
                if (conversion == 'n')
                {
                    return "\n";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object arg = index < args.Length ? args[index] : null;
                string precision = m.Groups[4].Value;
                // Flags and width are ignored, and only f uses the precision. Other letters such
                // as x or S give the argument's plain text, where Java would give hex or upper
                // case.
                switch (char.ToLowerInvariant(conversion))
                {
                    case 'd':
                        return Convert.ToInt64(arg, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture);
                    case 'f':
                        return Convert.ToDouble(arg, CultureInfo.CurrentCulture).ToString("F" + (precision == "" ? "6" : precision), CultureInfo.CurrentCulture);
                    default:
                        return arg == null ? "null" : Convert.ToString(arg, CultureInfo.CurrentCulture);
                }
            });
        }
    }
}
