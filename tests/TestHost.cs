using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// The test runner has no entry assembly, but ClassFactory and the watchers look for their plug-ins beside it:
    /// running this (empty) program once makes it the entry assembly, in bin/ beside every plug-in.
    /// </summary>
    public static class TestHost
    {
        public static string BinDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        public static void EnsureEntryAssembly()
        {
            if (Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestHost).Assembly.Location);
            }
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ezeh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void Main() { }
    }
}
