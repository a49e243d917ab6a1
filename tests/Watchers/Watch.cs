using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using ClassFactoryNamespace;

namespace Tests.Watchers
{
    /// <summary>
    /// What the watcher tests share: an entry of services.xml as the service reads it, bounded waits,
    /// free ports, and the serial stand-in's pty pairs.
    /// </summary>
    static class Watch
    {
        public const string ConnectionString = Handlers.HandlerXml.ConnectionString;

        /// <summary>
        /// The entry, after the set-up the service does first (plug-ins beside the entry assembly, encoding).
        /// </summary>
        public static XElement Entry(string xml)
        {
            TestHost.EnsureEntryAssembly();
            AppConfiguration.SetEncoding("1252");
            return XElement.Parse(xml);
        }

        public static bool Until(Func<bool> done, int seconds = 15)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The first column of the rows that the query gives for the value of @v.
        /// </summary>
        public static List<string> Rows(string sql, object v)
        {
            List<string> rows = new List<string>();
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@v", v);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(Convert.ToString(reader[0]));
            }
            return rows;
        }

        /// <summary>
        /// The text of a file that another writer may hold open; empty while it doesn't exist.
        /// </summary>
        public static string Read(string file)
        {
            if (!File.Exists(file))
                return "";
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Today's log of the test run (tests/App.config: bin/logs/Tests*.log).
        /// </summary>
        public static string Log()
        {
            return Read(Path.Combine(TestHost.BinDir, "logs", "Tests" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }

        /// <summary>
        /// A serial port COMn in the working folder and its far end COMn.peer (stubs/SerialPort); disposing
        /// removes them.
        /// </summary>
        public class Com : IDisposable
        {
            private static int next = 9100 + Process.GetCurrentProcess().Id % 400 * 2;
            private readonly string[] pids;
            public readonly int Number = Interlocked.Increment(ref next);
            // Apart, for a FileStream writes back what it read.
            private readonly FileStream reader, writer;

            public Com()
            {
                string script = Path.Combine(TestHost.BinDir, "..", "stubs", "SerialPort", "comports.sh");
                Process ports = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\" \"" + Environment.CurrentDirectory + "\" " + Number)
                    { UseShellExecute = false, RedirectStandardOutput = true });
                pids = ports.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                ports.WaitForExit();
                string peer = Path.Combine(Environment.CurrentDirectory, "COM" + Number + ".peer");
                try
                {
                    reader = new FileStream(peer, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    writer = new FileStream(peer, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            /// <summary>
            /// Reads the far end until the text read is done, or the time is up.
            /// </summary>
            public string ReadUntil(Func<string, bool> done)
            {
                string text = "";
                byte[] buffer = new byte[256];
                Stopwatch watch = Stopwatch.StartNew();
                while (!done(text) && watch.Elapsed.TotalSeconds < 15)
                {
                    var read = reader.ReadAsync(buffer, 0, buffer.Length);
                    if (read.Wait(TimeSpan.FromSeconds(15) - watch.Elapsed))
                        text += System.Text.Encoding.ASCII.GetString(buffer, 0, read.Result);
                }
                return text;
            }

            public void Write(string text)
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
                writer.Write(bytes, 0, bytes.Length);
                writer.Flush();
            }

            public string Xml
            {
                get { return "PortNumber=\"" + Number + "\" LineSpeed=\"9600\" DataBits=\"8\" StopBits=\"1\" Parity=\"None\" Handshake=\"None\""; }
            }

            public void Dispose()
            {
                reader?.Dispose();
                writer?.Dispose();
                Process.Start("kill", string.Join(" ", pids)).WaitForExit();
            }
        }
    }
}
