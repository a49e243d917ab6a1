/*
 * Runs the built service executable under mono-service from a temporary copy of bin/, with its own
 * services.xml and RAServer port. RunningService starts it once per test class as an xUnit class
 * fixture and waits until RAServer accepts connections. The tests then drop a file and send a
 * frame and look for both in the database. They check that the disabled socket is not listening
 * and that the entry without a Class was logged while the others still run. They also unload and
 * load a job through RAClient. Because all tests share one process, each uses Guid-unique data or
 * its own job.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using RAKnownObjects;
using Tests.Watchers;
using Xunit;

namespace Tests.Service
{
    /// <summary>
    /// The real ezEventHandlerService.exe under mono-service, in a temp copy of bin/ with its own services.xml and
    /// RAServer port: a folder and a socket job against the SQL Server stand-in, a disabled socket, a broken folder
    /// entry (no Class) and a socket job that only the RAClient test touches.
    /// </summary>
    public sealed class RunningService : IDisposable
    {
        public readonly string Dir = TestHost.NewTempDir();
        /// <summary>
        /// Four distinct free ports: RAServer, the frame socket, the disabled socket and the socket
        /// RAClient unloads and loads.
        /// </summary>
        public readonly int RaPort = Watch.FreePort(), FramePort = Watch.FreePort(), OffPort = Watch.FreePort(), RemotePort = Watch.FreePort();
        private readonly StringBuilder output = new StringBuilder();
        private readonly Process process;

        public RunningService()
        {
            foreach (string file in Directory.GetFiles(TestHost.BinDir, "*.dll"))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            File.Copy(Path.Combine(TestHost.BinDir, "ezEventHandlerService.exe"), Path.Combine(Dir, "ezEventHandlerService.exe"));
            // The copied config is taken as is, except that its RAServer port 8765 is replaced by
            // RaPort, so the test does not clash with a service already running.
            File.WriteAllText(Path.Combine(Dir, "ezEventHandlerService.exe.config"),
                File.ReadAllText(Path.Combine(TestHost.BinDir, "ezEventHandlerService.exe.config")).Replace("port=\"8765\"", "port=\"" + RaPort + "\""));
            // The Import folder moves failed files to Dir/failed. The Broken folder has no Class,
            // so its job fails to start and is logged.
            File.WriteAllText(Path.Combine(Dir, "services.xml"), "<prisaZa id=\"t\" version=\"1.0\"><ezEventHandler>"
                + "<ListOfFoldersToWatch><Folder Name=\"Import\" Class=\"FolderStoredProcedure\" StoredProcedureName=\"dbo.ImportFile\" ConnectionString=\""
                + Watch.ConnectionString + "\" FailedFolder=\"" + Dir + "/failed\">" + Dir + "/in</Folder><Folder Name=\"Broken\">" + Dir + "/broken</Folder></ListOfFoldersToWatch>"
                + "<ListOfSocketsToWatch>" + Socket("Frames", FramePort, "") + Socket("Off", OffPort, "enabled=\"false\"") + Socket("Remote", RemotePort, "Enabled=\"True\"")
                + "</ListOfSocketsToWatch></ezEventHandler></prisaZa>");
            // --no-daemon keeps the service in this process so its output can be read. The -l lock
            // file lives in the temp Dir.
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Dir + "/lock ezEventHandlerService.exe")
                { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // MONO_IOMAP=all makes Mono resolve paths case-insensitively and accept backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(start);
            // Output events arrive on other threads, so both streams append under the same lock
            // that Output reads under.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // RAServer.rem is published after every job was started.
            Assert.True(Watch.Until(() => Connects(RaPort), 30), "service did not start:\n" + Output);
        }

        private static string Socket(string name, int port, string enabled)
        {
            // The enabled text is spliced in as given: empty for Frames, enabled="false" for Off,
            // Enabled="True" for Remote. The escaped EOFCharacter becomes the text <CR><LF> once
            // parsed.
            return "<Socket Name=\"" + name + "\" Class=\"SEH.StoredProcedure\" " + enabled + " IPPort=\"" + port + "\" ProtocolType=\"Tcp\" ClientMode=\"False\" "
                + "AddressIP=\"127.0.0.1\" EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"8000\" HandleImmidiately=\"False\" SocketPacketSize=\"8000\" "
                + "CutClientAfterFirstFrame=\"True\" CutClientAfterTimeout=\"False\" EnableSniffing=\"False\" StoredProcedureName=\"dbo.ImportFrame\" "
                + "ConnectionString=\"" + Watch.ConnectionString + "\" ThirdParameterAvailable=\"True\" CustomName=\"\" />";
        }

        public string Output { get { lock (output) return output.ToString(); } }

        /// <summary>RAClient.Client.Execute in an AppDomain whose config names this service's RemoteHostUri.</summary>
        public Status Execute(string jobName, RAKnownObjects.Action action)
        {
            // The client reads RemoteHostUri from the appSettings of its own AppDomain, hence a
            // separate domain with this config file.
            string config = Path.Combine(Dir, "client.config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"RemoteHostUri\" value=\"tcp://127.0.0.1:" + RaPort + "/RAServer.rem\" /></appSettings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("client", null, new AppDomainSetup { ApplicationBase = TestHost.BinDir, ConfigurationFile = config });
            domain.SetData("call", new object[] { jobName, action });
            // The lambda captures nothing, so it can run in the other domain. Arguments and the
            // result go through SetData and GetData instead.
            domain.DoCallBack(() =>
            {
                object[] call = (object[])AppDomain.CurrentDomain.GetData("call");
                AppDomain.CurrentDomain.SetData("status", new RAClient.Client().Execute((string)call[0], (RAKnownObjects.Action)call[1]));
            });
            return (Status)domain.GetData("status");
        }

        public static bool Connects(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            // SIGTERM lets mono-service stop the service in order. The process is killed if it has
            // not exited after 20 seconds, and then the copy is deleted.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            if (!process.WaitForExit(20000))
                process.Kill();
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// The fixture is created once for all tests here, so the tests must not depend on each other's
    /// order, except within the Remote test itself.
    /// </summary>
    public class ServiceTests : IClassFixture<RunningService>
    {
        private readonly RunningService service;

        public ServiceTests(RunningService service)
        {
            this.service = service;
        }

        [Fact]
        public void Service_HandlesADroppedFileAndASocketFrame()
        {
            string data = Guid.NewGuid().ToString("N");
            // The job watches Dir/in, and the file name and content carry the Guid.
            File.WriteAllText(Path.Combine(service.Dir, "in", data + ".txt"), "file " + data);
            byte[] frame = Encoding.ASCII.GetBytes("frame " + data + "\r\n");
            using (var client = new TcpClient("127.0.0.1", service.FramePort))
                client.GetStream().Write(frame, 0, frame.Length);

            // The LIKE patterns end in % because the stored text may carry a line end after the
            // data.
            Assert.True(Watch.Until(() => Watch.Rows("SELECT id FROM dbo.importedfiles WHERE filedata LIKE @v", "file " + data + "%").Count == 1
                && Watch.Rows("SELECT id FROM dbo.socketframes WHERE data LIKE @v", "frame " + data + "%").Count == 1, 30), service.Output);
            // After a successful import the service removes the file from the folder.
            Assert.True(Watch.Until(() => !File.Exists(Path.Combine(service.Dir, "in", data + ".txt")), 30));
        }

        [Fact]
        public void DisabledEntry_IsNotStarted()
        {
            Assert.False(RunningService.Connects(service.OffPort));
        }

        [Fact]
        public void BrokenEntry_IsLogged_AndTheOthersRun()
        {
            // Text the service writes to its output when an entry cannot be started.
            Assert.Contains("Job Broken not started: System.Exception: 'Class' argument missing", service.Output);
            Assert.True(RunningService.Connects(service.FramePort));
        }

        [Fact]
        public void RAClient_UnloadsAndLoadsAJobOfTheRunningService()
        {
            // Unload must close the port before Load opens it again, and the test leaves the job
            // running for other tests.
            Assert.Equal(Status.Stopped, service.Execute("Remote", RAKnownObjects.Action.Unload));
            Assert.False(RunningService.Connects(service.RemotePort));

            Assert.Equal(Status.Running, service.Execute("Remote", RAKnownObjects.Action.Load));
            Assert.True(RunningService.Connects(service.RemotePort));
        }

        [Fact]
        public void RAClient_UnknownJob_ReturnsError()
        {
            // A name matching no job yields Status.Error, not an exception.
            Assert.Equal(Status.Error, service.Execute("NoSuchJob", RAKnownObjects.Action.Load));
        }
    }
}
