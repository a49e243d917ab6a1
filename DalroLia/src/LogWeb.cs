/*
 * Queues log text in memory and sends it to a web service on a background thread. Log calls only
 * append msg2 to logMessages under its lock. The thread started by the constructor takes the head
 * of the queue and sends it Base64-encoded as the @LogMessage parameter of the configured command.
 * It then removes that entry and trims the queue. Send failures and overflow are written to a
 * local LogFile2. DisposeMe sets stopThread and blocks until the thread signals eofThreadDone.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Threading;

using EZWebserviceWrapper;

namespace DalroLia
{
	internal class LogWeb : DalroLia.LogBase
	{
		public static string NODE_NAME = "webLog";

        //--------------------------------------//

		private bool stopThread;
        private Thread thread;
        /// <summary>
        /// Set by ProcessLogs only after its loop exits; DisposeMe waits on it.
        /// </summary>
        private ManualResetEvent eofThreadDone = new ManualResetEvent(false);
        /// <summary>
        /// The queue shared by callers and the worker thread; every access locks on the collection
        /// itself.
        /// </summary>
        private StringCollection logMessages = new StringCollection();

        //--------------------------------------//

        public LogWeb(
            string name,
            string webServiceConnectionString,
            string command,
            Array inclusiveCodeFilter, 
            Array exclusiveCodeFilter)
            : base(name, inclusiveCodeFilter, exclusiveCodeFilter)
        {
            this.Command = command;
            this.WebServiceConnectionString = webServiceConnectionString;
            // The worker starts inside the constructor, after Command and
            // WebServiceConnectionString are assigned, because ProcessLogs reads both immediately.
            // _logFile2 is a field initializer, so it already exists by then.
            thread = new Thread(ProcessLogs);
            thread.Start();
        } // LogWeb
   
        //--------------------------------------//

        public override void DisposeMe()
        {
            stopThread = true;
            if (eofThreadDone != null)
            {
                // This blocks for as long as the current pass takes, which can be a 500 ms sleep
                // or a web call in progress.
                WaitHandle.WaitAll(new ManualResetEvent[] { eofThreadDone });
            }
        }

        //--------------------------------------//

        public override void Log(
            string code,
            string msg1,
            string msg2)
        {
            Log(code, msg1, msg2, EventLogEntryType.Information);
        } // Log

        //--------------------------------------//

        public override void Log(string code,
                                string msg1,
                                string msg2,
                                EventLogEntryType type)
        {
            // Only msg2 is queued; code, msg1 and type are dropped, and no code filter is applied
            // here.
            _Log(msg2);
        } // Log

        //--------------------------------------//

        private readonly LogFile2 _logFile2
            = new LogFile2(
                    "logWeb errors",
                    "logs",
                    "webLog",
                    ".log",
                    "14",
                    "false",
                    null,
                    null,
                    "10485750");

        /// <summary>
        /// Adding is never capped here; the size limit is enforced by the worker after each send.
        /// </summary>
        private void _Log(string logMessage)
        {
            lock (logMessages)
            {
                logMessages.Add(logMessage);
            }
        } // _Log

        //--------------------------------------//

        private const int MaxBufferedMessagesCount = 50;

        private string _command;

        public string Command
        {
            get { return _command; }
            private set { _command = value; }
        }

        private string _webServiceConnectionString;

        public string WebServiceConnectionString
        {
            get { return _webServiceConnectionString; }
            private set { _webServiceConnectionString = value; }
        }

        //--------------------------------------//

        private void ProcessLogs()
        {
            // The client is built once and reused until a send fails. After a failure it is
            // replaced at the bottom of the catch.
            WSDB2 wsdb2 = new WSDB2(
                WebServiceConnectionString,
                Command,
                60,
                60,
                false);
            // One parameter object serves every message. Only its Value changes per send, and the
            // same object is added to each replacement client.
            WSDBParameter wsdbParameter = new WSDBParameter();
            wsdbParameter.Name = "@LogMessage";
            wsdbParameter.Type = "string";
            wsdbParameter.Direction = ParameterDirection.Input;
            wsdb2.Parameters.Add(wsdbParameter);

            while (!stopThread)
            {
                try
                {
                    // Count and the first item are read under the lock the callers add under; only
                    // this thread removes items, so the first item stays in place until it does.
                    int count;
                    string logMessage = null;
                    lock (logMessages)
                    {
                        count = logMessages.Count;
                        if (count > 0) logMessage = logMessages[0];
                    }
                    if (count > 0)
                    {
                        // Encoding.ASCII turns any non-ASCII character into '?'. For example, "Hi"
                        // becomes bytes 72,105 and then "SGk=".
                        string encodedLogMesage = Convert.ToBase64String(
                            Encoding.ASCII.GetBytes(logMessage));

                        try
                        {
                            wsdbParameter.Value = encodedLogMesage;
                            wsdb2.InitializeWSDataSet();
                            wsdb2.Execute();
                        }
                        catch (Exception eX)
                        {
                            // A failed message is logged locally and still removed below, so it is
                            // never retried.
                            _logFile2.Log(Logger.CODE_DEFAULT_ERROR, "DalroLia",
                                string.Format("Message not sent: {0}, {1}",
                                logMessage,
                                eX.Message));

                            // The pause before rebuilding the client keeps a failing service from
                            // being hit in a tight loop.
                            Thread.Sleep(500);
                            wsdb2 = new WSDB2(
                                WebServiceConnectionString, Command, 60, 60);
                            wsdb2.Parameters.Add(wsdbParameter);
                        }

                        lock (logMessages)
                        {
                            // The head is removed whatever the outcome of the send.
                            logMessages.RemoveAt(0);

                            // Entries are dropped from the newest end until fewer than 50 remain,
                            // with one warning per drop. With 60 entries left after the removal,
                            // 11 are dropped and 49 remain.
                            while (logMessages.Count >= MaxBufferedMessagesCount)
                            {
                                _logFile2.Log(Logger.CODE_DEFAULT_WARNING,
                                    "DalroLia",
                                    string.Format("Buffer overflow: {0}",
                                        logMessages.Count));
                                logMessages.RemoveAt(logMessages.Count - 1);
                            } // while (logMessages.Count >= MaxBufferedMessagesCount)
                        }
                    } // if (count > 0)
                    else
                    {
                        // An empty queue is polled every 500 ms.
                        Thread.Sleep(500);
                    }
                } // try
                catch (Exception eX)
                {
                    // This outer catch keeps the loop running after any unexpected error in a
                    // pass.
                    _logFile2.Log("EE10", "DalroLia",
                        string.Format("{0}", eX.Message));
                } // catch (Exception eX)
            } // while (!stopThread)
            // The signal is reached only by leaving the loop, which needs stopThread to be true.
            eofThreadDone.Set();
        } // ProcessLogs
	} // class LogWeb
} // namespace DalroLia
