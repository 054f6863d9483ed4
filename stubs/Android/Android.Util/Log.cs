// Stand-in for Android.Util.Log: writes each line to standard output, as logcat would show it.
namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg, params object[] args)
        {
            return Write("D", tag, args.Length > 0 ? string.Format(msg, args) : msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        private static int Write(string level, string tag, string msg)
        {
            System.Console.WriteLine(level + "/" + tag + ": " + msg);
            return 0;
        }
    }
}
