// Stand-in for Mono.Android's Java.Lang exceptions and runnables: Java throwables are .NET
// exceptions, as in Xamarin.
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Only the message constructor is given here, while Java's RuntimeException also has a
    /// parameterless one.
    /// </summary>
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly System.Action _action;

        public Runnable(System.Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action();
        }
    }
}
