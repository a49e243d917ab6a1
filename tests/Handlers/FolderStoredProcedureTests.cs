/*
 * Tests the FolderStoredProcedure handler, which passes a watched file's name, length and text to
 * a stored procedure. On success the file is deleted. On a SQL error or a false status the file
 * moves to the failed folder, and an optional step first decrypts it with gpg1. Folder builds the
 * handler element, ProcessFile runs one file and requires the end event, and Gpg runs gpg1 in
 * batch mode with the given input.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using EZEventHandler.Handlers;
using Xunit;

namespace Tests.Handlers
{
    public class FolderStoredProcedureTests
    {
        static string Folder(string watched, string failed, string pgp)
        {
            // The pgp argument is spliced in as extra attributes; the element text is the watched
            // folder.
            return "<Folder Class=\"FolderStoredProcedure\" StoredProcedureName=\"dbo.ImportFile\" ConnectionString=\"" + HandlerXml.ConnectionString
                + "\" FailedFolder=\"" + failed + "\" " + pgp + ">" + watched + "</Folder>";
        }

        static void ProcessFile(string xml, string file)
        {
            IFEHAction action = (IFEHAction)HandlerXml.Create(xml);
            bool ended = false;
            action.OnEndOfHandling += () => ended = true;
            action.Filename = file;
            action.ProcessFile();
            Assert.True(ended);
        }

        static void Gpg(string home, string arguments, string input)
        {
            // Standard input is redirected so batch key parameters can be piped; closing it ends
            // the input.
            Process gpg = Process.Start(new ProcessStartInfo("gpg1", "--homedir \"" + home + "\" --batch " + arguments) { UseShellExecute = false, RedirectStandardInput = true });
            gpg.StandardInput.Write(input);
            gpg.StandardInput.Close();
            // Fails if gpg1 runs longer than a minute or exits non-zero, naming the arguments.
            Assert.True(gpg.WaitForExit(60000) && gpg.ExitCode == 0, "gpg1 " + arguments);
        }

        [Fact]
        public void FolderStoredProcedure_StoresNameLengthAndText_AndDeletesTheFileOnceStatusComesBack()
        {
            string dir = TestHost.NewTempDir(), failed = Path.Combine(dir, "failed");
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".txt");
            // The file is 11 bytes. The stored text turns each line ending into CRLF, giving 12
            // characters, and filelength records that 12.
            File.WriteAllText(file, "W=12\r\nW=13\n");

            ProcessFile(Folder(dir, failed, ""), file);

            Assert.Equal(new object[] { 12, "W=12\r\nW=13\r\n" },
                HandlerXml.Row("SELECT filelength, filedata FROM dbo.importedfiles WHERE filename = @v", file));
            Assert.False(File.Exists(file));
            // On success the failed folder is never created.
            Assert.False(Directory.Exists(failed));
        }

        [Fact]
        public void FolderStoredProcedure_MovesTheFileToFailedFolder_OnASqlErrorOrAFalseStatus()
        {
            // A procedure that stores nothing and says so.
            using (SqlConnection connection = new SqlConnection(HandlerXml.ConnectionString))
            using (SqlCommand command = new SqlCommand("CREATE OR REPLACE FUNCTION dbo.rejectfile(filename varchar, filelength int, filedata text,"
                + " INOUT status boolean DEFAULT NULL) LANGUAGE sql AS 'SELECT false'", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            // The first name does not exist, giving a SQL error; the second returns a false
            // status. Both must move the file.
            foreach (string procedure in new[] { "dbo.NoSuchProcedure", "dbo.RejectFile" })
            {
                string dir = TestHost.NewTempDir(), failed = Path.Combine(dir, "failed"), file = Path.Combine(dir, "in.txt");
                File.WriteAllText(file, "W=12\r\n");

                ProcessFile(Folder(dir, failed, "").Replace("dbo.ImportFile", procedure), file);

                Assert.False(File.Exists(file));
                // The moved file keeps its content unchanged.
                Assert.Equal("W=12\r\n", File.ReadAllText(Assert.Single(Directory.GetFiles(failed))));
            }
        }

        [Fact]
        public void FolderStoredProcedure_DecryptsWithGnuPG_AndMovesAFileItCannotDecryptToFailedFolder()
        {
            // A throwaway key; gpg.conf keeps gpg1 from asking a terminal that the service has not.
            string home = TestHost.NewTempDir();
            File.WriteAllText(Path.Combine(home, "gpg.conf"), "no-tty\n");
            // The key's passphrase must match KeyPass in the handler element below.
            Gpg(home, "--gen-key", "Key-Type: RSA\nKey-Length: 1024\nSubkey-Type: RSA\nSubkey-Length: 1024\nName-Email: t@example.invalid\nPassphrase: pass\n%commit\n");
            string dir = TestHost.NewTempDir(), failed = Path.Combine(dir, "failed");
            string secret = "secret " + Guid.NewGuid().ToString("N"), file = Path.Combine(dir, "in.gpg");
            File.WriteAllText(Path.Combine(home, "plain.txt"), secret);
            // trust-model always lets gpg encrypt to the new key without asking for trust.
            Gpg(home, "--trust-model always -r t@example.invalid -o \"" + file + "\" -e \"" + Path.Combine(home, "plain.txt") + "\"", "");
            // PGPExe's folder gets the handler's Tmp and Messages folders.
            string exe = Path.Combine(TestHost.NewTempDir(), "gpg1");
            // The symlink sits in a fresh folder, so each run gets its own folder next to PGPExe.
            Process.Start("ln", "-s /usr/bin/gpg1 \"" + exe + "\"").WaitForExit();
            string xml = Folder(dir, failed, "Process=\"Decryption\" PGPExe=\"" + exe + "\" PGPHome=\"" + home + "\" KeyPass=\"pass\"");

            ProcessFile(xml, file);

            Assert.False(File.Exists(file));
            // TrimEnd drops any trailing line break the stored text gains.
            Assert.Equal(secret, ((string)HandlerXml.Row("SELECT filedata FROM dbo.importedfiles WHERE filename = @v", file)[0]).TrimEnd());

            string plain = Path.Combine(dir, "plain.txt");
            File.WriteAllText(plain, secret);
            // A plain file cannot be decrypted, so it takes the failure path.
            ProcessFile(xml, plain);

            Assert.False(File.Exists(plain));
            string moved = Assert.Single(Directory.GetFiles(failed));
            // The moved name is the base name, an underscore and 32 hex digits, followed by the
            // original extension.
            Assert.Matches("plain_[0-9a-f]{32}\\.txt$", moved);
            Assert.Equal(secret, File.ReadAllText(moved));
        }
    }
}
