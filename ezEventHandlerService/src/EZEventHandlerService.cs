using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceProcess;
using System.Xml.Linq;

using ClassFactoryNamespace;
using DalroLia;
using EZConfiguration;
using EZEventHandler.Watchers;
using RAKnownObjects;

namespace ezEventHandlerService
{
	/// <summary>
	/// The Windows service "ezEventHandler": starts a watcher for every entry of the ezEventHandler
	/// section of services.xml and publishes RAServer.rem, which loads and unloads one job by its Name.
	/// </summary>
	public class EZEventHandlerService : ServiceBase
	{
		public static readonly Logger LOGGER = Logger.Instance;
		private const string STR_EzEventHandler = "ezEventHandler";
		private static readonly string[,] Lists = { { "ListOfFoldersToWatch", "Folder" }, { "ListOfDiskSpaceToWatch", "DiskSpace" },
			{ "ListOfPortsToWatch", "Port" }, { "ListOfSocketsToWatch", "Socket" } };

		// running watchers by the Name of their entry; the sniffed sockets share one SocketSniffer
		private readonly List<KeyValuePair<string, IEventWatcher>> jobs = new List<KeyValuePair<string, IEventWatcher>>();
		private readonly List<XElement> sniffed = new List<XElement>();
		private SocketSniffer sniffer;
		private JobServer server;

		public EZEventHandlerService()
		{
			ServiceName = STR_EzEventHandler;
		}

		public static void Main()
		{
			ServiceBase.Run(new EZEventHandlerService());
		}

		protected override void OnStart(string[] args)
		{
			AppConfiguration.SetEncoding(ConfigurationManager.AppSettings["Encoding"]);
			lock (jobs)
			{
				foreach (XElement entry in Entries(null))
					Start(entry);
				StartSniffer();
			}
			server = new JobServer(this);
		}

		protected override void OnStop()
		{
			lock (jobs)
			{
				foreach (var job in jobs)
					SetDown(job.Value);
				jobs.Clear();
				sniffed.Clear();
				StartSniffer();
			}
			LOGGER.Dispose();
		}

		/// <summary>
		/// Sets down the jobs of that Name, then reads services.xml again and starts its entries.
		/// </summary>
		public Status Load(string jobName)
		{
			lock (jobs)
			{
				Unload(jobName);
				int count = sniffed.Count;
				bool started = false;
				foreach (XElement entry in Entries(jobName))
					started |= Start(entry);
				if (sniffed.Count > count)
					StartSniffer();
				return started ? Status.Running : Status.Error;
			}
		}

		public Status Unload(string jobName)
		{
			lock (jobs)
			{
				var named = jobs.Where(j => j.Key == jobName).ToList();
				foreach (var job in named)
				{
					SetDown(job.Value);
					jobs.Remove(job);
				}
				int count = named.Count + sniffed.RemoveAll(x => (string)x.Attribute("Name") == jobName);
				if (count > named.Count)
					StartSniffer();
				return count > 0 ? Status.Stopped : Status.Error;
			}
		}

		private static IEnumerable<XElement> Entries(string jobName)
		{
			var configuration = new GlobalConfiguration();
			configuration.Load();
			XElement section = configuration.Get(ConfigurationKind.EH);
			var entries = new List<XElement>();
			for (int i = 0; i < Lists.GetLength(0); i++)
				entries.AddRange(section.Elements(Lists[i, 0]).Elements(Lists[i, 1]).Where(x => jobName == null || (string)x.Attribute("Name") == jobName));
			return entries;
		}

		/// <summary>
		/// Makes and sets up the watcher of one entry; a disabled entry is skipped, a failing one logged.
		/// </summary>
		private bool Start(XElement entry)
		{
			if (new[] { "enabled", "Enabled" }.Any(a => entry.Attribute(a) != null && entry.Attribute(a).Value.ToLower() != "true"))
				return false;
			try
			{
				IEventWatcher watcher;
				switch (entry.Name.LocalName)
				{
					case "Folder": watcher = new EZFileSystemWatcher(entry); break;
					case "DiskSpace": watcher = new EZDiskSpaceWatcher(entry); break;
					case "Port": watcher = new SerialPortWatcher(entry); break;
					default:
						if (bool.TryParse((string)entry.Attribute("EnableSniffing"), out bool sniffing) && sniffing)
						{
							sniffed.Add(entry);
							return true;
						}
						watcher = new EZSocketWatcher(entry);
						break;
				}
				watcher.AliveInterval = AliveInterval;
				watcher.SetUp();
				jobs.Add(new KeyValuePair<string, IEventWatcher>((string)entry.Attribute("Name"), watcher));
				return true;
			}
			catch (Exception e)
			{
				LOGGER.Log(Logger.CODE_DEFAULT_ERROR, STR_EzEventHandler, "Job " + (string)entry.Attribute("Name") + " not started: " + e);
				return false;
			}
		}

		/// <summary>
		/// Sets down the SocketSniffer and starts a new one on the sniffed sockets left.
		/// </summary>
		private void StartSniffer()
		{
			if (sniffer != null)
				SetDown(sniffer);
			sniffer = null;
			if (sniffed.Count == 0)
				return;
			try
			{
				sniffer = new SocketSniffer { AliveInterval = AliveInterval };
				foreach (XElement entry in sniffed)
					sniffer.AddSniffer(entry);
				sniffer.SetUp();
			}
			catch (Exception e)
			{
				LOGGER.Log(Logger.CODE_DEFAULT_ERROR, STR_EzEventHandler, "Socket sniffer not started: " + e);
			}
		}

		private static void SetDown(IEventWatcher watcher)
		{
			try
			{
				watcher.SetDown();
			}
			catch (Exception e)
			{
				LOGGER.Log(Logger.CODE_DEFAULT_ERROR, STR_EzEventHandler, "Set down of " + watcher.Name + " failed: " + e);
			}
		}

		private static int AliveInterval
		{
			get { return int.Parse(ConfigurationManager.AppSettings["AliveInterval"]); }
		}

		/// <summary>
		/// The published RAServer: loads or unloads the named job of the service.
		/// </summary>
		private class JobServer : RAServer.Server
		{
			private readonly EZEventHandlerService service;

			public JobServer(EZEventHandlerService service)
			{
				this.service = service;
				Initialize();
			}

			public override Status Execute(String jobName, RAKnownObjects.Action action)
			{
				return action == RAKnownObjects.Action.Load ? service.Load(jobName) : service.Unload(jobName);
			}
		}
	}
}
