namespace EldeTro.Data
{
    /// <summary>
    /// Keeps no state of its own, since both properties read and write the context. Queries sharing
    /// a context therefore share CommandText and ConnectionString.
    /// </summary>
    public abstract class Query : IQuery
    {

        #region Members

        protected readonly IDataContext _dataContext;

        #endregion


        #region Constructors

        protected Query(IDataContext dataContext)
        {
            _dataContext = dataContext;
        }


        #endregion


        #region Properties

        public string CommandText
        {
            get { return _dataContext.CommandText; }
            set { _dataContext.CommandText = value; }
        }

        public string ConnectionString
        {
            get { return _dataContext.ConnectionString; }
            set { _dataContext.ConnectionString = value; }
        }



        #endregion


    }
}
