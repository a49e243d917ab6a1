/*
 * Runs a stored procedure that reports success through a bit output parameter named @Result, and
 * turns that value into a bool. Execute adds the parameter, falls back to configured command text
 * when none is set, runs the data context, then reads @Result back.
 */
using System;
using System.Configuration;
using System.Data;

namespace EldeTro.Data
{

    public class StoredProcedure : IStoredProcedure
    {
        #region Fields.

        private IDataContext _dataContext;

        #endregion

        #region Constructors

        public StoredProcedure(IDataContext dataContext)
        {
            DataContext = dataContext;
        }

        #endregion

        #region IStoredProcedure Members

        public IDataContext DataContext
        {
            get { return _dataContext; }
            set { _dataContext = value; }
        }

        public virtual bool Execute()
        {
            // Define output parameter.
            DataContext.AddParameter("@Result",
                                     SqlDbType.Bit,
                                     1,
                                     ParameterDirection.Output);

            if (string.IsNullOrEmpty(DataContext.CommandText))
            {
                // GetType().Name is the runtime type, so each subclass reads the appSettings key
                // named after itself.
                DataContext.CommandText = ConfigurationManager.AppSettings[GetType().Name];
            }

            DataContext.Execute();
            var returnValue = DataContext.GetParameterValue("@Result");

            // A missing @Result counts as failure.
            if (returnValue == null)
            {
                return false;
            }

            int intValue;
            // Integer text maps 0 to false and any other integer to true, so "1" gives true. A
            // bool value becomes the text "True", which is not an integer, so it goes to
            // Convert.ToBoolean instead.
            var result = int.TryParse(returnValue.ToString(), out intValue)
                             ? Convert.ToBoolean(intValue)
                             : Convert.ToBoolean(returnValue);

            return result;
        }

        #endregion
    }
}
