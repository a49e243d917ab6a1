using System;

namespace RAKnownObjects {
	/// <summary>
	/// What the remote call does with the named job.
	/// </summary>
	public enum Action {
		Load,
		Unload
	}

	/// <summary>
	/// The job's state after the call; Error when the job is unknown or the call failed.
	/// </summary>
	public enum Status {
		Running,
		Stopped,
		Error
	}

	/// <summary>
	/// Published by the service as RAServer.rem; loads or unloads one job by its Name.
	/// </summary>
	public interface IRAServer {
		Status Execute(String jobName, Action action);
	}

	/// <summary>
	/// The caller's side of IRAServer.
	/// </summary>
	public interface IRAClient {
		Status Execute(String jobName, Action action);
	}
}
