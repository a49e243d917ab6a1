/*
 * Forwards job execution requests to a remote IRAServer over .NET Remoting and logs Genuine
 * Channels global events. The constructor subscribes the event handler and builds the server
 * proxy, and Execute uses that proxy whenever it exists. Failures during construction are logged
 * rather than thrown.
 */
using System;
using System.Configuration;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

using RAKnownObjects;
using DalroLia;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using System.Runtime.Remoting;

namespace RAClient {
	public class Client : MarshalByRefObject, IRAClient 
	{
		public static readonly Logger LOGGER = Logger.Instance;
		private const string STR_EzEventHandler = "EZEventHandler\\RAClient";
		/// <summary>
		/// Stays null when the constructor throws, so Execute then returns Status.Error.
		/// </summary>
		private IRAServer iRAServer = null;
		
		#region constructor

		public Client() {
			if (LOGGER.IsDebugLogToFile)
                LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, STR_EzEventHandler, "Constructing new RAClient object");

			try {
				// plug the global event
				GenuineGlobalEventProvider.GenuineChannelsGlobalEvent += new GenuineChannelsGlobalEventHandler(GenuineChannelsEventHandler);

				// GetObject only builds a proxy from the RemoteHostUri setting, so connection
				// errors appear on the first Execute call.
				iRAServer = (IRAServer) Activator.GetObject ( typeof(IRAServer), ConfigurationSettings.AppSettings["RemoteHostUri"] );
			}
			catch (Exception x) {
				LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, STR_EzEventHandler, x);
			}
		}
		#endregion

		#region methods

		public Status Execute(String jobName, RAKnownObjects.Action action) {
			if (iRAServer != null)
				return iRAServer.Execute(jobName, action);
			
			return Status.Error;
		}
		#endregion

		#region global event
		/// <summary>
		/// Logs the exception only when one is attached, and prints "&lt;not specified&gt;" when no
		/// host information is given.
		/// </summary>
		public void GenuineChannelsEventHandler( object sender, GenuineEventArgs e ) 
		{
			if (e.SourceException == null)
				LOGGER.LogToFile(DalroLia.Logger.CODE_DEFAULT_INFO, STR_EzEventHandler, String.Format("Client global event: {0}\r\nUrl: {1}", e.EventType, e.HostInformation == null ? "<not specified>" : e.HostInformation.ToString()));
			else
				LOGGER.LogToFile(DalroLia.Logger.CODE_DEFAULT_INFO, STR_EzEventHandler, String.Format("Client global event: {0}\r\nUrl: {1}\r\nException: {2}", e.EventType, e.HostInformation == null ? "<not specified>" : e.HostInformation.ToString(), e.SourceException));
		}
		#endregion

		/// <summary>
		/// A null lease keeps this object alive for as long as the process runs.
		/// </summary>
		override public Object InitializeLifetimeService() {
		    return null;
	    }
    }
}
