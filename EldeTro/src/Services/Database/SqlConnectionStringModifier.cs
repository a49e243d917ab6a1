/*
 * Turns a connection string template into one for a named database by replacing every
 * @@DATABASENAME@@ marker with the name. Modify throws SqlConnectionStringModifierException for a
 * null or empty template or name, and for a template without the marker.
 */
using EldeTro.Exceptions;

namespace EldeTro.Services.Database
{
    /// <summary>
    /// Sql connection string modifier.
    /// </summary>
    public class SqlConnectionStringModifier : ISqlConnectionStringModifier
    {
        private const string DatabasePatternName = "@@DATABASENAME@@";

        /// <summary>
        /// Modifies sql connection string.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="databaseName">Database name.</param>
        /// <returns>Modified connection string.</returns>
        public string Modify(string connectionString, string databaseName)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new SqlConnectionStringModifierException("Connection string is not provided.");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new SqlConnectionStringModifierException("Database name is not provided.");
            }

            if (!connectionString.Contains(DatabasePatternName))
            {
                throw new SqlConnectionStringModifierException("Connection string has invalid format.");
            }

            // Replace substitutes each occurrence: for example, "Initial Catalog=@@DATABASENAME@@"
            // with "Sales" gives "Initial Catalog=Sales".
            return connectionString.Replace(DatabasePatternName, databaseName);
        }
    }
}
