/*
 * Reads the default connection string from the "ConnectionString" key of appSettings; Obtain
 * returns null when that key is absent.
 */
using System.Configuration;

namespace EldeTro.Data
{

    public class DefaultConnectionStringProvider : IConnectionStringProvider
    {
        #region IConnectionStringProvider Members

        /// <summary>
        ///     Obtain default connection string from configuration.
        /// </summary>
        /// <returns>Connection string</returns>
        public string Obtain()
        {
            var connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            return connectionString;
        }

        #endregion
    }
}
