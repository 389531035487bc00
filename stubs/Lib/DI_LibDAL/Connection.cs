// Stand-in for the maker's data-access library (DI_LibDAL.Connection). The Jet engine is not on
// these machines: a database file is an SQLite file, opened with Mono.Data.Sqlite.
using System;
using System.Data;
using System.Text;
using Mono.Data.Sqlite;

namespace DevInfo.Lib.DI_LibDAL.Connection
{
    public enum DIServerType
    {
        Jet
    }

    public class DIConnection : IDisposable
    {
        private SqliteConnection DbConnection;

        /// <summary>
        /// Opens fileName as an SQLite database. A file that is not one throws on the first query.
        /// </summary>
        public DIConnection(DIServerType serverType, string serverName, string portNo, string fileName, string userName, string password)
        {
            this.DbConnection = new SqliteConnection("Data Source=" + fileName + ";FailIfMissing=True;Read Only=True");
            this.DbConnection.Open();
        }

        public DataTable ExecuteDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (SqliteCommand command = new SqliteCommand(sql, this.DbConnection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        /// <summary>
        /// The column's values joined with a comma, e.g. "IND01,IND02".
        /// </summary>
        public static string GetDelimitedValuesFromDataTable(DataTable table, string columnName)
        {
            StringBuilder values = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                if (values.Length > 0)
                {
                    values.Append(",");
                }
                values.Append(Convert.ToString(row[columnName]));
            }
            return values.ToString();
        }

        public void Dispose()
        {
            if (this.DbConnection != null)
            {
                this.DbConnection.Dispose();
                this.DbConnection = null;
            }
        }
    }
}
