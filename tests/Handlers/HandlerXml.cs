using System.Data.SqlClient;
using System.Xml;
using ClassFactoryNamespace;

namespace Tests.Handlers
{
    /// <summary>
    /// Creates a handler from its XML element through ClassFactory, as the watchers do.
    /// </summary>
    static class HandlerXml
    {
        // The SQL Server stand-in that .ci/run starts (stubs/SqlServer).
        public const string ConnectionString = "Data Source=127.0.0.1,1433;Initial Catalog=ezeventhandler;User ID=ezeventhandler;Password=ezeventhandler";

        public static object Create(string xml)
        {
            TestHost.EnsureEntryAssembly();
            AppConfiguration.SetEncoding("1252");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return ClassFactory.CreateObject(doc.DocumentElement);
        }

        /// <summary>
        /// The first row that the query gives for the value of @v, or null.
        /// </summary>
        public static object[] Row(string sql, object v)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@v", v);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    return row;
                }
            }
        }
    }
}
