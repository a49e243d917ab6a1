using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using EldeTro.Data;
using EZEventHandler.Handlers;
using Tests.Handlers;
using Xunit;

namespace Tests.SqlServer
{
    /// <summary>
    /// The jobs that call SQL Server, through the SQL Server stand-in that .ci/run starts (stubs/SqlServer/start.sh)
    /// and the functions of stubs/SqlServer/schema.sql. StoredProcedure's and SEH.StoredProcedure's calls are tested
    /// in Tests.Handlers.SqlHandlerTests.
    /// </summary>
    public class SqlServerTests
    {
        [Fact]
        public void FolderStoredProcedure_StoresNameLengthAndText_AndDeletesTheFileOnceStatusComesBack()
        {
            string dir = TestHost.NewTempDir();
            string failed = Path.Combine(dir, "failed");
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "W=12\nW=13\n");
            IFEHAction folder = (IFEHAction)HandlerXml.Create("<Folder Class=\"FolderStoredProcedure\" StoredProcedureName=\"dbo.ImportFile\" ConnectionString=\""
                + HandlerXml.ConnectionString + "\" FailedFolder=\"" + failed + "\">" + dir + "</Folder>");

            folder.Filename = file;
            folder.ProcessFile();

            // The handler ends each line with "\n\r". A @status that isn't a boolean would move the file to FailedFolder.
            Assert.Equal(new object[] { 12, "W=12\n\rW=13\n\r" },
                HandlerXml.Row("SELECT filelength, filedata FROM dbo.importedfiles WHERE filename = @v", file));
            Assert.False(File.Exists(file));
            Assert.False(Directory.Exists(failed));
        }

        [Fact]
        public void DataContextSql_CallOfAMissingProcedure_ThrowsSqlException()
        {
            DataContextSql context = new DataContextSql { ConnectionString = HandlerXml.ConnectionString, CommandText = "dbo.NoSuchProcedure" };
            context.AddParameter("@id", SqlDbType.Int, 4, ParameterDirection.Input, "1");

            SqlException ex = Assert.Throws<SqlException>(() => context.Execute());

            Assert.Contains("dbo.nosuchprocedure(id => integer) does not exist", ex.Message);
        }
    }
}
