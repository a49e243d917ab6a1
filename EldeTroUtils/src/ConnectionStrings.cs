/*
 * Produces a loggable form of a SQL Server connection string, masking the password when the string
 * parses and truncating the raw text when it does not.
 */
using System;
using System.Data.SqlClient;

namespace EldeTro.Utils
{
    public class ConnectionStrings
    {
        public static string GetSafeConnectionString(string originalConnectionString)
        {
            string safeConnectionString = "";
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(originalConnectionString);
                // Replaces any parsed password, so ToString emits only the masked value.
                builder.Password = "*******";

                safeConnectionString = builder.ToString();
            }
            catch
            {
                // fallback to DirtyTruncation
                if (!String.IsNullOrEmpty(originalConnectionString))
                {
                    int firstSemiColumnIndex = originalConnectionString.IndexOf(';');
                    // Keeps the text before the first semicolon, so "Server=a;Password=b" gives
                    // "Server=a"; with no semicolon it keeps at most 40 characters minus the last
                    // one, so "abc" gives "ab".
                    safeConnectionString = originalConnectionString.Substring(0, (firstSemiColumnIndex < 0) ? Math.Min(40, originalConnectionString.Length - 1) : firstSemiColumnIndex);
                }
            }
            return safeConnectionString;
        }
    }
}
