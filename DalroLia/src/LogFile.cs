/*
 * Appends filtered log lines to a file in the executing assembly's folder and archives older
 * content with the Zip component. Each Log call holds a lock on the instance and runs three steps
 * in order. It first trims the archive by deleting its first entries until the archive fits
 * MaxArchFileSize kilobytes. If the live log then exceeds MaxSizeBeforeDeflate kilobytes, it
 * renames the log to a timestamped .bak file and appends that to the archive. Only then does it
 * write the new line, so the live file can pass its limit by one line before the next call moves
 * it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Chilkat;

namespace DalroLia
{
    internal class LogFile : LogBase
    {
        public static string NODE_NAME = "fileLog";
        /// <summary>
        /// BASE_PATH holds the assembly's full file path, not its folder, so every use passes it
        /// through Path.GetDirectoryName first.
        /// </summary>
        private string BASE_PATH;
        private string LOG_FILE_NAME;
        private string ZIP_FILE_NAME;
        private string ERROR_FILE_NAME;
        private string _fileName;
        /// <summary>
        /// Both sizes are in kilobytes because Log multiplies them by 1024, so a setting of 500
        /// means a 512000-byte limit.
        /// </summary>
        private int _maxSizeBeforeDeflate;
        private int _maxArchFileSize;
        
        public string FileName
        {
            get 
            {
                return _fileName;
            }
        }

        public int MaxSizeBeforeDeflate
        {
            get
            {
                return _maxSizeBeforeDeflate;
            }
        }

        public int MaxArchFileSize
        {
            get
            {
                return _maxArchFileSize;
            }
        }

        /// <summary>
        /// Passed to UnlockComponent before each archive operation.
        /// </summary>
        private string PRODUCT_KEY = "YOUR_CHILKAT_UNLOCK_CODE";

        public LogFile(string name, string fileName, string maxSizeBeforeDeflate, string maxArchFileSize, Array inclusiveCodeFilter, Array exclusiveCodeFilter)
            : base(name, inclusiveCodeFilter, exclusiveCodeFilter)
        {
            _fileName = fileName;
            // Int32.Parse throws on a null or non-numeric string, so a malformed setting makes
            // construction fail.
            _maxSizeBeforeDeflate = Int32.Parse(maxSizeBeforeDeflate);
            _maxArchFileSize = Int32.Parse(maxArchFileSize);

            BASE_PATH = Assembly.GetExecutingAssembly().Location;
            LOG_FILE_NAME = Path.Combine(Path.GetDirectoryName(BASE_PATH), fileName);
            // The archive takes the log's name with its extension swapped, so "app.log" is
            // archived in "app.zip" in the same folder.
            ZIP_FILE_NAME = Path.Combine(Path.GetDirectoryName(BASE_PATH), Path.ChangeExtension(fileName, ".zip"));
            ERROR_FILE_NAME = Path.Combine(Path.GetDirectoryName(BASE_PATH), "error.xml");
        }

        public override void Log(string code, string msg1, string msg2, EventLogEntryType type)
        {
            Log(code, msg1, msg2, type, string.Empty);
        }

        public override void Log(string code, string msg1, string msg2, EventLogEntryType type, string stackTrace)
        {
            lock (this)
            {
                // The line is written only when the code passes the inclusive filter and is not
                // caught by the exclusive one; rejected codes also skip both size checks.
                if (!(MatchInclusiveCodeFilter(code) == false || MatchExclusiveCodeFilter(code)))
                {
                    FileInfo fileInfo = new FileInfo(ZIP_FILE_NAME);

                    // The archive is shrunk first so it is within its limit before another .bak
                    // file is appended to it.
                    if (fileInfo.Exists && fileInfo.Length > 1024 * MaxArchFileSize)
                    {
                        DateTime startTime = DateTime.Now;
                        ZipShrink();
                        Console.WriteLine("ZipShrink took: {0}", DateTime.Now - startTime);
                    }

                    fileInfo = new FileInfo(LOG_FILE_NAME);
                    if (fileInfo.Exists && fileInfo.Length > 1024 * MaxSizeBeforeDeflate)
                    {
                        DateTime startTime = DateTime.Now;
                        ZipLog();
                        Console.WriteLine("Zip took: {0}", DateTime.Now - startTime);
                    }

                    // With code "E1", msg1 "a", an empty stackTrace and msg2 "b", the timestamp is
                    // followed by " [E1] {a} b"; stackTrace and msg2 are joined with no separator.
                    Write(string.Format("{0} [{1}] {2}{3}{4} {5}{6}",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss fff"),
                        code, "{", msg1, "}",
                        stackTrace, msg2));
                }
            }
        }

        public override void Log(string code, string msg1, string msg2)
        {
            this.Log(code, msg1, msg2, EventLogEntryType.Information);
        }

        private void ZipShrink()
        {
            Zip zip = new Zip();
            zip.UnlockComponent(PRODUCT_KEY);
            zip.OpenZip(ZIP_FILE_NAME);

            FileInfo fileInfo = new FileInfo(ZIP_FILE_NAME);
            // Each pass removes the first entry, rewrites the archive and rereads its length from
            // disk. Once no entries remain, the empty archive is written and the loop ends even if
            // the file is still over the limit.
            while (fileInfo.Exists && fileInfo.Length > 1024 * MaxArchFileSize)
            {
                if (zip.FileCount > 0)
                {
                    zip.DeleteEntry(zip.FirstEntry());
                }
                if (zip.FileCount > 0)
                {
                    zip.WriteZip();
                }
                else
                {
                    zip.WriteZip();
                    break;
                }
                fileInfo = new FileInfo(ZIP_FILE_NAME);
            }
            zip.CloseZip();
        }

        private void ZipLog()
        {
            // The .bak name is a millisecond timestamp, so successive rollovers get distinct names
            // in the folder.
            string newLogFileName = Path.Combine(Path.GetDirectoryName(BASE_PATH), DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".bak");
            // After the move no live log exists, so the next Write starts a fresh file.
            File.Move(LOG_FILE_NAME, newLogFileName);

            Zip zip = new Zip();
            zip.UnlockComponent(PRODUCT_KEY);
            // An existing archive is opened and added to; the first rollover creates it.
            if (File.Exists(ZIP_FILE_NAME))
            {
                zip.OpenZip(ZIP_FILE_NAME);
            }
            else
            {
                zip.NewZip(ZIP_FILE_NAME);
            }

            // Chilkat failures are saved to error.xml. The .bak file is deleted only once it is
            // in the written archive; otherwise it is kept with its entries.
            bool archived = true;
            if (!zip.AppendFiles(newLogFileName, true))
            {
                zip.SaveLastError(ERROR_FILE_NAME);
                archived = false;
            }
            if (zip.WriteZipAndClose() != true)
            {
                zip.SaveLastError(ERROR_FILE_NAME);
                archived = false;
            }
            if (archived)
            {
                File.Delete(newLogFileName);
            }
        }

        private void Write(string message)
        {
            // With append set to true the file is created if absent and added to otherwise;
            // opening and closing it on each call means nothing stays open between calls.
            StreamWriter file = new StreamWriter(LOG_FILE_NAME, true, Encoding.ASCII, 10);
            file.WriteLine(message);
            file.Close();
        }
    }
}
