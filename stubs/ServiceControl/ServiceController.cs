// Stand-in for System.ServiceProcess.ServiceController (the Windows service control manager, which
// this machine lacks; Mono's throws NotImplementedException on Linux). The service NAME is the program
// NAMEService.exe beside this assembly: Start runs it with mono-service as a daemon with the lock file
// NAME.lock in that folder, Stop ends the lock file's process, and Status is Running while that process
// lives, else Stopped.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		Running = 4,
		Paused = 7
	}

	public class ServiceController : Component
	{
		private ServiceControllerStatus? status;

		public ServiceController()
		{
		}

		public ServiceController(string name)
		{
			ServiceName = name;
		}

		public string ServiceName { get; set; }

		/// <summary>The status read last; Refresh reads it again.</summary>
		public ServiceControllerStatus Status
		{
			get
			{
				if (status == null)
					status = ReadStatus();
				return status.Value;
			}
		}

		public void Refresh()
		{
			status = null;
		}

		public void Start()
		{
			string program = Path.Combine(Folder, ServiceName + "Service.exe");
			if (ReadStatus() != ServiceControllerStatus.Stopped || !File.Exists(program))
				throw new InvalidOperationException("Cannot start service " + ServiceName + ".");
			File.Delete(LockFile);
			ProcessStartInfo info = new ProcessStartInfo("mono-service", string.Format("-d:\"{0}\" -l:\"{1}\" \"{2}\"", Folder, LockFile, program));
			info.UseShellExecute = false;
			using (Process process = Process.Start(info))
				process.WaitForExit();
		}

		public void Stop()
		{
			int pid = ReadPid();
			if (pid == 0 || kill(pid, SIGTERM) != 0)
				throw new InvalidOperationException("Cannot stop service " + ServiceName + ".");
		}

		/// <summary>Waits until the service is in that status; a TimeoutException after the time given.</summary>
		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			for (Refresh(); Status != desiredStatus; Refresh())
			{
				if (DateTime.UtcNow >= end)
					throw new TimeoutException("Service " + ServiceName + " did not reach " + desiredStatus + ".");
				Thread.Sleep(250);
			}
		}

		/// <summary>mono-service hands no custom commands on, so a running service takes it and nothing more happens.</summary>
		public void ExecuteCommand(int command)
		{
			if (ReadStatus() != ServiceControllerStatus.Running)
				throw new InvalidOperationException("Cannot control service " + ServiceName + ": it is not running.");
		}

		private const int SIGTERM = 15;

		[DllImport("libc", SetLastError = true)]
		private static extern int kill(int pid, int signal);

		private static string Folder
		{
			get { return Path.GetDirectoryName(typeof(ServiceController).Assembly.Location); }
		}

		private string LockFile
		{
			get { return Path.Combine(Folder, ServiceName + ".lock"); }
		}

		private ServiceControllerStatus ReadStatus()
		{
			return ReadPid() == 0 ? ServiceControllerStatus.Stopped : ServiceControllerStatus.Running;
		}

		/// <summary>The process of the lock file while it is the service's mono-service, else 0.</summary>
		private int ReadPid()
		{
			try
			{
				int pid = int.Parse(File.ReadAllText(LockFile).Trim());
				string commandLine = File.ReadAllText("/proc/" + pid + "/cmdline");
				return commandLine.Contains("mono-service") && commandLine.Contains(ServiceName + "Service.exe") ? pid : 0;
			}
			catch (IOException)
			{
				return 0;
			}
			catch (FormatException)
			{
				return 0;
			}
			catch (UnauthorizedAccessException)
			{
				return 0;
			}
		}
	}
}
