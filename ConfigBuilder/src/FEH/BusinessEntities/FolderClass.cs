/*
 * Holds the settings for a watched folder as plain properties with defaults, laid out for
 * XmlSerializer. FolderClass serializes with the root element Folder, and MSMQClass with the root
 * element FolderMSMQ. FolderCommonOptions supplies LogInfo and MaxThreads to both classes through
 * inheritance, so a serialized folder carries those two values as well. MSMQClass reuses every
 * folder setting and adds its queue fields. Its constructor changes only the Class value, through
 * the protected field the two classes share. No property checks its input: each stores and returns
 * whatever it is given.
 */
using System;
using RAKnownObjects;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ConfigBuilder.FEH.BusinessEntities
{
    [Serializable()]
    [XmlRootAttribute("Folder")]
    public class FolderClass : FolderCommonOptions
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; the field initializers give
        /// every property its default before this body runs.
        /// </summary>
        public FolderClass()
        {
        }

        #region properties

        public string Class
        {
            get { return _class; }
            set { _class = value; }
        }
        /// <summary>
        /// This field is protected so MSMQClass can replace the default Class value. Name keeps its
        /// own separate field, so changing Class does not change Name.
        /// </summary>
        protected string _class = "Folder";

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name = "Folder";

        public string FolderToWatch
        {
            get { return _folderToWatch; }
            set { _folderToWatch = value; }
        }
        private string _folderToWatch = "";
        
        public string FailedFolder
        {
            get { return _failedFolder; }
            set { _failedFolder = value; }
        }
        private string _failedFolder = "";

        public string ArchiveFolder
        {
            get { return _archiveFolder; }
            set { _archiveFolder = value; }
        }
        private string _archiveFolder = "";

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
        private string _filter = "*.*";

        public bool UseTimeoutToCheckIfFileIsOpen
        {
            get { return _useTimeoutToCheckIfFileIsOpen; }
            set { _useTimeoutToCheckIfFileIsOpen = value; }
        }
        private bool _useTimeoutToCheckIfFileIsOpen = false;

        public int TimeoutFileProcessing
        {
            get { return _timeoutFileProcessing; }
            set { _timeoutFileProcessing = value; }
        }
        /// <summary>
        /// The default is 0, paired with UseTimeoutToCheckIfFileIsOpen, which defaults to false; no
        /// unit is fixed in this class.
        /// </summary>
        private int _timeoutFileProcessing = 0;

        public bool WatchingNonWindowsShare
        {
            get { return _watchingNonWindowsShare; }
            set { _watchingNonWindowsShare = value; }
        }
        private bool _watchingNonWindowsShare = false;

        public bool LogToDatabase
        {
            get { return _logToDatabase; }
            set { _logToDatabase = value; }
        }
        private bool _logToDatabase = false;

        public string LogConnectionString
        {
            get { return _logConnectionString; }
            set { _logConnectionString = value; }
        }
        /// <summary>
        /// The connection string and the stored procedure name both start empty, while
        /// LogToDatabase starts false.
        /// </summary>
        private string _logConnectionString = "";

        public string LogStoredProcedure
        {
            get { return _logStoredProcedure; }
            set { _logStoredProcedure = value; }
        }
        private string _logStoredProcedure = "";
#endregion
    }

    public class FolderCommonOptions
    {
        #region Properties

        public bool LogInfo
        {
            get { return _logInfo; }
            set { _logInfo = value; }
        }
        private bool _logInfo = false;

        public int MaxThreads
        {
            get { return _maxThreads; }
            set { _maxThreads = value; }
        }
        /// <summary>
        /// The default is 5; nothing here rejects a zero or negative value.
        /// </summary>
        private int _maxThreads = 5;
        #endregion
    }

    [Serializable()]
    [XmlRootAttribute("FolderMSMQ")]
    [XmlInclude(typeof(FolderClass))]
    public class MSMQClass : FolderClass
    {
        #region Constructors

        /// <summary>
        /// The field initializers run first, so _class is set to Folder and then replaced here with
        /// FEH.MSMQ. During deserialization, a Class value read from the XML is assigned after this
        /// constructor runs and overwrites FEH.MSMQ.
        /// </summary>
        public MSMQClass()
        {
            _class = "FEH.MSMQ";
        }
        #endregion

        #region Properties

        public string QueueName
        {
            get { return _queueName; }
            set { _queueName = value; }
        }
        private string _queueName = "";

        public string MessageCode
        {
            get { return _messageCode; }
            set { _messageCode = value; }
        }
        private string _messageCode = "SFFF";

        public bool PasteFileContentIntoDESCRPTIONAttribute
        {
            get { return _pasteFileContentIntoDESCRPTIONAttribute; }
            set { _pasteFileContentIntoDESCRPTIONAttribute = value; }
        }
        /// <summary>
        /// Both MSMQ flags default to true, unlike the folder flags in the base classes, which
        /// default to false.
        /// </summary>
        private bool _pasteFileContentIntoDESCRPTIONAttribute = true;

        public bool DocumentElementOnly
        {
            get { return _documentElementOnly; }
            set { _documentElementOnly = value; }
        }
        private bool _documentElementOnly = true;
        
        #endregion   
    }
}
