// Stand-in for the global event types of the Belikov Genuine Channels remoting library, which can't be had.
// The remoting itself runs on the framework's TcpChannel, set in the .config files; that channel raises no
// global events, so nothing here fires.
using System;

namespace Belikov.GenuineChannels
{
	/// <summary>
	/// What happened to a connection.
	/// </summary>
	public enum GenuineEventType
	{
		Connected,
		Disconnected
	}
}

namespace Belikov.GenuineChannels.DotNetRemotingLayer
{
	public delegate void GenuineChannelsGlobalEventHandler(object sender, GenuineEventArgs e);

	/// <summary>
	/// A channel event: its type, the remote host and the exception, if any.
	/// </summary>
	public class GenuineEventArgs : EventArgs
	{
		public GenuineEventType EventType;
		public object HostInformation;
		public Exception SourceException;
	}

	/// <summary>
	/// The process-wide channel event.
	/// </summary>
	public static class GenuineGlobalEventProvider
	{
		public static event GenuineChannelsGlobalEventHandler GenuineChannelsGlobalEvent;
	}
}
