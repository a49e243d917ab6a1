/*
 * Holds the settings of a watched-folder entry that starts a program: it inherits the folder
 * settings of FolderClass and adds the program's name, arguments, working directory and five
 * switches. Each property is a plain get and set over its own field, with no checks, so any value,
 * null included, is kept as given. A new object starts with empty strings and false switches, and
 * its constructor puts "FEH.Process" in the inherited _class field.
 */
using System;

namespace ConfigBuilder.FEH.BusinessEntities
{
    /// <summary>
    /// A watched folder whose files are handed to a program: the folder settings of FolderClass
    /// plus the start settings of the process.
    /// </summary>
    [Serializable()]
    public class ProcessClass : FolderClass
    {
        #region Constructors

        public ProcessClass()
        {
            // MainForm opens ProcessForm for entries of this class.
            _class = "FEH.Process";
        }
        #endregion

        #region Properties

        public string ProcessName
        {
            get { return _processName; }
            set { _processName = value; }
        }
        /// <summary>
        /// Starts as an empty string, not null, so a new object reports "" until something sets it.
        /// </summary>
        private string _processName = "";

        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }
        private string _arguments = "";

        public string WorkingDirectory
        {
            get { return _workingDirectory; }
            set { _workingDirectory = value; }
        }
        private string _workingDirectory = "";

        public bool UseShellExecute
        {
            get { return _useShellExecute; }
            set { _useShellExecute = value; }
        }
        private bool _useShellExecute = false;

        public bool CreateNoWindow
        {
            get { return _createNoWindow; }
            set { _createNoWindow = value; }
        }
        private bool _createNoWindow = false;

        public bool RedirectStandardError
        {
            get { return _redirectStandardError; }
            set { _redirectStandardError = value; }
        }
        private bool _redirectStandardError = false;

        public bool RedirectStandardInput
        {
            get { return _redirectStandardInput; }
            set { _redirectStandardInput = value; }
        }
        private bool _redirectStandardInput = false;

        public bool RedirectStandardOutput
        {
            get { return _redirectStandardOutput; }
            set { _redirectStandardOutput = value; }
        }
        private bool _redirectStandardOutput = false;

        #endregion
    }
}
