/*
 * Checks each data-context flavour against a live database: the plain contexts, the object-mapping
 * Ex contexts, the web proxy context and the database services that build on a context. The plain
 * tests go through SaveItem and ItemExists. These helpers fill a DataContext's connection string,
 * command text and parameters before executing it, and ItemExists reads the result through
 * StoredProcedure. The Ex tests go through ItemQuery, which binds @Id and @Name from an Item's
 * properties and maps result columns back onto Item. A row must be saved before it is checked,
 * queried or updated, so each test calls SaveItem first.
 */
using System;
using System.Data;
using System.Linq;
using EldeTro;
using EldeTro.Data;
using EldeTro.DataEx;
using EldeTro.Services.Database;
using Xunit;

namespace Tests.EldeTro
{
    // The SQL Server stand-in (stubs/SqlServer/start.sh) and, over ODBC, the PostgreSQL database behind it, whose
    // functions dbo.saveitem and dbo.itemexists are called as procedures. Each test uses its own item id.
    public class DataTests
    {
        /// <summary>
        /// Used by the ODBC contexts; the named ODBC driver must be installed on the host running
        /// the tests.
        /// </summary>
        private const string Odbc =
            "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=5432;Database=ezeventhandler;Uid=ezeventhandler;Pwd=ezeventhandler";
        /// <summary>
        /// Used by the Sql and WebSql contexts and by the direct check queries in the
        /// database-services test.
        /// </summary>
        private const string SqlServer =
            "Data Source=127.0.0.1,1433;Initial Catalog=ezeventhandler;User ID=ezeventhandler;Password=ezeventhandler";

        [Fact]
        public void DataContextOdbcRunsAStoredProcedureAndQueries()
        {
            // SaveItem returns the random name it stored, so the XML check below can only match
            // this run's row.
            string name = SaveItem(new DataContextOdbc(), Odbc, 1);
            // A second, fresh context keeps the parameters SaveItem added to the first one out of
            // this call.
            Assert.True(ItemExists(new DataContextOdbc(), Odbc, 1));

            var query = new DataContextOdbc { ConnectionString = Odbc,
                CommandText = "SELECT name FROM dbo.items WHERE id = 1|SELECT count(*) AS n FROM dbo.items WHERE id = 1" };
            string xml = query.ExecuteQueryString();
            Assert.Contains("<name>" + name + "</name>", xml);
            Assert.Contains("<n>1</n>", xml);
        }

        [Fact]
        public void DataContextOdbcExMapsRowsToObjects()
        {
            var context = new DataContextOdbcEx<Item> { ConnectionString = Odbc };
            var item = new Item { Id = 2, Name = Guid.NewGuid().ToString("N") };
            // ExecuteNonQuery(item) fills @Id and @Name from the item's properties.
            new ItemQuery(context, "SELECT dbo.saveitem(@Id, @Name)").ExecuteNonQuery(item);

            // The alias is quoted because PostgreSQL folds unquoted names to lower case; Name has
            // no ColumnMapping, so it maps by the exact property name.
            Item read = new ItemQuery(context, "SELECT id, name AS \"Name\" FROM dbo.items WHERE id = 2").ExecuteScalar();
            Assert.Equal(2, read.Id);
            Assert.Equal(item.Name, read.Name);
            // A query that matches no row yields an empty sequence, not null.
            Assert.Empty(new ItemQuery(context, "SELECT id FROM dbo.items WHERE id < 0").Execute());
        }

        [Fact]
        public void DataContextSqlRunsAStoredProcedureAndQueries()
        {
            string name = SaveItem(new DataContextSql(), SqlServer, 3);

            var query = new DataContextSql { ConnectionString = SqlServer, CommandText = "SELECT name FROM dbo.items WHERE id = 3" };
            // With one column and one matching row, the list has exactly one element, the saved
            // name.
            Assert.Equal(new[] { name }, query.ExecuteQueryStringList());
            Assert.Contains("<name>" + name + "</name>", query.ExecuteQueryString());
        }

        [Fact]
        public void StoredProcedureReadsTheResultBit()
        {
            SaveItem(new DataContextSql(), SqlServer, 4);
            Assert.True(ItemExists(new DataContextSql(), SqlServer, 4));
            // Id -4 is never saved, so the bit comes back false.
            Assert.False(ItemExists(new DataContextSql(), SqlServer, -4));
        }

