using System.Data;
using EldeTro.Data;

namespace EldeTro.Services.Database
{


    /// <summary>
    ///     Database errors service.
    /// </summary>
    public class DatabaseErrorsService : DatabaseService, IDatabaseErrorsService
    {
        /// <summary>
        ///     Database errors service constructor.
        /// </summary>
        /// <param name="dataContext">Data context.</param>
        /// <param name="connectionStringModifier">Connection string modifier.</param>
        public DatabaseErrorsService(IDataContext dataContext, ISqlConnectionStringModifier connectionStringModifier)
            : base(dataContext, connectionStringModifier)
        {
        }

        /// <summary>
        /// Returns database errors.
        /// </summary>
        /// <param name="databaseName">Database name.</param>
        /// <returns>Database errors.</returns>
        public string Get(string databaseName)
        {
            // Must run first so the data context has its command text and a database-specific
            // connection string.
            Initalize(databaseName);

            // The size of 8000 is the largest non-max varchar size, so a longer error text from
            // the procedure is cut off.
            DataContext.AddParameter("@Errors", SqlDbType.VarChar, 8000);
            DataContext.SetParameterDirection("@Errors", ParameterDirection.Output);

            Logging.Log(this, "Executing stored procedure: {0}.", DataContext);

            DataContext.Execute();

            // ToString fails if the output value comes back as null; a database NULL arrives as
            // DBNull and becomes an empty string.
            var errors = DataContext.GetParameterValue("@Errors").ToString();
            return errors;
        }
    }
}
