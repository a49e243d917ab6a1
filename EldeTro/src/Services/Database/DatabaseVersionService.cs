/*
 * Calls Initalize with the given name, adds a VarChar(50) output parameter @Version to
 * DataContext, executes and returns that parameter's value as a string.
 */
using System;
using System.Data;
using EldeTro.Data;

namespace EldeTro.Services.Database
{
    public class DatabaseVersionService : DatabaseService, IDatabaseVersionService
    {
        public DatabaseVersionService(IDataContext dataContext, ISqlConnectionStringModifier connectionStringModifier)
            : base(dataContext, connectionStringModifier)
        {
        }

        public string Get(string name)
        {
            Initalize(name);

            // The parameter is added and marked Output before Execute, so its value can be read
            // once the call returns.
            DataContext.AddParameter("@Version", SqlDbType.VarChar, 50);
            DataContext.SetParameterDirection("@Version", ParameterDirection.Output);

            Logging.Log(this, "Executing stored procedure: {0}", DataContext);
            DataContext.Execute();

            return DataContext.GetParameterValue("@Version").ToString();
        }
    }
}
