using System.Data;
using System.Data.SqlClient;
using EldeTro.Data;
using Tests.Handlers;
using Xunit;

namespace Tests.SqlServer
{
    /// <summary>
    /// The SQL Server stand-in that .ci/run starts (stubs/SqlServer/start.sh), with the functions of
    /// stubs/SqlServer/schema.sql. The handlers' calls through it are tested in Tests.Handlers (FolderStoredProcedure,
    /// StoredProcedure, SEH.StoredProcedure).
    /// </summary>
    public class SqlServerTests
    {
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
