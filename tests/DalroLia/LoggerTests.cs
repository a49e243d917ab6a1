/*
 * Tests the DalroLia logger's console, daily file, rolling file and web outputs, its code filters
 * and its exception formatting. Each logging test passes LoggerDomain.Run the XML of just the
 * loggers it needs, so every case builds Logger.Instance from its own configuration. The body runs
 * inside that domain and can hand a value back through the result slot. File and web outputs are
 * checked on disk or in the database after Run has unloaded the domain.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using DalroLia;
using Xunit;

namespace Tests.DalroLia
{
    public class LoggerTests
    {
        [Fact]
        public void CodedMessageReachesConsoleAndDailyFileWithMappedCode()
        {
            string dir = TestHost.NewTempDir();
            // Both loggers accept every code. The warning constant maps through the codes table to
            // W00, which the console and the daily file lay out with different spacing.
            string console = LoggerDomain.Run(LoggerDomain.Console("*", "") + LoggerDomain.Daily(dir, "*", ""),
                () => Logger.Instance.Log(Logger.CODE_DEFAULT_WARNING, "Watcher", "disk low"));

            Assert.Contains(" : [W00] {Watcher} disk low", console);
            // The daily file name is fileName, then today's date as yyyyMMdd, then ext, all taken
            // from the Daily helper.
            string daily = Path.Combine(dir, "app" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains(" [W00]  {Watcher}  disk low", File.ReadAllText(daily));
        }

        [Fact]
        public void CodeFiltersPassInclusiveAndDropExclusiveCodes()
        {
            // The inclusive pattern ^W|^E passes W00, E00 and E10 but not I00. The exclusive E10
            // then removes the alert-error code, which the codes table maps to E10.
            string console = LoggerDomain.Run(LoggerDomain.Console("^W|^E", "E10"), () =>
            {
                Logger.Instance.Log(Logger.CODE_DEFAULT_INFO, "s", "info");
                Logger.Instance.Log(Logger.CODE_DEFAULT_WARNING, "s", "warning");
                Logger.Instance.Log(Logger.CODE_DEFAULT_ERROR, "s", "error");
                Logger.Instance.Log(Logger.ALERT_ERROR, "s", "alert");
            });

            Assert.Contains("[W00] {s} warning", console);
            Assert.Contains("[E00] {s} error", console);
            Assert.DoesNotContain("info", console);
            Assert.DoesNotContain("alert", console);

            // An exclusive filter of only "*" excludes every code.
            console = LoggerDomain.Run(LoggerDomain.Console("*", "*"), () => Logger.Instance.Log(Logger.CODE_DEFAULT_ERROR, "s", "error"));
            Assert.DoesNotContain("error", console);
        }

        [Fact]
        public void CommentInsideALoggerGroupIsSkipped()
        {
            // An XML comment placed ahead of the c element must not stop the logger from loading
            // and writing.
            string console = LoggerDomain.Run(LoggerDomain.Console("*", "").Replace("<consoleLog>", "<consoleLog><!-- screen -->"),
                () => Logger.Instance.Log(Logger.CODE_DEFAULT_INFO, "s", "loaded"));

            Assert.Contains("[I00] {s} loaded", console);
        }

        [Fact]
        public void LogToFileWithAStackTraceWritesTheTrace()
        {
            // A StackTrace built here puts this test method's frame into the output, which the
            // second assert looks for.
            string console = LoggerDomain.Run(LoggerDomain.Console("*", ""),
                () => Logger.Instance.LogToFile(Logger.CODE_DEFAULT_INFO, "s", new StackTrace()));

            Assert.Contains("[I00] {s} ", console);
            Assert.Contains(nameof(LogToFileWithAStackTraceWritesTheTrace), console);
        }

        /// <summary>
        /// D00 passes ^D. ^E|^W does not include D00. * includes it, but the exclusive ^D removes
        /// it again.
        /// </summary>
        [Theory]
        [InlineData("^D", "", true)]
        [InlineData("^E|^W", "", false)]
        [InlineData("*", "^D", false)]
        public void IsDebugLogToFileFollowsTheFileLoggersFilter(string inclusive, string exclusive, bool expected)
        {
            // The body runs in the other domain, so the boolean comes back through the result
            // slot. Only the daily logger is configured.
            object result;
            LoggerDomain.Run(LoggerDomain.Daily(TestHost.NewTempDir(), inclusive, exclusive),
                () => AppDomain.CurrentDomain.SetData("result", Logger.Instance.IsDebugLogToFile), out result);

            Assert.Equal(expected, result);
        }

        [Fact]
        public void FileLoggerWritesItsLogAndRecordsTheLockedZipFailure()
        {
            // A unique name in bin/ keeps runs apart. error.xml is deleted first so the later
            // check reads only this run's output, and the existing .bak files are listed so
            // cleanup removes only new ones.
            string name = "zip" + Guid.NewGuid().ToString("N");
            string log = Path.Combine(TestHost.BinDir, name + ".log");
            string error = Path.Combine(TestHost.BinDir, "error.xml");
            File.Delete(error);
            string[] baks = Directory.GetFiles(TestHost.BinDir, "*.bak");
            try
            {
                // Past maxSizeBeforeDeflate (0 KB) the second entry moves the log into the zip first.
                LoggerDomain.Run("<fileLog><f name=\"f\" fileName=\"" + name + "\" ext=\".log\" maxSizeBeforeDeflate=\"0\" " +
                    "maxArchFileSize=\"1024\" inclusiveCodeFilter=\"*\" exclusiveCodeFilter=\"\" /></fileLog>", () =>
                {
                    Logger.Instance.LogToFile(Logger.CODE_DEFAULT_INFO, "s", "first");
                    Logger.Instance.LogToFile(Logger.CODE_DEFAULT_ERROR, "s", "second");
                });

                // The second entry must land in the log, error.xml must record the archive failure
                // as not unlocked, and no zip may remain.
                Assert.Contains("[E00] {s} second", File.ReadAllText(log));
                Assert.Contains("not unlocked", File.ReadAllText(error));
                Assert.False(File.Exists(Path.Combine(TestHost.BinDir, name + ".zip")));
            }
            finally
            {
                File.Delete(log);
                File.Delete(error);
                // The locked zip keeps the moved-aside log as a .bak beside it.
                foreach (string bak in Directory.GetFiles(TestHost.BinDir, "*.bak").Except(baks)) File.Delete(bak);
            }
        }

        // Needs the SQL Server stand-in (stubs/SqlServer/start.sh), whose schema holds dbo.WebLog_Add and dbo.weblog.
        private const string SqlServer = "Data Source=127.0.0.1,1433;Initial Catalog=ezeventhandler;User ID=ezeventhandler;Password=ezeventhandler";

        [Fact]
        public void LogToWebHandsTheMessageToWsdb2()
        {
            object sent;
            // The message is unique per run and passed in as input, so the database check can only
            // match this run's row.
            LoggerDomain.Run("<webLog><w name=\"w\" connectionString=\"" + SqlServer + "\" command=\"dbo.WebLog_Add\" " +
                "inclusiveCodeFilter=\"*\" exclusiveCodeFilter=\"\" /></webLog>", () =>
            {
                string message = (string)AppDomain.CurrentDomain.GetData("input");
                Logger.Instance.LogToWeb(Logger.CODE_DEFAULT_INFO, "s", message, EventLogEntryType.Information);
                // The worker sends in the background; the logger must not be disposed before it has.
                AppDomain.CurrentDomain.SetData("result", WaitForWebLog(Convert.ToBase64String(Encoding.ASCII.GetBytes(message))));
            }, out sent, "web " + Guid.NewGuid().ToString("N"));

            // Comes back true only if WaitForWebLog saw the row before its deadline.
            Assert.Equal(true, sent);
        }

        /// <summary>
        /// Polls dbo.weblog every 200 ms for up to 30 seconds, looking for a row whose logmessage
        /// equals the given text. The caller passes the Base64 of the message's ASCII bytes.
        /// Returns false when time runs out.
        /// </summary>
        private static bool WaitForWebLog(string logMessage)
        {
            using (SqlConnection connection = new SqlConnection(SqlServer))
            using (SqlCommand command = new SqlCommand("SELECT count(*) FROM dbo.weblog WHERE logmessage = @m", connection))
            {
                command.Parameters.AddWithValue("@m", logMessage);
                connection.Open();
                for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(200))
                {
                    if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [Fact]
        public void GetExceptionMessageGivesTheChainAndTheInnerStack()
        {
            Exception caught = null;
            try
            {
                try
                {
                    ThrowDenied();
                }
                catch (Exception ex)
                {
                    throw new IOException("Read failed", ex);
                }
            }
            catch (Exception ex)
            {
                caught = ex;
            }

            // The expected text starts with the outer message and its type, then a separator, then
            // the inner message and its type. It also holds the inner stack, which names
            // ThrowDenied.
            string message = Logger.GetExceptionMessage(caught);

            Assert.StartsWith("Read failed (IOException)  => Denied (UnauthorizedAccessException)", message);
            Assert.Contains(nameof(ThrowDenied), message);
        }

        /// <summary>
        /// NoInlining keeps ThrowDenied as a frame of its own, so its name appears in the inner
        /// stack the test checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ThrowDenied()
        {
            throw new UnauthorizedAccessException("Denied");
        }
    }
}
