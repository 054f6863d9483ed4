// Stand-in for Mono.Android's Java.Lang.Object: the base of Java-side objects. It has no public
// settable property, so sqlite-net maps none of it as a column of the rows that derive from it.
namespace Java.Lang
{
    public class Object : System.IDisposable, Android.Runtime.IJavaObject
    {
        public void Dispose()
        {
        }

        /// <summary>Java's clone(): an object that is not Cloneable cannot be copied.</summary>
        protected virtual Object Clone()
        {
            throw new CloneNotSupportedException(GetType().FullName);
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Boxed(value);
        }

        public static implicit operator Object(double value)
        {
            return new Boxed(value);
        }

        public static implicit operator Object(bool value)
        {
            return new Boxed(value);
        }

        /// <summary>The .NET value that this Java object wraps, or the object itself.</summary>
        internal virtual object JavaValue => this;
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException(string message) : base(message)
        {
        }
    }

    public sealed class String : Object
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        internal override object JavaValue => _value;

        public override string ToString() => _value;
    }

    internal sealed class Boxed : Object
    {
        private readonly object _value;

        public Boxed(object value)
        {
            _value = value;
        }

        internal override object JavaValue => _value;

        public override string ToString() => System.Convert.ToString(_value, System.Globalization.CultureInfo.CurrentCulture);
    }
}
