/*
 * Takes a file dropped into a watched folder, can decrypt or encrypt it in place with an external
 * PGP program, reads its text, and passes its name, length and content to a configured SQL Server
 * stored procedure. Settings come from a FOLDER XML element parsed once in the constructor. The
 * caller must then set Filename before calling ProcessFile. ProcessFile runs the PGP step, the
 * read, the database call and the deletion in that order. On any exception it moves the file to
 * the failed folder with a unique suffix, and it always raises OnEndOfHandling at the end.
 */
namespace EZEventHandler.Handlers
{
	using System;
	using System.Xml;
	using System.IO;
	using DalroLia;
	using System.Text;
	using System.Data;
	using System.Data.SqlClient;
	using System.Diagnostics;
	using ClassFactoryNamespace;

	[ClassNameAttribute("FolderStoredProcedure")]
	public class FEHFolderStoredProcedure : IFEHAction
	{
		#region FIELDS

		private string folderPath;
		private string fileName = null;
		private string templateOutputFilename = null;
		/// <summary>
		/// Text of the file as built by getFile, with every line ended by CRLF; it stays unset
		/// until getFile succeeds.
		/// </summary>
		private string fileData;
		private string spName;
		private string connectionString;
		private string failedFolder;

		static public readonly Logger LOGGER = Logger.Instance;

		//parametry PGP
		private enum PGPFolderMode { None = 0, Encryption=1, Decryption=2 }
		/// <summary>
		/// Set only by ImportPGPNode; None skips the PGP step entirely.
		/// </summary>
		PGPFolderMode PGPmode;
		private string PGPKeyPass = "";
		private string PGPExe="";
		/// <summary>
		/// PGPTmp and PGPErr are the Tmp and Messages folders beside PGPExe, each ending with a
		/// directory separator so file names can be appended directly.
		/// </summary>
		private string PGPTmp="";
		private string PGPErr="";
		private string PGPHome="";


		public event EndEventHandler OnEndOfHandling;
		#endregion

		#region CONSTRUCTORS
		public FEHFolderStoredProcedure(XmlNode node)
		{
			LoadXml(node);
		}
		/// <summary>
		/// Only an element named FOLDER, in any letter case, is read; any other name leaves every
		/// setting unset without error. StoredProcedureName, ConnectionString and FailedFolder are
		/// required and throw when absent. MaxDataLength is optional and keeps 500 if missing, and
		/// the PGP attributes are read last.
		/// </summary>
		private void LoadXml(XmlNode node)
		{
			if (node.Name.ToUpper() == "FOLDER")
			{
				folderPath = node.InnerText;

				if (node.Attributes["StoredProcedureName"] != null)
				{
					spName = node.Attributes["StoredProcedureName"].Value;
				}
				else
				{
					throw new Exception("'StoredProcedureName' attribute is missing");
				}

				if (node.Attributes["ConnectionString"] != null)
				{
					connectionString = node.Attributes["ConnectionString"].Value;
				}
				else
				{
					throw new Exception("'ConnectionString' attribute is missing");
				}

				if (node.Attributes["MaxDataLength"] != null)
				{
					try
					{
						// A non-numeric value such as "abc" is wrapped so that the message names
						// the attribute.
						maxDataLength = int.Parse(node.Attributes["MaxDataLength"].Value);
					}
					catch (Exception ex)
					{
						throw new Exception("'MaxDataLength' is not a proper integer value", ex);
					}
				}
				else
				{
					LOGGER.LogToFile(Logger.CODE_DEFAULT_WARNING, "ezEventHandler", "'MaxDataLength' attribute not found, taking default '500'");
				}

				if (node.Attributes["FailedFolder"] != null)
				{
					FailedFolder = node.Attributes["FailedFolder"].Value;
				}
				else
				{
					throw new Exception("'FailedFolder' argument missing ");
				}

				//Import PGPNode
				ImportPGPNode(node);

			}

		}
		#endregion

		#region PROPERTIES

		/// <summary>
		/// Rejects an empty path and strips one trailing backslash, so "D:\Failed\" becomes
		/// "D:\Failed" and putInFailedDirectory can add its own separator.
		/// </summary>
		private string FailedFolder
		{
			set
			{
				failedFolder = value;
				if (failedFolder == string.Empty)
				{
					throw new Exception("'FailedFolder' argument cannot be empty string!");
				}
				if (failedFolder[failedFolder.Length - 1] == '\\')
				{
					failedFolder = failedFolder.Remove(failedFolder.Length - 1, 1);
				}
			}
		}

