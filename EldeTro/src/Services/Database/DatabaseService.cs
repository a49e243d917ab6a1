using EldeTro.Data;

namespace EldeTro.Services.Database
{


    /// <summary>
    ///     Base class of database service.
    /// </summary>
    public class DatabaseService : IDatabaseService
    {
        #region Fields.

        /// <summary>
        /// Fills the database name into the connection string template when Initalize runs.
        /// </summary>
        private readonly ISqlConnectionStringModifier _connectionStringModifier;
        private string _connectionString;
        private string _sqlCommandText;
        private IDataContext _dataContext;

        #endregion

        #region Constructor.

        /// <summary>
        ///     Database service constructor.
        /// </summary>
        /// <param name="dataContext">Data context.</param>
        /// <param name="sqlConnectionStringModifier">Sql connection string modifier.</param>
        protected DatabaseService(IDataContext dataContext, ISqlConnectionStringModifier sqlConnectionStringModifier)
        {
            DataContext = dataContext;
            _connectionStringModifier = sqlConnectionStringModifier;
        }

        #endregion

        #region Public properties.

        /// <summary>
        ///     Connection string.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        ///     Sql text.
        /// </summary>
        public string SqlCommandText
        {
            get { return _sqlCommandText; }
            set { _sqlCommandText = value; }
        }

        #endregion

        #region Protected properties.

        /// <summary>
        ///     Data context.
        /// </summary>
        protected internal IDataContext DataContext
        {
            get { return _dataContext; }
            set { _dataContext = value; }
        }

        #endregion

        #region Public methods.

        /// <summary>
        ///     Initialize database service.
        /// </summary>
        /// <param name="name">Database name.</param>
        public void Initalize(string name)
        {
            // ConnectionString and SqlCommandText must be set before this call; the modifier
            // throws if the connection string or name is empty.
            DataContext.CommandText = SqlCommandText;
            // The stored connection string stays a template, so each call can target a different
            // database by name.
            DataContext.ConnectionString = _connectionStringModifier.Modify(ConnectionString, name);
        }

        #endregion
    }
}
