/*
 * Queue entry holding either a Log or an Exception, with IsError recording which one was given.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling
{
    public class LoggerQueueItem
    {
        public Log Log { get; private set; }

        public bool IsError { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// Setters are private, so an item cannot change after it is built.
        /// </summary>
        public LoggerQueueItem(Log log)
        {
            Log = log;
            IsError = false;
        }

        /// <summary>
        /// Log stays null here.
        /// </summary>
        public LoggerQueueItem(Exception exception)
        {
            Exception = exception;
            IsError = true;
        }
    }
}
