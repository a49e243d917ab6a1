/*
 * Watches one configured folder and hands each file found there to a handler object built from the
 * same XML element, running each handler on its own thread. SetUp reads the FOLDER element and
 * starts a polling thread on ProcessFileQueue. In normal mode it also subscribes to Created events
 * and enqueues files already present; for a non-Windows share, discovery is left to directory
 * scans from the polling thread. Files pass through a synchronized queue into MakeAction, which
 * checks the thread counter limit and whether the file is still in use before starting a handler,
 * and handlers decrement the counter through OnEndOfHandling. SetDown stops events, waits for the
 * polling thread to finish and then for every handler to end.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Collections;

using EZEventHandler.Handlers;
using EldeTro.Extenstions;
using DalroLia;
using ThreadCounter;
using System.Xml.Linq;

namespace EZEventHandler.Watchers
{
	/// <summary>
	/// Watches a folder and passes each new file to a configured handling class.
	/// </summary>
	public class EZFileSystemWatcher : FileSystemWatcher, IEventWatcher
	{
		public static readonly Logger LOGGER = Logger.Instance;
		public string FolderPath { get { return folderPath; } set { folderPath = value; } }
		public string Class { get { return className; } set { className = value; } }
		public bool LogInfo { get { return logInfo; } set { logInfo = value; } }
		protected XmlNode baseXmlElement;
		protected String folderPath;
		protected String className;
		protected Boolean logInfo;
		protected String name = "";
		protected ThreadCounterClass threadCounter;
		/// <summary>
		/// Shared between the Created event thread, which enqueues, and the polling thread, which
		/// dequeues and may re-enqueue, so it is wrapped with Queue.Synchronized.
		/// </summary>
		protected Queue fileQueue = Queue.Synchronized(new Queue());
        protected string fileFilter;
        private string outputTemplateFilename = string.Empty;
		/// <summary>
		/// Seconds a file's last access time must stay unchanged before the timeout check in
		/// FileIsOpened treats it as closed; with the default 0, any elapsed time on a second check
		/// is enough.
		/// </summary>
		private Int32 timeoutFileProcessing = 0;
		private Boolean watchingNonWindowsShare = false;
		private Boolean useTimeoutToCheckIfFileIsOpen = false;
		private Thread mainThread;
		/// <summary>
		/// Loop flag for ProcessFileQueue; SetDown clears it, and the loop sees the change on its
		/// next pass, after at most one sleep.
		/// </summary>
		private Boolean mainThreadIsRunning;
		private ManualResetEvent mainThreadDone;
		/// <summary>
		/// Maps a file path to the gap between now and its last access time as measured at its
		/// first timeout check; FileIsOpened adds an entry on that first check and removes it once
		/// the file counts as closed.
		/// </summary>
		private Hashtable filesDiffAccessedTime = new Hashtable();
		/// <summary>
		/// Seconds between alive log entries; the default int.MaxValue means no alive entry is
		/// written unless AliveInterval is set lower.
		/// </summary>
		private int aliveInterval = int.MaxValue;
		private DateTime aliveLastFire = DateTime.Now;

		public EZFileSystemWatcher(XElement node)
		{
			// Only stores the element; nothing is read from it until SetUp calls LoadXml.
			baseXmlElement = node.AsXmlNode();
		}

		/// <summary>
		/// Reads the FOLDER element's attributes into the fields. It must run after threadCounter
		/// exists, because MaxThreads is written straight into it; SetUp keeps that order.
		/// </summary>
		public void LoadXml()
		{
			// The element name is compared upper-cased, so "folder" or "Folder" are accepted, but
			// attribute names below are matched exactly, including the lower-case "fileFilter".
			if( this.baseXmlElement.Name.ToUpper() == "FOLDER" )
			{
				// folder name
                if (this.baseXmlElement.Attributes["Name"] != null)
                {
                    this.Name = this.baseXmlElement.Attributes["Name"].Value;
                }
                else
                {
                    this.Name = "('Name' argument also missing in this folder tag)";
                }
				// get folder path
				String path = this.baseXmlElement.InnerText;
				// The element's inner text is the folder path; a missing Class attribute throws,
				// which aborts SetUp.
				if( path != null )
					this.folderPath = path;
				else
					throw new Exception("Path for folder to watch: " + this.Name + " not specified!\nFolder won't be watched.");
				// get class to call
				if( this.baseXmlElement.Attributes["Class"] != null )
					this.Class = this.baseXmlElement.Attributes["Class"].Value;
				else
					throw new Exception("'Class' argument missing for folder to watch: " + this.folderPath + "!\nFolder won't be watched.");
				// max threads
				try
				{
					// Only FormatException is caught here and for LogInfo, so an out-of-range
					// MaxThreads value such as one above Int32.MaxValue propagates out of LoadXml.
					if( this.baseXmlElement.Attributes["MaxThreads"] != null )
						this.threadCounter.MaxThreads = Int32.Parse( this.baseXmlElement.Attributes["MaxThreads"].Value );
				}
				catch( FormatException fe )
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", fe);
				}
				// log info
				try
				{
					if( this.baseXmlElement.Attributes["LogInfo"] != null )
						this.LogInfo = Boolean.Parse( this.baseXmlElement.Attributes["LogInfo"].Value );
				}
				catch( FormatException fe )
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", fe);
				}
				// watchingNonWindowsShare
				try
				{
					// This flag and the next two are parsed inside catch-all blocks; a bad value
					// is logged and the field keeps its default.
					if( this.baseXmlElement.Attributes["WatchingNonWindowsShare"] != null )
						this.watchingNonWindowsShare = Boolean.Parse( this.baseXmlElement.Attributes["WatchingNonWindowsShare"].Value );
				}
				catch
				{
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "WatchingNonWindowsShare for folder to watch:"+this.folderPath+" cannot be converted from "+ this.baseXmlElement.Attributes["WatchingNonWindowsShare"].Value +" into bool value(true/false).\nOnly errors will be logged.");
				}
								// TimeoutFileProcessing
				try
				{
					if( this.baseXmlElement.Attributes["TimeoutFileProcessing"] != null )
						this.timeoutFileProcessing = Int32.Parse( this.baseXmlElement.Attributes["TimeoutFileProcessing"].Value );
				}
				catch
				{
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "TimeoutFileProcessing for folder to watch:"+this.folderPath+" cannot be converted from "+ this.baseXmlElement.Attributes["TimeoutFileProcessing"].Value +" into bool value(true/false).\nOnly errors will be logged.");
				}
								// useTimeoutToCheckIfFileIsOpen
				try
				{
					if( this.baseXmlElement.Attributes["UseTimeoutToCheckIfFileIsOpen"] != null )
						this.useTimeoutToCheckIfFileIsOpen = Boolean.Parse( this.baseXmlElement.Attributes["UseTimeoutToCheckIfFileIsOpen"].Value );
				}
				catch
				{
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "UseTimeoutToCheckIfFileIsOpen for folder to watch:"+this.folderPath+" cannot be converted from "+ this.baseXmlElement.Attributes["UseTimeoutToCheckIfFileIsOpen"].Value +" into bool value(true/false).\nOnly errors will be logged.");
				}
				// output template filename
				// points to file itself
				if( this.baseXmlElement.Attributes["OutputTemplateFilename"] != null )
					this.outputTemplateFilename = this.baseXmlElement.Attributes["OutputTemplateFilename"].Value;
				// fileFilter
				if( this.baseXmlElement.Attributes["fileFilter"] != null )
					this.fileFilter = this.baseXmlElement.Attributes["fileFilter"].Value;
                else
                    fileFilter = "*.*";
			}
			else
				throw new Exception("Node has to be named \"FOLDER\", not '" + this.baseXmlElement.Name + "' !" );
		}

		private void AliveNotification( )
		{
			// With aliveInterval 60, a pass 61 seconds after the last fire logs an alive alert and
			// resets the timer; passes at 30 or 60 seconds do nothing.
			if( DateTime.Now.Subtract(this.aliveLastFire).TotalSeconds > aliveInterval )
			{
				this.aliveLastFire = DateTime.Now;
				EZFileSystemWatcher.LOGGER.Log(Logger.ALERT_ALIVE, "ezEventHandler", this.Name );
			}
		}

		/// <summary>
		/// Runs on a FileSystemWatcher thread and enqueues into the same synchronized Queue that
		/// the polling thread reads.
		/// </summary>
		private void FolderContentChanged( object sender, FileSystemEventArgs e )
		{
			// In normal mode this is the only source of new files after start-up; handlers are
			// started later from the polling thread, not from this event.
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("New file found {0}", e.FullPath));
			this.fileQueue.Enqueue( e.FullPath );
		}

		/// <summary>
		/// Enqueues every file in the folder that matches fileFilter, whether or not it was queued
		/// before. In share mode it runs only when the queue is empty and no handler is running, so
		/// a file that still exists is enqueued again on the next scan. Errors such as an
		/// unreadable folder are logged and the queue is left as it was.
		/// </summary>
		private void _FolderContentChanged()
		{
			try
			{
				foreach( String file in Directory.GetFiles( this.folderPath, this.fileFilter ) )
				{
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("_FolderContentChanged enqueue {0}", file));
					this.fileQueue.Enqueue( file );
				}
			}
			catch( Exception e)
			{
				EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
			}
		}

		/// <summary>
		/// Body of the polling thread started by SetUp. Each pass does exactly one of three things:
		/// sleep a second, scan the folder in share mode, or dequeue one file and pass it to
		/// MakeAction.
		/// </summary>
		private void ProcessFileQueue( )
		{
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
			this.mainThreadIsRunning = true;
			// The done event is created on this thread, so SetDown waits on it only if it already
			// exists.
			this.mainThreadDone = new ManualResetEvent( false );
			while( this.mainThreadIsRunning )
			{
				this.AliveNotification( );
				// Normal mode sleeps when the queue is empty or the thread limit is reached. Share
				// mode sleeps only when the queue is empty but handlers are still running; it does
				// not check the limit here, because MakeAction does.
				if( (this.fileQueue.Count == 0 || threadCounter.IsMax( )) && this.watchingNonWindowsShare == false || (this.fileQueue.Count == 0 && !threadCounter.IsZero( ) && this.watchingNonWindowsShare == true ) )
					Thread.Sleep(1000);
				else if( this.fileQueue.Count == 0 && threadCounter.IsZero( ) && this.watchingNonWindowsShare == true )
				{
					// In share mode a new scan happens only after all handlers have finished, so
					// files a running handler is still working on are not queued a second time.
					if(this.useTimeoutToCheckIfFileIsOpen == true)
					{
						EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("Sleeping becuase of useTimeoutToCheckIfFileIsOpen is {0}", this.useTimeoutToCheckIfFileIsOpen));
						Thread.Sleep(1000);
					}
					this._FolderContentChanged( );
					if( this.fileQueue.Count == 0 )
					{
						EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("ProcessFileQueue empty folder"));
						Thread.Sleep(1000);
					}
					else
					{
						EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("ProcessFileQueue found {0} files in nonWindowsShareFolder that will be processed", this.fileQueue.Count));
					}
				}
				else
				{
					// Only the polling thread dequeues, so the count checked above cannot drop to
					// zero before this call.
					String filename = this.fileQueue.Dequeue() as String;
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("ProcessFileQueue processing file {0}", filename));
					this.MakeAction( filename );
				}
			}
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
			this.mainThreadDone.Set( );
		}

		/// <summary>
		/// bere nazev souboru z fronty souboru a spousti pro nej jednu odchytavaci tridu z <prepares>
		/// </summary>
		private void MakeAction(String filename)
		{
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
			// The lock covers the limit check, the in-use check and the counter increment
			// together, so they are read and changed as one step.
			lock( this.threadCounter ) 
			{
				// FileIsOpened throws nothing out, and a missing file counts as opened, because
				// FileNotFoundException is an IOException; the File.Exists check then drops it.
				if( this.threadCounter.IsMax( ) || this.FileIsOpened( filename ) )
				{
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("MakeAction threadcounter is max or file is opened {0}", filename));
					if( File.Exists( filename ) )
					{
						// In normal mode a busy or in-use file goes back to the end of the queue;
						// in share mode it is dropped and found again by the next directory scan.
						if( watchingNonWindowsShare == false )
						{
							EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("MakeAction enqueuing file {0}", filename));
							this.fileQueue.Enqueue( filename );
						}
						else
							EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("MakeAction file removed from queue {0}", filename));
					}
					return;
				}
						
				EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("MakeAction {0}, xmlFolder {1}", filename, this.Name));

				object handlingClass;
				try
				{
					// A new handler instance is built from the whole FOLDER element for every
					// file, so handlers share no state through this class.
					handlingClass = ClassFactoryNamespace.ClassFactory.CreateObject( baseXmlElement );
				}
				catch( Exception e )
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
					return;
				}

				if( handlingClass == null )
				{
					EZFileSystemWatcher.LOGGER.Log( Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "MakeAction Handling class "+ this.Class +"for file "+ filename + " not found.\n" + ClassFactoryNamespace.ClassFactory.Errors, System.Diagnostics.EventLogEntryType.Error );
					return;
				}
				
				IFEHAction fehAction = handlingClass as IFEHAction;
				if( fehAction == null )
				{
					EZFileSystemWatcher.LOGGER.Log( Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "MakeAction Handling class "+ this.Class +"for file "+ filename + " do not inherit IFEHAction interface!", System.Diagnostics.EventLogEntryType.Error );
					return;
				}
	
				// The end handler is attached before the thread starts, so a handler that finishes
				// at once still decrements the counter.
				fehAction.OnEndOfHandling += new EndEventHandler(this.action_OnEndOfHandling );
				fehAction.Filename = filename;
				fehAction.TemplateOutputFilename = this.GetResolvedTemplateOutputFileName( filename );
				// The counter is raised before the thread starts and lowered again if Start
				// throws, so IsMax and IsZero count only handlers that actually run or are
				// starting.
				this.threadCounter.Inc();
				try
				{
                    Thread thread = new Thread(fehAction.ProcessFile);
                    // A foreground thread keeps the process alive until the handler finishes.
                    thread.IsBackground = false;
                    thread.Start();
				}
				catch( Exception e )
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
					this.threadCounter.Dec(); 
				}
			}
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
		}

		private String GetResolvedTemplateOutputFileName(String filename) 
		{
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
			string ret = this.outputTemplateFilename;
			if( this.outputTemplateFilename == string.Empty )
				ret = string.Empty;
			else
			{
				// Only the name without folder and extension is used, so "a.b.txt" yields "a.b".
				ret = ret.Replace("@filename@", System.IO.Path.GetFileNameWithoutExtension( filename ) );
				ret = ret.Replace("@yy@", DateTime.Now.ToString( "yy" ) );
				ret = ret.Replace("@YY@", DateTime.Now.ToString( "yy" ) );
				ret = ret.Replace("@yyyy@",  DateTime.Now.ToString( "yyyy" ) );
				ret = ret.Replace("@YYYY@", DateTime.Now.ToString( "yyyy" ) );
				ret = ret.Replace("@gg@", DateTime.Now.ToString( "gg" ) );
				// Lower-case "mm" is the minute and upper-case "MM" is the month, so the two
				// tokens give different values.
				ret = ret.Replace("@mm@", DateTime.Now.ToString( "mm" ) );
				ret = ret.Replace("@MM@", DateTime.Now.ToString( "MM" ) );
				ret = ret.Replace("@MMM@", DateTime.Now.ToString( "MMM" ) );
				ret = ret.Replace("@MMMM@", DateTime.Now.ToString( "MMMM" ) );
				ret = ret.Replace("@dd@", DateTime.Now.ToString( "dd" ) );
				ret = ret.Replace("@DD@", DateTime.Now.ToString( "dd" ) );
				ret = ret.Replace("@ddd@", DateTime.Now.ToString( "ddd" ) );
				ret = ret.Replace("@DDD@", DateTime.Now.ToString( "ddd" ) );
				ret = ret.Replace("@dddd@", DateTime.Now.ToString( "dddd" ) );
				ret = ret.Replace("@DDDD@", DateTime.Today.ToString( "dddd" ) );
				ret = ret.Replace("@ff@", DateTime.Now.ToString( "ff" ) );
				ret = ret.Replace("@FF@", DateTime.Now.ToString( "ff" ) );
				ret = ret.Replace("@fff@", DateTime.Now.ToString( "fff" ) );
				ret = ret.Replace("@FFF@", DateTime.Now.ToString( "fff" ) );
				ret = ret.Replace("@ffff@", DateTime.Now.ToString( "ffff" ) );
				ret = ret.Replace("@FFFF@", DateTime.Now.ToString( "ffff" ) );
				// "hh" is the 12-hour clock and "HH" the 24-hour clock.
				ret = ret.Replace("@hh@", DateTime.Now.ToString( "hh" ) );
				ret = ret.Replace("@HH@", DateTime.Now.ToString( "HH" ) );
				// These tokens were already replaced above, so the repeated calls find nothing
				// left to replace.
				ret = ret.Replace("@mm@", DateTime.Now.ToString( "mm" ) );
				ret = ret.Replace("@MM@", DateTime.Now.ToString( "MM" ) );
				ret = ret.Replace("@MMM@", DateTime.Now.ToString( "MMM" ) );
				ret = ret.Replace("@MMMM@", DateTime.Now.ToString( "MMMM" ) );
				ret = ret.Replace("@ss@", DateTime.Now.ToString( "ss" ) );
				ret = ret.Replace("@SS@", DateTime.Now.ToString( "ss" ) );
				ret = ret.Replace("@tt@", DateTime.Now.ToString( "tt" ) );
				ret = ret.Replace("@TT@", DateTime.Now.ToString( "tt" ) );
				ret = ret.Replace("@zz@", DateTime.Now.ToString( "zz" ) );
				ret = ret.Replace("@ZZ@", DateTime.Now.ToString( "zz" ) );
				ret = ret.Replace("@zzz@", DateTime.Now.ToString( "zzz" ) );
				ret = ret.Replace("@ZZZ@", DateTime.Now.ToString( "zzz" ) );
				// The GUID is written without dashes and keeps the surrounding at-signs, so
				// "x@guid@.xml" becomes "x@" plus 32 hex digits plus "@.xml".
				ret = ret.Replace("@guid@", "@" + Guid.NewGuid( ).ToString( ).Replace( "-", "" ) + "@");
				ret = ret.Replace("@GUID@", "@" + Guid.NewGuid( ).ToString( ).Replace( "-", "" ) + "@");
			}
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("GetResolvedTemplateOutputFileName end {0}", ret));
			return ret;
		}
		
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		/// <summary>
		/// Wired to each handler's OnEndOfHandling in MakeAction; every decrement lets the polling
		/// thread start another file and lets SetDown finish its wait.
		/// </summary>
		private void action_OnEndOfHandling()
		{
			this.threadCounter.Dec();
		}

		/// <summary>
		/// check if the file is still in use
		/// -- can open the file (so no one else is using it)
		/// </summary>
		/// <param name="filePath"></param>
		private Boolean FileIsOpened( String filePath )
		{
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, "ezEventHandler");
			// Starts as true, so any path that sets nothing reports the file as in use.
			Boolean mFileIsOpened = true;
			if(this.useTimeoutToCheckIfFileIsOpen == true)
			{
				EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("FileIsOpened checking timeout for filename {0}", filePath));
				try
				{
					FileInfo fInfo = new FileInfo( filePath );

					// The first check stores how long ago the file was last accessed; later checks
					// subtract it, so tsDiff is the time elapsed since the first check while the
					// access time stays the same. With a timeout of 3 and the access time
					// unchanged, a check 5 seconds later gives a tsDiff of 5, which counts as
					// closed.
					if( this.filesDiffAccessedTime.Contains(filePath) == false)
						this.filesDiffAccessedTime.Add(filePath, DateTime.Now.ToUniversalTime().Subtract(fInfo.LastAccessTimeUtc));
					TimeSpan tsDiff = DateTime.Now.ToUniversalTime().Subtract(fInfo.LastAccessTimeUtc) - (TimeSpan)this.filesDiffAccessedTime[filePath];
					if(tsDiff.TotalSeconds > this.timeoutFileProcessing)
					{
						mFileIsOpened = false;
						// The entry is removed once the file counts as closed, so if the same path
						// shows up again its wait starts from zero.
						if( this.filesDiffAccessedTime.Contains(filePath) == true )
							this.filesDiffAccessedTime.Remove(filePath);
					}
					else
					{
						mFileIsOpened = true;
					}
				}
				catch(Exception exc)
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", exc);
					// Any failure, such as a file removed between checks, counts as in use, so
					// MakeAction falls back to its File.Exists test.
					mFileIsOpened = true;
				}
			}
			else
			{
				EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("FileIsOpened  opening file {0}", filePath));
				try
				{
					// Opening for write with FileShare.None succeeds only if no other process
					// holds the file open, so success means it counts as closed.
					FileStream fstream = new FileStream( filePath, FileMode.Open, FileAccess.Write, FileShare.None );
					Int64 size = fstream.Length;
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("FileIsOpened filesize= {0} bytes", size));
					fstream.Close();
					mFileIsOpened = false;
				}
				catch(UnauthorizedAccessException ua) 
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", ua);
					try
					{
						FileInfo fInfo = new FileInfo(filePath);
						// On access denied, the attributes are reset to Normal, which clears
						// read-only, and the file still counts as open, so a later attempt can
						// open it.
						fInfo.Attributes = FileAttributes.Normal; 
						EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", String.Format("File size={0} bytes", fInfo.Length));
					}
					catch( Exception e )
					{
						EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
					}
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("Attributes changed for {0}", filePath));
					mFileIsOpened = true;
				}
				catch (System.IO.IOException ioex) 
				{
					EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", ioex);
					try
					{
						FileInfo fInfo = new FileInfo(filePath);
						EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", String.Format("File size={0} bytes", fInfo.Length));
					}
					catch(Exception e)
					{
						EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", e);
					}
					EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("Attributes changed for {0}", filePath));
					// Sharing violations and missing files both land here as IOException and count
					// as in use.
					mFileIsOpened = true;
				}
			}
					
			EZFileSystemWatcher.LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", string.Format("File {0} is {1}", filePath, mFileIsOpened ? "opened." : "closed."));
			return mFileIsOpened;
		}

		public void SetDown()
		{
			// Events stop before the loop flag is cleared, so no new path can be enqueued while
			// shutdown waits.
			this.EnableRaisingEvents = false;
			if( watchingNonWindowsShare == false ) 
				this.Created -= new FileSystemEventHandler( this.FolderContentChanged );
			// because of timing
			this.mainThreadIsRunning = false;
			if( this.mainThreadDone != null )
				WaitHandle.WaitAll( new WaitHandle[] { this.mainThreadDone } );
			// Then waits, in half-second steps, until every handler has raised OnEndOfHandling.
			while( ! this.threadCounter.IsZero( ) )
				Thread.Sleep( 500 );
			EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "Set down: " + this.Name );
		}

		public void SetUp()
		{
			// A fresh counter on each SetUp; it must exist before LoadXml, which may set its
			// MaxThreads.
			this.threadCounter = new ThreadCounterClass( );  
			this.LoadXml( );
			// The folder is created if missing, because assigning a non-existent folder to Path
			// throws.
			if( ! Directory.Exists( this.folderPath ) )
				Directory.CreateDirectory( this.folderPath );
			this.Path = this.folderPath;
			this.Filter = this.fileFilter;
			if( this.watchingNonWindowsShare == false )
				this.Created += new FileSystemEventHandler( this.FolderContentChanged );
			this.mainThread = new Thread( this.ProcessFileQueue );
			this.mainThread.Start();
			// Files already in the folder are queued once at start in normal mode; share mode
			// finds them through its own scans.
			if( this.watchingNonWindowsShare == false )
				this._FolderContentChanged( );
			// Events are enabled last, after the polling thread is running, so any Created events
			// are consumed as they arrive.
			this.EnableRaisingEvents = true;
			EZFileSystemWatcher.LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "Set up: " + this.Name );
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
				
		/// <summary>
		/// Value in seconds, compared in AliveNotification against the time since the last alive
		/// entry.
		/// </summary>
		public int AliveInterval
		{
			get
			{
				return aliveInterval;
			}
			set
			{
				aliveInterval = value;
			}
		}
	}
}
