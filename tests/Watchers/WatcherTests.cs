/*
 * Runs each kind of watcher from an entry built by Watch.Entry: the test sets it up, feeds it
 * input (files dropped into a folder, a free-space check, bytes on a serial pair, the alive
 * timer), then polls the database, the files or the day's log with Watch.Until, and sets it down
 * in a finally block. The folder and byte-by-byte serial tests also check that a set-down watcher
 * takes no more input, and that a new watcher from the same entry carries on. GUIDs in names and
 * files keep each run's rows and log lines apart from earlier runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using EZEventHandler.Watchers;
using Xunit;

namespace Tests.Watchers
{
    public class WatcherTests
    {
        [Fact]
        public void FolderWatcher_SendsEachNewFileToFolderStoredProcedure_UntilSetDown()
        {
            string dir = TestHost.NewTempDir(), watched = Path.Combine(dir, "in");
            // fileFilter "*.txt" matches the names Drop gives, and the GUID in Name keeps this job
            // apart from others in the same database.
            var entry = Watch.Entry("<Folder Class=\"FolderStoredProcedure\" Name=\"In" + Guid.NewGuid().ToString("N") + "\" StoredProcedureName=\"dbo.ImportFile\" ConnectionString=\""
                + Watch.ConnectionString + "\" FailedFolder=\"" + Path.Combine(dir, "failed") + "\" fileFilter=\"*.txt\">" + watched + "</Folder>");
            EZFileSystemWatcher watcher = new EZFileSystemWatcher(entry);
            watcher.SetUp();
            string first = Drop(watched, "first"), second;
            try
            {
                // A taken file leaves the watched folder, so its absence marks that the watcher
                // picked it up.
                Assert.True(Watch.Until(() => !File.Exists(first)), "the file stays in the watched folder");
                // Rows are keyed by the full path Drop returned, so only this run's file can
                // match.
                Assert.Equal(new[] { "first\r\n" }, Watch.Rows("SELECT filedata FROM dbo.importedfiles WHERE filename = @v", first));
            }
            finally
            {
                watcher.SetDown();
            }

            second = Drop(watched, "second");
            // Watch.Until can only wait for something to happen, so a fixed pause gives a watcher
            // that still listened time to take the file before the assertion.
            Thread.Sleep(1500);
            Assert.True(File.Exists(second), "a set-down watcher still takes files");

            // As the service loads the job again: a new watcher from the same entry takes the files already there.
            watcher = new EZFileSystemWatcher(entry);
            watcher.SetUp();
            try
            {
                // Exactly one row means the file left behind by the set-down watcher was stored
                // once, by the new watcher, and not twice.
                Assert.True(Watch.Until(() => Watch.Rows("SELECT filedata FROM dbo.importedfiles WHERE filename = @v", second).Count == 1), "not stored again");
            }
            finally
            {
                watcher.SetDown();
            }
        }

        /// <summary>
        /// Writes the file beside the folder first and moves it in, so the watcher never sees it half written.
        /// </summary>
        static string Drop(string folder, string text)
        {
            string name = Guid.NewGuid().ToString("N") + ".txt", file = Path.Combine(folder, name);
            // The file is written in the parent folder (dir) and renamed in, so it appears in the
            // watched folder complete.
            File.WriteAllText(Path.Combine(folder, "..", name), text);
            File.Move(Path.Combine(folder, "..", name), file);
            return file;
        }

        [Fact]
        public void DiskSpaceWatcher_AtLowFreeSpace_RunsDiskCleanup()
        {
            // Free space is read as the root file system's (stubs/WMI); no disk has 10^12 MB free.
            string dir = TestHost.NewTempDir(), junk = Path.Combine(dir, "junk.tmp"), kept = Path.Combine(dir, "kept.log");
            File.WriteAllText(junk, "x");
            File.WriteAllText(kept, "x");
            // MinFreeSpace is far above any real free space, so each check finds the disk low;
            // only files matching "*.tmp" in dir are cleaned.
            EZDiskSpaceWatcher watcher = new EZDiskSpaceWatcher(Watch.Entry("<DiskSpace DiskLetter=\"C:\" Name=\"Disk\" CheckInterval=\"1\" MinFreeSpace=\"1000000000000\""
                + " Class=\"DiskCleanup\">C:<PathList><Path SearchTree=\"False\" PathValue=\"" + dir + "\" /></PathList>"
                + "<FileMaskList Use=\"True\"><FileMask Mask=\"*.tmp\" /></FileMaskList><TimeFilter Use=\"False\" /></DiskSpace>"));
            watcher.SetUp();
            // The check runs every CheckInterval minutes, one at least: the test shortens that timer's period.
            ((System.Timers.Timer)typeof(EZDiskSpaceWatcher).GetField("checkTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(watcher)).Interval = 100;
            try
            {
                Assert.True(Watch.Until(() => !File.Exists(junk)), "DiskCleanup did not run");
                // kept.log fails the "*.tmp" mask, so it must survive the cleanup.
                Assert.True(File.Exists(kept));
            }
            finally
            {
                watcher.SetDown();
            }
        }

        [Theory]
        [InlineData("True")]
        [InlineData("False")]
        public void SerialPortWatcher_SendsEachMessageToItsHandlers_AndWritesTheReplyBack(string isStatic)
        {
            // Eight hex characters of a GUID make customname unique enough to select only this
            // run's rows.
            string name = "Scale" + Guid.NewGuid().ToString("N").Substring(0, 8), file = Path.Combine(TestHost.NewTempDir(), "port.log");
            using (Watch.Com com = new Watch.Com())
            {
                // The escaped EOFCharacter reads <CR><LF>|<3>, two end markers that the two test
                // messages use in turn.
                SerialPortWatcher watcher = new SerialPortWatcher(Watch.Entry("<Port Name=\"" + name + "\" Class=\"StoredProcedure\" " + com.Xml
                    + " EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;|&lt;3&gt;\" Static=\"" + isStatic + "\" SendResponse=\"true\" StoredProcedureName=\"dbo.ImportMessage\" ConnectionString=\""
                    + Watch.ConnectionString + "\" FailedFolder=\"" + TestHost.NewTempDir() + "\" CustomName=\"" + name + "\" enabled=\"true\">"
                    + "<Log Class=\"TextWriter\" FileName=\"" + file + "\" /></Port>"));
                watcher.SetUp();
                try
                {
                    // A message each end marker; the device waits for the reply before it sends the next.
                    string[] messages = { "W=1\r\n", "W=2\u0003" };
                    for (int i = 0; i < messages.Length; i++)
                    {
                        com.Write(messages[i]);
                        // The lambda reads i while the loop is still in that pass, so it waits for
                        // i + 1 rows: one after the first message, two after the second.
                        Assert.True(Watch.Until(() => Watch.Rows("SELECT id FROM dbo.portmessages WHERE customname = @v", name).Count == i + 1), "not stored");
                        // The reply expected is "ACK " and the id of the i-th stored row in id
                        // order; for a row with id 42 the device should get "ACK 42".
                        string reply = "ACK " + Watch.Rows("SELECT id FROM dbo.portmessages WHERE customname = @v ORDER BY id", name)[i];
                        // ReadUntil stops once as many characters have arrived as the reply has,
                        // so any surplus would show as a mismatch.
                        Assert.Equal(reply, com.ReadUntil(t => t.Length >= reply.Length));
                        Assert.True(Watch.Until(() => Watch.Read(file).Contains(" DATA : " + messages[i])), "TextWriter wrote: " + Watch.Read(file));
                    }

                    // The stored data keeps each message's end marker, CR LF for the first and
                    // char 3 for the second.
                    Assert.Equal(new[] { "W=1\r\n", "W=2\u0003" }, Watch.Rows("SELECT data FROM dbo.portmessages WHERE customname = @v ORDER BY id", name));
                    // The log names the port as COM plus the pair's number and counts messages
                    // from 1.
                    Assert.Contains("PORT : COM" + com.Number + " MESSAGE NO : 2 DATA : W=2\u0003", Watch.Read(file));
                }
                finally
                {
                    watcher.SetDown();
                }
            }
        }

        [Fact]
        public void SerialPortWatcher_ByByte_MakesAMessageOfEachByte_UntilSetDown()
        {
            string file = Path.Combine(TestHost.NewTempDir(), "port.log");
            using (Watch.Com com = new Watch.Com())
            {
                // With byByte there is no end marker: each byte received is handed to the
                // TextWriter handler as its own message.
                var entry = Watch.Entry("<Port Name=\"Bytes\" Class=\"TextWriter\" FileName=\"" + file + "\" " + com.Xml + " byByte=\"true\" />");
                SerialPortWatcher watcher = new SerialPortWatcher(entry);
                watcher.SetUp();
                try
                {
                    com.Write("AB");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("MESSAGE NO : 2 DATA : B")), "TextWriter wrote: " + Watch.Read(file));
                    // Message 1 ending in a newline shows "A" and "B" were logged as separate
                    // lines, not as one message "AB".
                    Assert.Contains("MESSAGE NO : 1 DATA : A" + Environment.NewLine, Watch.Read(file));
                }
                finally
                {
                    watcher.SetDown();
                }

                // As the service loads the job again: a new watcher on the same port, and the old one reads no more.
                watcher = new SerialPortWatcher(entry);
                watcher.SetUp();
                try
                {
                    com.Write("C");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : C")), "TextWriter wrote: " + Watch.Read(file));
                    // The new watcher numbers its messages from 1 again, so "C" appears as message
                    // 1.
                    Assert.Contains("MESSAGE NO : 1 DATA : C", Watch.Read(file));

                    // Set down and up again, the same watcher hands each message to its handler once.
                    watcher.SetDown();
                    watcher.SetUp();
                    com.Write("D");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : D")), "TextWriter wrote: " + Watch.Read(file));
                    // The pause leaves time for a second hand-off of "D" to reach the log before
                    // the count.
                    Thread.Sleep(500);
                    Assert.Equal(1, Regex.Matches(Watch.Read(file), "DATA : D").Count);
                }
                finally
                {
                    watcher.SetDown();
                }
            }
        }

        [Fact]
        public void Watcher_LogsAliveNoticesEveryAliveInterval()
        {
            string name = "Alive" + Guid.NewGuid().ToString("N");
            // AliveInterval is set after construction and before SetUp; UDP on a free loopback
            // port needs no peer to start.
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry("<Socket Name=\"" + name + "\" Class=\"Socket\" IPPort=\"" + Watch.FreePort()
                + "\" ProtocolType=\"Udp\" EOFCharacter=\"\" Length=\"10\" HandleImmidiately=\"True\" SocketPacketSize=\"10\" />")) { AliveInterval = 1 };
            watcher.SetUp();
            try
            {
                // The alive notice carries the [I10] tag, the watcher's source and the entry's
                // Name.
                Assert.True(Watch.Until(() => Watch.Log().Contains("[I10]  {EZEventHandler\\SocketWatcher}  " + name)), "no alive notice");
            }
            finally
            {
                watcher.SetDown();
            }
        }
    }
}
