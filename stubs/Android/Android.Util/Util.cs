// Stand-in for Android.Util: the screen's metrics (1280 x 800 px, density 1.0), layout
// attributes and units.
using System.Collections.Generic;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density = 1.0f;
        public float ScaledDensity = 1.0f;
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    /// <summary>The attributes of one layout element, by their local names.</summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
        int AttributeCount { get; }
    }

    internal sealed class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly Dictionary<string, string> _values;

        public AttributeSet(Dictionary<string, string> values)
        {
            _values = values;
        }

        public string GetAttributeValue(string namespaceUri, string name) => _values.TryGetValue(name, out string v) ? v : null;

        public int AttributeCount => _values.Count;
    }
}
