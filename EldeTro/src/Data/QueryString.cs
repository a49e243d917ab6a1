namespace EldeTro.Data
{
    public abstract class QueryString : Query, IQueryString
    {
        protected QueryString(IDataContext dataContext) : base(dataContext)
        {
        }


        /// <summary>
        /// Runs whatever CommandText the context holds at call time and returns the context's
        /// string result.
        /// </summary>
        public virtual string Execute()
        {
            return _dataContext.ExecuteQueryString();
        }
    }
}
