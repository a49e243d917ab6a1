/*
 * Tests small utilities on their own: connection-string masking, database-name substitution,
 * service file lookup, and the file-system and registry wrappers. They also cover the eventing
 * queue and the timer adapter. WinServiceFileLocatorService gets its service command line from
 * ImagePath, which returns a fixed string, so no installed service is needed. The registry test
 * removes its key in a finally block through the framework registry, apart from the wrapper it
 * checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using EldeTro;
using EldeTro.Exceptions;
using EldeTro.Services.Database;
using EldeTro.Services.WindowsService;
using EldeTro.Utils;
using Xunit;

namespace Tests.EldeTro
{
    public class UtilityTests
    {
        [Fact]
        public void ConnectionStringsMaskThePassword()
        {
            // The other settings stay untouched; a six-character password comes back as seven
            // asterisks, so the exact mask is asserted.
            string safe = ConnectionStrings.GetSafeConnectionString("Data Source=127.0.0.1;User ID=sa;Password=secret");
            Assert.DoesNotContain("secret", safe);
            Assert.Contains("User ID=sa", safe);
            Assert.Contains("Password=*******", safe);
        }

        [Fact]
        public void SqlConnectionStringModifierFillsInTheDatabaseName()
        {
            ISqlConnectionStringModifier modifier = new SqlConnectionStringModifier();
            // The token is replaced by the name. An input without the token, an empty input or a
            // null name each throws.
            Assert.Equal("Server=x;Database=db1", modifier.Modify("Server=x;Database=@@DATABASENAME@@", "db1"));
            Assert.Throws<SqlConnectionStringModifierException>(() => modifier.Modify("Server=x;Database=db", "db1"));
            Assert.Throws<SqlConnectionStringModifierException>(() => modifier.Modify("", "db1"));
            Assert.Throws<SqlConnectionStringModifierException>(() => modifier.Modify("Database=@@DATABASENAME@@", null));
        }

        [Fact]
        public void WinServiceFileLocatorLeavesTheArgumentsOut()
        {
            // The image path quotes the executable and appends arguments; GetFilePath must return
            // only the quoted part.
            var locator = new WinServiceFileLocatorService(new ImagePath(@"""C:\Program Files\Svc\svc.exe"" -config C:\Svc\svc.config.xml"));
            Assert.Equal(@"C:\Program Files\Svc\svc.exe", locator.GetFilePath("svc"));
        }

        [Fact]
        public void FileSystemCreatesListsReadsAndDeletes()
        {
            IFileSystem fs = new FileSystem();
            string dir = Path.Combine(TestHost.NewTempDir(), "a");
            string sub = Path.Combine(dir, "b");
            fs.CreateDir(sub);
            // A second CreateDir on an existing folder must not throw.
            fs.CreateDir(sub);
            fs.CreateFile(Path.Combine(dir, "f.bin"), 1000);
            fs.SaveToTextFile(Path.Combine(sub, "t.txt"), "hello");

            Assert.True(fs.DirectoryExists(sub));
            Assert.True(fs.FileExists(Path.Combine(dir, "f.bin")));
            Assert.Equal(1000, fs.GetFileLen(Path.Combine(dir, "f.bin")));
            // A missing file reports length 0 instead of throwing.
            Assert.Equal(0, fs.GetFileLen(Path.Combine(dir, "none")));
            Assert.Equal("hello", fs.LoadTextFile(Path.Combine(sub, "t.txt")));
            Assert.Equal(new[] { sub }, fs.GetDirectories(dir));
            // Without recursion only f.bin is found; with recursion t.txt in the subfolder is
            // found too.
            Assert.Single(fs.GetFiles(dir, false));
            Assert.Equal(new[] { "f.bin", "t.txt" }, fs.GetFiles(dir, true).Select(f => f.Name).OrderBy(n => n));
            Assert.True(fs.GetHardDriveFreeSpace(Path.GetPathRoot(dir)) > 0);

            fs.DeleteDir(dir);
            // Deleting a folder that is already gone is tolerated.
            fs.DeleteDir(dir);
            Assert.False(fs.DirectoryExists(dir));
        }

        [Fact]
        public void RegistrySetsGetsListsAndDeletesValues()
        {
            // Mono emulates HKEY_LOCAL_MACHINE under /etc/mono/registry.
            string parent = @"HKEY_LOCAL_MACHINE\SOFTWARE\EZEHTests";
            // A unique subkey name keeps repeated runs from colliding.
            string name = Guid.NewGuid().ToString("N");
            IRegistry registry = new Registry();
            try
            {
                // Set creates the missing subkey along with the value.
                registry.Set(parent + @"\" + name, "Value", "x");

                Assert.Equal("x", registry.Get(parent + @"\" + name, "Value"));
                Assert.Contains(name, registry.GetSubKeyNames(parent));
                registry.DeleteValue(parent + @"\" + name, "Value");
                Assert.Null(registry.Get(parent + @"\" + name, "Value"));
                // A missing key yields null subkey names, not an empty list.
                Assert.Null(registry.GetSubKeyNames(parent + @"\none"));
            }
            finally
            {
                // false makes a missing key no error, so cleanup also works when Set failed.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"software\ezehtests\" + name, false);
            }
        }

        [Fact]
        public void EventableQueueRaisesEnqueuedAndKeepsOrder()
        {
            var queue = new EventableQueue<int>();
            int raised = 0;
            // The handler records Count at the time of the event; a value of 2 shows the event
            // fires after the item is added.
            queue.Enqueued += (s, e) => raised = queue.Count;
            queue.Enqueue(1);
            queue.Enqueue(2);

            Assert.Equal(2, raised);
            Assert.Equal(1, queue.Dequeue());
            Assert.Equal(2, queue.Dequeue());
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void SystemTimerAdapterRaisesElapsedThroughITimer()
        {
            ITimer timer = new SystemTimerAdapter(50);
            using (var fired = new ManualResetEventSlim())
            {
                ElapsedEventHandler handler = (s, e) => fired.Set();
                timer.Elapsed += handler;
                // With AutoReset off the timer fires once and then reports itself disabled.
                timer.AutoReset = false;
                timer.Start();

                // Allows up to five seconds for a 50 ms interval.
                Assert.True(fired.Wait(5000));
                Assert.False(timer.Enabled);
                timer.Close();
            }
        }

        /// <summary>
        /// Returns the same command line for any service name.
        /// </summary>
        private class ImagePath : IServiceImagePathService
        {
            private readonly string path;

            public ImagePath(string path)
            {
                this.path = path;
            }

            public string GetServiceImagePath(string serviceName)
            {
                return path;
            }
        }
    }
}
