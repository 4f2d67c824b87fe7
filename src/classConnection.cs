using System.Data;
using System.Data.SqlClient;

namespace OBDANEX
{
    // A connection to one database of the SQL Server that the settings name
    public class classConnection
    {
        private readonly SqlConnection Connection;

        public classConnection(string DatabaseName)
        {
            var builder = new SqlConnectionStringBuilder(common_connection.ConnectionString);
            builder.InitialCatalog = DatabaseName;
            Connection = new SqlConnection(builder.ConnectionString);
            Connection.Open();
        }

        private SqlCommand CreateCommand(string Qry, int Timeout)
        {
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
            return new SqlCommand(Qry, Connection) { CommandTimeout = Timeout };
        }

        // Runs a statement; CloseConnection false keeps the session open for the statements that follow (SET IDENTITY_INSERT)
        public void ExecuteQry(string Qry, bool CloseConnection, ref object Result, int Timeout)
        {
            try
            {
                Result = CreateCommand(Qry, Timeout).ExecuteNonQuery();
            }
            finally
            {
                if (CloseConnection)
                {
                    Connection.Close();
                }
            }
        }

        // One column: the first row's value, "" for no row or NULL; several columns: the whole table
        public object GetValueFromTbl(string Qry, bool CloseConnection, ref object Result, int Timeout)
        {
            try
            {
                var table = new DataTable();
                new SqlDataAdapter(CreateCommand(Qry, Timeout)).Fill(table);
                if (table.Columns.Count > 1)
                {
                    Result = table;
                }
                else if (table.Rows.Count == 0 || table.Rows[0][0] is System.DBNull)
                {
                    Result = "";
                }
                else
                {
                    Result = table.Rows[0][0];
                }
                return Result;
            }
            finally
            {
                if (CloseConnection)
                {
                    Connection.Close();
                }
            }
        }

        // Ends the session that a call with CloseConnection false left open
        public void Close()
        {
            Connection.Close();
        }

        public DataTable GetDataTable(string Qry, SqlParameter[] Parameters)
        {
            var command = CreateCommand(Qry, 0);
            if (Parameters != null)
            {
                command.Parameters.AddRange(Parameters);
            }
            var table = new DataTable();
            new SqlDataAdapter(command).Fill(table);
            return table;
        }
    }
}
