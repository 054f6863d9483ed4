using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KidsGeldWijs.Tests
{
    /// <summary>
    /// Points HOME, the app's personal folder, at a fresh folder before the first BusinessLogic
    /// call, and empties it before each test: database, preferences and pictures.
    /// </summary>
    public abstract class AppTest
    {
        protected static readonly string Home = Path.Combine(Path.GetTempPath(), "kidsgeldwijs-tests-" + Guid.NewGuid().ToString("N"));

        static AppTest()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Home);
        }

        protected AppTest()
        {
            // A new process: the app's singletons (BusinessLogic with its listeners, Popup,
            // LoginMonitor ...) start again.
            foreach (Type type in new[] { typeof(Jeugdsparen_Common.BusinessLogic), typeof(nl.velnonix.kidsgeldwijs.Splash) }.SelectMany(t => t.Assembly.GetTypes()))
            {
                type.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
            }
            foreach (string dir in Directory.GetDirectories(Home))
            {
                Directory.Delete(dir, true);
            }
            foreach (string file in Directory.GetFiles(Home))
            {
                File.Delete(file);
            }
        }
    }
}