		#endregion

		#region METHODS	
		/// <summary>
		/// Reads the whole file line by line and rejoins it with CRLF, so "a\nb" with no final
		/// newline becomes "a\r\nb\r\n", 6 characters. Any failure is logged and reported as false
		/// rather than thrown.
		/// </summary>
		private bool getFile()
		{
			try
			{
				string line;
				StreamReader fReader = new StreamReader(new FileStream(fileName, FileMode.Open));

				StringBuilder sb = new StringBuilder();

				while ((line = fReader.ReadLine()) != null)
				{
					sb.Append(line);
					sb.Append("\r\n");

				}
				fReader.Close();

				fileData = sb.ToString();
			}
			catch (Exception ex)
			{
				LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", ex);
				return false;
			}
			return true;
		}
		private void putIntoDatabase()
		{
			try
			{
				// Serialises database calls made through the same instance.
				lock (this)
				{
					using SqlConnection myConnection = new SqlConnection();
					myConnection.ConnectionString = connectionString;
					myConnection.Open();

					SqlCommand myCommand = new SqlCommand(spName, myConnection);
					myCommand.CommandType = CommandType.StoredProcedure;
                    // In seconds, so the procedure gets up to three minutes.
                    myCommand.CommandTimeout = 180;

					SqlParameter myFileNameParameter = new SqlParameter("@fileName", SqlDbType.NVarChar);
					myFileNameParameter.Value = fileName;
					myCommand.Parameters.Add(myFileNameParameter);

					SqlParameter myFileLengthParameter = new SqlParameter("@fileLength", SqlDbType.Int);
					// Character count of the rejoined text, not the byte size on disk.
					myFileLengthParameter.Value = fileData.Length;
					myCommand.Parameters.Add(myFileLengthParameter);

					SqlParameter myFileDataParameter = new SqlParameter("@fileData", SqlDbType.NText);
					myFileDataParameter.Value = fileData;
					myCommand.Parameters.Add(myFileDataParameter);

					SqlParameter myCallStatusParameter = new SqlParameter("@status", SqlDbType.Bit);
                    myCallStatusParameter.Direction = ParameterDirection.Output;
					myCommand.Parameters.Add(myCallStatusParameter);

					myCommand.ExecuteNonQuery();
					// The procedure reports its own success in the @status bit. A false value
					// becomes an ordinary Exception, which the catch below does not handle, so it
					// reaches ProcessFile and the file is moved to the failed folder.
					if (Boolean.Parse(myCallStatusParameter.Value.ToString()) == true)
					{
						LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "OK. Stored procedure returned value : " + myCallStatusParameter.Value.ToString());
					}
					else
					{
						LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "Problem! Stored procedure returned value : " + myCallStatusParameter.Value.ToString(), EventLogEntryType.Error);
						throw new Exception("Stored procedure returned value : " + myCallStatusParameter.Value.ToString());
					}
					myConnection.Close();

				}
			}
			catch (SqlException sqlEx)
			{

				// Only the first error's number is checked. Error 22022 is logged to file and
				// swallowed, so ProcessFile still deletes the file and logs the upload; any other
				// number is logged and rethrown.
				int num = sqlEx.Errors[0].Number;
				if (num == 22022)
				{
					LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "Ignored exception occured (#22022). --> " + sqlEx.Message);
				}
				else
				{
					LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "ezEventHandler", "SQL EXCEPTION #" + sqlEx.Errors[0].Number + ". Message : " + sqlEx.Message, System.Diagnostics.EventLogEntryType.Error);
					throw;
				}
			}

		}
		/// <summary>
		/// Creates the folder if needed and moves the file there with a suffix from
		/// GenerateFailedFileName placed before the extension. For example, report.txt becomes
		/// report_ followed by 32 hex digits and .txt, so repeated failures of the same name do not
		/// collide.
		/// </summary>
		private void putInFailedDirectory()
		{
			if (failedFolder != string.Empty)
			{
				Directory.CreateDirectory(failedFolder);
			}
			File.Move(fileName, failedFolder + @"\" + Path.GetFileNameWithoutExtension(fileName) + this.GenerateFailedFileName() + Path.GetExtension(fileName));
		}
		private string GenerateFailedFileName()
		{
			// A Guid with its hyphens removed gives 32 hexadecimal characters.
			return "_" + System.Guid.NewGuid().ToString().Replace("-", "");
		}

		#endregion

		#region IFEHAction Members

		public string Filename
		{
			get
			{
				return fileName;
			}

			set
			{
				fileName = value;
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

		/// <summary>
		/// Called from ProcessFile's finally block, so handlers run after success and failure
		/// alike.
		/// </summary>
		protected void EndOfHandling()
		{
			if (OnEndOfHandling != null) OnEndOfHandling();
		}

		/// <summary>
		/// PGP runs first so the database receives the transformed content, and the file is deleted
		/// only after putIntoDatabase returns. A false from getFile is turned into an exception so
		/// it takes the same failed-folder path. If the move to the failed folder itself throws,
		/// that exception escapes after OnEndOfHandling has run.
		/// </summary>
		public void ProcessFile()
		{
			try
			{
				
				//PGPProcess
				PGPProcessFile(fileName);
				
				//PutIntoBD
				if (this.getFile())
				{
					this.putIntoDatabase();
					File.Delete(fileName);
					LOGGER.Log(Logger.CODE_DEFAULT_INFO, "ezEventHandler", "File " + fileName + " uploaded to database", EventLogEntryType.Information);
				}
				else
				{
					throw new Exception("ERROR during open/reading file");
				}
			}
			catch (Exception ex)
			{
				LOGGER.Log(Logger.ALERT_ERROR, "ezEventHandler", ex);
				this.putInFailedDirectory();
            }
			finally
			{
				EndOfHandling();
			}
			return;
		}

		private void SetPGPTmpFolder()
		{
			// Both folders are created on first use and reused by every later file.
			PGPTmp = Path.Combine(Path.GetDirectoryName(PGPExe), "Tmp") + Path.DirectorySeparatorChar;
			if (!Directory.Exists(PGPTmp))
			{
				Directory.CreateDirectory(PGPTmp);
			}

			PGPErr = Path.Combine(Path.GetDirectoryName(PGPExe), "Messages") + Path.DirectorySeparatorChar;
			if (!Directory.Exists(PGPErr))
			{
				Directory.CreateDirectory(PGPErr);
			}
		}

		private string PGPmodeString
		{
			get
			{
				// Only the exact strings "Encryption" and "Decryption" select a mode; any other
				// value, including a different letter case, means None.
				if (PGPmode == PGPFolderMode.Encryption)
					return "Encryption";
				else if (PGPmode == PGPFolderMode.Decryption)
					return "Decryption";
				else
					return PGPFolderMode.None.ToString();
			}
			set
			{
				if (value == "Encryption")
					PGPmode = PGPFolderMode.Encryption;
				else if (value == "Decryption")
					PGPmode = PGPFolderMode.Decryption;
				else
					PGPmode = PGPFolderMode.None;
			}
		}

		/// <summary>
		/// A missing Process attribute means None. Both modes need PGPExe, PGPHome and KeyPass. The
		/// Tmp and Messages folders are created as soon as PGPExe is read, before the other two
		/// attributes are checked.
		/// </summary>
		private void ImportPGPNode(XmlNode node)
		{
			//PGP mode
			if (node.Attributes["Process"] != null)
			{
				PGPmodeString = node.Attributes["Process"].Value;
			}
			else
			{
				PGPmode = PGPFolderMode.None;
			}
			//PGP EncryptionMode
			if (PGPmode == PGPFolderMode.Encryption)
			{
				if (node.Attributes["PGPExe"] != null)
				{
					PGPExe = node.Attributes["PGPExe"].Value;
					SetPGPTmpFolder();
				}
				else
				{
					throw new Exception("'PGPExe' attribute is missing");
				}
				if (node.Attributes["PGPHome"] != null)
				{
					PGPHome = node.Attributes["PGPHome"].Value;
				}
				else
				{
					throw new Exception("'PGPHome' attribute is missing");
				}
				
				if (node.Attributes["KeyPass"] != null)
				{
					PGPKeyPass = node.Attributes["KeyPass"].Value;
				}
				else
				{
					throw new Exception("'KeyPass' attribute is missing");
				}

			}

			//PGP DecryptionMode
			if (PGPmode == PGPFolderMode.Decryption)
			{
				if (node.Attributes["PGPExe"] != null)
				{
					PGPExe = node.Attributes["PGPExe"].Value;
					SetPGPTmpFolder();
				}
				else
				{
					throw new Exception("'PGPExe' attribute is missing");
				}
				if (node.Attributes["PGPHome"] != null)
				{
					PGPHome = node.Attributes["PGPHome"].Value;
				}
				else
				{
					throw new Exception("'PGPHome' attribute is missing");
				}
				if (node.Attributes["KeyPass"] != null)
				{
					PGPKeyPass = node.Attributes["KeyPass"].Value;
				}
				else
				{
					throw new Exception("'KeyPass' attribute is missing");
				}
			}
		}
		
		private void PGPProcessFile(string filePath)
		{
			StreamWriter StWriteErr = null;
			if (PGPmode == PGPFolderMode.Decryption)
			{
				// Each run writes the tool's standard error to its own file in Messages, named
				// from the date with slashes removed plus a Guid.
				StWriteErr = new StreamWriter(PGPErr + "err_" + DateTime.Now.ToShortDateString().Replace("/", "") + "_" + Guid.NewGuid().ToString().Replace("-", "") + ".txt");

				string tmp_file = Path.GetFileName(filePath);
				// --passphrase-fd 0 makes the tool read the passphrase from standard input, which
				// is why input is redirected and KeyPass is written there.
				string PGParam = "--homedir \"" + PGPHome + "\" --yes -q --trust-model always --passphrase-fd 0 -o \"" + PGPTmp + tmp_file + "\" -d \"" + filePath + "\"";

				Process pp = new Process();
				pp.StartInfo.FileName = PGPExe;
				pp.StartInfo.Arguments = PGParam;
				pp.StartInfo.UseShellExecute = false;
				pp.StartInfo.RedirectStandardInput = true;
				pp.StartInfo.RedirectStandardError = true;
				pp.Start();

				pp.StandardInput.WriteLine(PGPKeyPass);
				// Standard error is drained before WaitForExit so the child process cannot block
				// on a full pipe.
				StWriteErr.WriteLine(pp.StandardError.ReadToEnd());
                
                pp.WaitForExit();
				if (pp.ExitCode != 0)
					throw new Exception("Failed to decrypt file: " + filePath);
				pp = null;

				// Output goes to Tmp under the same file name and is then copied over the
				// original, so later steps read the decrypted file at its original path.
				File.Copy(PGPTmp + tmp_file, filePath, true);
				File.Delete(PGPTmp + tmp_file);
				
			}
			else if (PGPmode == PGPFolderMode.Encryption)
			{
				StWriteErr = new StreamWriter(PGPErr + "err_" + DateTime.Now.ToShortDateString().Replace("/", "") + "_" + Guid.NewGuid().ToString().Replace("-", "") + ".txt");

				string tmp_file = Path.GetFileName(filePath);
				// Here KeyPass is passed as the -r recipient value, not as a passphrase, so
				// standard input is not redirected.
				string PGParam = "--homedir \"" + PGPHome + "\" --yes -q --trust-model always -r \"" + PGPKeyPass + "\" -o \"" + PGPTmp + tmp_file + "\" -e \"" + filePath + "\"";
				
				Process pp = new Process();
				pp.StartInfo.FileName = PGPExe;
				pp.StartInfo.Arguments = PGParam;
				pp.StartInfo.UseShellExecute = false;
				pp.StartInfo.RedirectStandardError = true;
				pp.Start();

				StWriteErr.WriteLine(pp.StandardError.ReadToEnd());
				
				pp.WaitForExit();
                
				// A nonzero exit code throws before the copy, leaving the original file in place
				// for the failed folder.
				if (pp.ExitCode != 0)
					throw new Exception("Failed to encrypt file: " + filePath);
				pp = null;

				File.Copy(PGPTmp + tmp_file, filePath, true);
				File.Delete(PGPTmp + tmp_file);
			}
            
			if (StWriteErr != null)
				StWriteErr.Close();

		}
		#endregion


		#region ATTRIBUTES
		/// <summary>
		/// Default used when MaxDataLength is absent.
		/// </summary>
		private int maxDataLength = 500;

		#endregion
	}
}
