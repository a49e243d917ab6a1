/*
 * Writes filtered log lines to one file per day in a folder and removes surplus files. Log holds a
 * lock on the instance and returns early after DisposeMe or once the day's file is over MaxSize.
 * Otherwise it formats the line and hands it to Write, which opens a new file whenever the day of
 * month changes and keeps it open with AutoFlush. File size is measured only every 100th call. At
 * most about once a day, a cleanup deletes one file when the folder holds more than LogNum files
 * starting with FileName.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;

namespace DalroLia
{
    internal class LogFile2 : LogBase
    {
        public static string NODE_NAME ="fileLog2";
        private string ext;
        private string fileName;
        private string folderName;
        private int logNum;
        private bool mapPath;
        private long maxSize;
        private readonly string basePath;
        private bool disposed;
        /// <summary>
        /// Day of month of the open file, compared only by day number; it starts at 0, which never
        /// matches, so the first call opens a file.
        /// </summary>
        private int lastDay;
        private DateTime lastCleanUp = DateTime.MinValue;
        /// <summary>
        /// Counts calls since the current file was opened, including filtered ones; Write resets it
        /// to 0.
        /// </summary>
        private int logsCounter;
        private bool maxSizeReached;
        private StreamWriter writer;
        private const int CheckFileLengthEveryNLogs = 100;

        /// <summary>
        /// All numeric and boolean settings arrive as strings and are parsed here; the Parse calls
        /// throw on malformed input, and bool.Parse accepts only "true" or "false" in any letter
        /// case.
        /// </summary>
        public LogFile2(string name, string folderName, string fileName, string ext, string logNum, string mapPath, Array inclusiveCodeFilter, Array exclusiveCodeFilter, string maxSize)
            : base(name, inclusiveCodeFilter, exclusiveCodeFilter)
        {
            FolderName = folderName;
            FileName = fileName;
            LogNum = int.Parse(logNum);
            MapPath = bool.Parse(mapPath);
            MaxSize = long.Parse(maxSize);
            Ext = ext;

            // A rooted folder is used as is. Otherwise the folder is mapped through the current
            // HTTP request when MapPath is set, which needs HttpContext.Current to be non-null, or
            // taken relative to the assembly's folder.
            if (Path.IsPathRooted(FolderName))
            {
                basePath = FolderName;
            }
            else if (MapPath)
            {
                basePath = HttpContext.Current.Server.MapPath(FolderName);
            }
            else
            {
                basePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), FolderName);
            }

            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }
        }

        public string Ext
        {
            get { return ext; }
            set { ext = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        public int LogNum
        {
            get { return logNum; }
            set { logNum = value; }
        }

        public bool MapPath
        {
            get { return mapPath; }
            set { mapPath = value; }
        }

        public long MaxSize
        {
            get { return maxSize; }
            set { maxSize = value; }
        }

        /// <summary>
        /// Once disposed is set, Log returns at once, so later calls write nothing and never reopen
        /// the file.
        /// </summary>
        public override void DisposeMe()
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }

                disposed = true;
            }
        }

        public override void Log(string code, string msg1, string msg2, EventLogEntryType type)
        {
            Log(code, msg1, msg2, type, string.Empty);
        }

        public override void Log(string code, string msg1, string msg2, EventLogEntryType type, string stackTrace)
        {
            lock (this)
            {
                if (disposed)
                {
                    return;
                }

                // A new day clears the limit flag so logging resumes; Write opens that day's file
                // later in the call.
                if (lastDay != DateTime.Now.Day)
                {
                    maxSizeReached = false;
                }

                if (maxSizeReached)
                {
                    return;
                }

                // The length is checked on calls 0, 100, 200 and so on since the file opened, so
                // the file can grow by up to 99 lines past MaxSize between checks. The check is
                // skipped when the day has changed, because the open writer still points to the
                // previous day's file.
                if (logsCounter++ % CheckFileLengthEveryNLogs == 0)
                {
                    if (lastDay == DateTime.Now.Day)
                    {
                        if (writer != null && writer.BaseStream.Length > MaxSize)
                        {
                            maxSizeReached = true;
                            return;
                        }
                    }
                }

                // Filtering comes after the size check, so rejected codes still advance
                // logsCounter.
                if (MatchInclusiveCodeFilter(code) == false || MatchExclusiveCodeFilter(code))
                {
                    return;
                }

                // With code "E1", msg1 "a", an empty stackTrace and msg2 "b", the timestamp is
                // followed by " [E1]  {a}  b", with two spaces before the brace and before msg2.
                var sb = new StringBuilder();
                sb.Append(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss fff"));
                sb.Append(" [");
                sb.Append(code);
                sb.Append("] ");
                sb.Append(" {");
                sb.Append(msg1);
                sb.Append("} ");
                sb.Append(stackTrace);
                sb.Append(" ");
                sb.Append(msg2);

                Write(sb.ToString());

                // Cleanup runs on the first written line, then only after more than 23 hours 59
                // minutes 59 seconds have passed since the last cleanup.
                if (lastCleanUp != DateTime.MinValue && DateTime.Now.Subtract(lastCleanUp) <= new TimeSpan(23, 59, 59))
                {
                    return;
                }

                // If the folder is missing, lastCleanUp is left unchanged so the next write tries
                // again.
                if (!Directory.Exists(basePath))
                {
                    return;
                }

                // The pattern matches any name starting with FileName, so other files with that
                // prefix are counted too.
                var files = Directory.GetFiles(basePath, string.Format("{0}{1}", FileName, "*"));
                // Only one file is deleted per cleanup, the one CompareFileByDate sorts first.
                // With LogNum 7 and 9 matching files, one goes now and one at the next cleanup, if
                // no new file is added in between.
                if (files.Length > LogNum)
                {
                    IComparer comparer = new CompareFileByDate();
                    Array.Sort(files, comparer);
                    File.Delete(files[0]);
                }
                // This is set even when nothing was deleted, so the next cleanup waits another
                // day.
                lastCleanUp = DateTime.Now;
            }
        }

        public override void Log(string code, string msg1, string msg2)
        {
            Log(code, msg1, msg2, EventLogEntryType.Information);
        }

        private void Write(string message)
        {
            // The path is basePath, a backslash, FileName, the four-digit year, the two-digit
            // month and day, then Ext; for example, "app" and ".log" give appYYYYMMDD.log.
            if (writer == null || lastDay != DateTime.Now.Day)
            {
                logsCounter = 0;
                lastDay = DateTime.Now.Day;

                var sb = new StringBuilder();
                sb.Append(basePath);
                sb.Append("\\");
                sb.Append(FileName);
                sb.Append(DateTime.Now.Year);
                sb.Append(DateTime.Now.Month.ToString("00"));
                sb.Append(DateTime.Now.Day.ToString("00"));
                sb.Append(Ext);

                if (writer != null)
                {
                    writer.Close();
                }

                // OpenOrCreate plus the seek to the end appends to a file that already exists,
                // such as after a restart on the same day. The share flags let other processes
                // read, write or delete the file while it is open, and AutoFlush pushes each line
                // out at once.
                writer = new StreamWriter(new FileStream(sb.ToString(), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write | FileShare.Read | FileShare.Delete)) { AutoFlush = true };
                writer.BaseStream.Seek(0, SeekOrigin.End);
            }

            writer.WriteLine(message);
        }
    }
}
