using System;
using System.IO;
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
