// Stand-in for Android.Net.Uri: a parsed "content://" or "file://" address, or a plain path.
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _value;

        private Uri(string value)
        {
            _value = value;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) => new Uri(baseUri._value.TrimEnd('/') + "/" + pathSegment);

        public string Scheme => _value.Contains("://") ? _value.Substring(0, _value.IndexOf("://")) : null;

        /// <summary>The path; a plain path or file uri gives the file's path.</summary>
        public string Path
        {
            get
            {
                if (!_value.Contains("://"))
                {
                    return _value;
                }
                string rest = _value.Substring(_value.IndexOf("://") + 3);
                return Scheme == "file" ? rest : rest.Substring(rest.IndexOf('/'));
            }
        }

        public override string ToString() => _value;
    }
}
