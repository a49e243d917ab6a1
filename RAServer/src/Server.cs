/*
 * Publishes this object as a .NET Remoting server reached through IRAServer. A subclass calls the
 * protected Initialize, which hooks Genuine Channels global events to a logging handler, applies
 * the remoting config file from the base directory and marshals the instance. Execute is the
 * remote entry point.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using RAKnownObjects;


using Belikov.GenuineChannels;
using Belikov.GenuineChannels.DotNetRemotingLayer;

using DalroLia;

namespace RAServer
{
	public class Server : MarshalByRefObject, RAKnownObjects.IRAServer
	{
		public static readonly Logger LOGGER = Logger.Instance;
		private const string STR_EzEventHandler = "EZEventHandler\\RAServer";
		public Server()
		{
			LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG,STR_EzEventHandler);
		}

		protected void Initialize()
		{
			try{
				// Subscribe to GlobalEvent.
				LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO,STR_EzEventHandler,"Starting RAServer...");
				// Subscribing before Configure means channel events raised while the channels
				// start up are already logged.
				GenuineGlobalEventProvider.GenuineChannelsGlobalEvent += new GenuineChannelsGlobalEventHandler(GenuineChannelsEventHandler);
				// Start server.
				RemotingConfiguration.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"ezEventHandlerService.exe.config"), false);
				// Exposes this exact instance under "RAServer.rem". Any failure in this block is
				// only logged, so Initialize returns normally even when the server never started.
				RemotingServices.Marshal(this, "RAServer.rem");
			}catch(System.Exception e){
				LOGGER.Log(Logger.CODE_DEFAULT_ERROR,STR_EzEventHandler,e);
			}
		}

		/// <summary>
		/// Both branches write the event type and host. A missing host prints "&lt;not
		/// specified&gt;", and the exception is appended only when one exists.
		/// </summary>
		public void GenuineChannelsEventHandler(object sender, GenuineEventArgs e)
		{
			// Log
			if(e.SourceException == null){
				if(LOGGER.IsLogToFile){LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO,STR_EzEventHandler,
																				 string.Format("Server global event: {0}\r\nUrl: {1}",
																				 e.EventType, e.HostInformation == null? "<not specified>": e.HostInformation.ToString() ) );
				}
			}else{
				if(LOGGER.IsLogToFile){LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO,STR_EzEventHandler,
																			string.Format("Server global event: {0}\r\nUrl: {1}\r\nException: {2}",
																			e.EventType, e.HostInformation == null? "<not specified>": e.HostInformation.ToString(), e.SourceException ) );
				}
			}
		}
		/// <summary>
		/// Returns Running for every job and action.
		/// </summary>
		public virtual Status Execute(String jobName, RAKnownObjects.Action action) {
		return Status.Running;
		}
		// Infinite lifetime for the published object.
		public override object InitializeLifetimeService()
		{
			return null;
		}

	}
}
