/*
 * Base for handlers that process one file given by Filename and optionally write to
 * TemplateOutputFilename. Subclasses implement ProcessFile and call EndOfHandling when they
 * finish, which raises OnEndOfHandling for any subscriber. The protected FailedFolder setter
 * normalises a folder path, and GenerateFailedFileName supplies a unique name fragment.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace EZEventHandler.Handlers
{
    public interface IFEHAction
    {
        string Filename { get; set; }
        string TemplateOutputFilename { get; set; }

        event EndEventHandler OnEndOfHandling;

        void ProcessFile();
    }

    public abstract class FEHAction : IFEHAction
    {
        public event EndEventHandler OnEndOfHandling = null;

        protected string failedFolder = null;

        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }

        public string TemplateOutputFilename
        {
            get
            {
                return templateOutputFilename;
            }
            set
            {
                templateOutputFilename = value;
            }
        }

        public abstract void ProcessFile();

        protected string FailedFolder
        {
            set
            {
                // An empty string throws, and a trailing backslash is stripped, so "C:\fail\" is
                // stored as "C:\fail"; callers can then append their own separator.
                this.failedFolder = value;
                if (failedFolder == "")
                {
                    throw new Exception("'FailedFolder' argument for folder to watch: " + folderPath + " cannot be empty string!");
                }

                if (failedFolder[failedFolder.Length - 1] == '\\')
                {
                    failedFolder = failedFolder.Remove(failedFolder.Length - 1, 1);
                }
            }
        }

        protected void EndOfHandling()
        {
            // With no subscribers the event is null, so this check makes the call a no-op instead
            // of throwing.
            if (OnEndOfHandling != null)
            {
                OnEndOfHandling();
            }
        }

        protected string GenerateFailedFileName()
        {
            // A Guid without its four hyphens is 32 hex digits, so the result is always 33
            // characters beginning with an underscore.
            return "_" + Guid.NewGuid().ToString().Replace("-", "");
        }

        protected string filename = null;
        protected string templateOutputFilename = null;

        protected string folderPath = null;
        protected string connectionString;
        protected string destinationProcess;
        protected SqlConnection sqlConnection;
    }
}
