/*
 * Tests the DiskCleanup handler built from its XML element by HandlerXml.Create. Clean wraps the
 * given settings in a DiskSpace element, sets the disk fields, runs EventHandlerProcess and
 * requires the end event. The main test backdates some files by three days, runs two cleanups and
 * checks exactly which files remain.
 */
using System;
using System.IO;
using System.Linq;
using ClassFactoryNamespace;
using EZEventHandler.Handlers;
using Xunit;

namespace Tests.Handlers
{
    public class DiskCleanupTests
    {
        static void Clean(string settings)
        {
            // The settings XML follows the drive text "C:" inside the element.
            IFEHDiscSpaceAction cleanup = (IFEHDiscSpaceAction)HandlerXml.Create(
                "<DiskSpace DiskLetter=\"C:\" Name=\"Disk\" CheckInterval=\"5\" MinFreeSpace=\"500\" Class=\"DiskCleanup\">C:" + settings + "</DiskSpace>");
            cleanup.DiscLetter = 'C';
            cleanup.DiscPath = @"C:\";
            cleanup.MinFreeSpace = 500L;
            // Actual free space is set below the 500 minimum.
            cleanup.ActualFreeSpace = 100.0;
            bool ended = false;
            cleanup.OnEndOfHandling += () => ended = true;
            cleanup.EventHandlerProcess();
            Assert.True(ended);
        }

        [Fact]
        public void DiskCleanup_DeletesExactlyTheFilesThatPathMaskAndTimeSelect_AndEndsWithoutAListenerToo()
        {
            string root = TestHost.NewTempDir();
            string[] files = { "a/old.tmp", "a/new.tmp", "a/old.log", "a/sub/old.tmp", "b/old.tmp", "b/new.log", "b/sub/new.log" };
            foreach (string f in files)
            {
                string path = Path.Combine(root, f);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, f);
                // Three days back is older than the first run's one-day span and outside the
                // second run's last hour.
                if (f.Contains("old"))
                    File.SetLastWriteTime(path, DateTime.Now.AddDays(-3));
            }

            // Older than a day, *.tmp, folder a and below it.
            Clean("<PathList><Path SearchTree=\"True\" PathValue=\"" + Path.Combine(root, "a") + "\" /></PathList>"
                + "<FileMaskList Use=\"True\"><FileMask Mask=\"*.tmp\" /></FileMaskList>"
                + "<TimeFilter Use=\"True\" SpanDays=\"1\" SpanHours=\"0\" SpanMinutes=\"0\" Mode=\"OLDERS\" />");
            // Written within the last hour, any name (the unused mask is ignored), folder b only.
            Clean("<PathList><Path SearchTree=\"False\" PathValue=\"" + Path.Combine(root, "b") + "\" /></PathList>"
                + "<FileMaskList Use=\"False\"><FileMask Mask=\"*.tmp\" /></FileMaskList>"
                + "<TimeFilter Use=\"True\" SpanDays=\"0\" SpanHours=\"1\" SpanMinutes=\"0\" Mode=\"LAST\" />");

            // The first run removes a/old.tmp and a/sub/old.tmp, sparing a/new.tmp as too new and
            // a/old.log by mask. The second run removes b/new.log, sparing b/old.tmp as too old
            // and b/sub/new.log as outside the unsearched subtree.
            Assert.Equal(new[] { "a/new.tmp", "a/old.log", "b/old.tmp", "b/sub/new.log" },
                files.Where(f => File.Exists(Path.Combine(root, f))).ToArray());

            // Nobody listening for its end event: it still ends quietly.
            ((IFEHDiscSpaceAction)HandlerXml.Create("<DiskSpace Class=\"DiskCleanup\"><PathList /></DiskSpace>")).EventHandlerProcess();
        }

        [Fact]
        public void DiskCleanup_WithoutPathValue_IsNotCreated()
        {
            // Without PathValue, creation fails: the factory returns null and records the reason
            // in ClassFactory.Errors.
            Assert.Null(HandlerXml.Create("<DiskSpace Class=\"DiskCleanup\"><PathList><Path SearchTree=\"True\" /></PathList></DiskSpace>"));
            Assert.Contains("'PathValue' attribute is missing", ClassFactory.Errors);
        }
    }
}