        [Fact]
        public void DataContextSqlExBindsAndMapsObjects()
        {
            SaveItem(new DataContextSql(), SqlServer, 5);
            var context = new DataContextSqlEx<Item> { ConnectionString = SqlServer };
            var item = new Item { Id = 5, Name = Guid.NewGuid().ToString("N") };
            // The UPDATE only finds a row because SaveItem ran for id 5 just above.
            new ItemQuery(context, "UPDATE dbo.items SET name = @Name WHERE id = @Id").ExecuteNonQuery(item);

            // Single() also asserts that exactly one row came back.
            Item read = new ItemQuery(context, "SELECT id, name AS \"Name\" FROM dbo.items WHERE id = 5").Execute().Single();
            Assert.Equal(item.Name, read.Name);
        }

        [Fact]
        public void DataContextWebSqlRunsAProcedureThroughTheWebProxy()
        {
            // The web proxy context takes the same SQL Server connection string as the direct
            // context.
            SaveItem(new DataContextWebSql(), SqlServer, 6);
            Assert.True(ItemExists(new DataContextWebSql(), SqlServer, 6));
        }

        [Fact]
        public void DatabaseServicesReadVersionAndErrorsOfTheNamedDatabase()
        {
            // The modifier swaps @@DATABASENAME@@ for the name passed to Get; "ezeventhandler"
            // gives the same database as SqlServer.
            const string template = "Data Source=127.0.0.1,1433;Initial Catalog=@@DATABASENAME@@;User ID=ezeventhandler;Password=ezeventhandler";
            var version = new DatabaseVersionService(new DataContextSql(), new SqlConnectionStringModifier())
                { ConnectionString = template, SqlCommandText = "dbo.GetVersion" };
            var errors = new DatabaseErrorsService(new DataContextSql(), new SqlConnectionStringModifier())
                { ConnectionString = template, SqlCommandText = "dbo.GetErrors" };

            var query = new DataContextSql { ConnectionString = SqlServer,
                CommandText = "SELECT max(version) FROM dbo.databaseversion" };
            // The expected value is read straight from the database, so the test does not depend
            // on which version is stored.
            Assert.Equal(query.ExecuteQueryStringList().Single(), version.Get("ezeventhandler"));
            // The same context is reused by changing only CommandText.
            query.CommandText = "SELECT errors FROM dbo.geterrors()";
            Assert.Equal(query.ExecuteQueryStringList().Single(), errors.Get("ezeventhandler"));
        }

        /// <summary>
        /// Stores a row with the given id and a fresh 32-hex-digit name, and returns that name.
        /// </summary>
        private static string SaveItem(DataContext context, string connectionString, int id)
        {
            string name = Guid.NewGuid().ToString("N");
            context.ConnectionString = connectionString;
            context.CommandText = "dbo.SaveItem @id, @name";
            // Values are passed as text even for the Int parameter; the declared type and size go
            // with them.
            context.AddParameter("@id", SqlDbType.Int, 4, ParameterDirection.Input, id.ToString());
            context.AddParameter("@name", SqlDbType.VarChar, 50, ParameterDirection.Input, name);
            context.Execute();
            return name;
        }

        private static bool ItemExists(DataContext context, string connectionString, int id)
        {
            context.ConnectionString = connectionString;
            context.CommandText = "dbo.ItemExists @id";
            context.AddParameter("@id", SqlDbType.Int, 4, ParameterDirection.Input, id.ToString());
            // StoredProcedure runs the prepared context and returns its result as a bool.
            return new StoredProcedure(context).Execute();
        }

        public class Item
        {
            /// <summary>
            /// Maps the lower-case id column onto Id; Name needs a matching column alias instead.
            /// </summary>
            [ColumnMapping("id")]
            public int Id { get; set; }

            public string Name { get; set; }
        }

        /// <summary>
        /// Sets only CommandText; binding and mapping come from QueryEx&lt;Item&gt; over the given
        /// context.
        /// </summary>
        public class ItemQuery : QueryEx<Item>
        {
            public ItemQuery(IDataContextEx<Item> context, string commandText) : base(context)
            {
                CommandText = commandText;
            }
        }
    }
}
