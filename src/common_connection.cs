/*
 * Builds the one shared SQL Server connection string from the SERVER, USER and PASSWORD keys of a
 * settings section. The settings must already be loaded by
 * modApplicationPropertyInit_dotNet.InitApplicationPrep. A missing section or key gives an empty
 * part instead of an error.
 */
using System.Data.SqlClient;

namespace OBDANEX
{
    // The settings of the point-of-sale program and the SQL Server connection that they describe
    static class common_connection
    {
        public static string ConnectionString;

        public static void initializeConnectionObject(string AppName)
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = getLocalData("SERVER", AppName);
            builder.UserID = getLocalData("USER", AppName);
            builder.Password = getLocalData("PASSWORD", AppName);
            ConnectionString = builder.ConnectionString;
        }

        public static string getLocalData(string Key, string Section)
        {
            string value = "";
            if (modApplicationPropertyInit_dotNet.Settings.ContainsKey(Section))
            {
                modApplicationPropertyInit_dotNet.Settings[Section].TryGetValue(Key, out value);
            }
            // TryGetValue sets value to null when the key is absent, so this returns an empty
            // string instead.
            return value ?? "";
        }
    }
}
