using System.Data.SQLite;

namespace movie_project
{
    // SQLite stands in for the original SQL Server: the EF6 provider's INSERT calls last_rows_affected(),
    // which plain SQLite lacks, so it is bound on every opened connection.
    public class SQLiteLastRowsAffected : SQLiteFunction
    {
        private readonly SQLiteConnection connection;

        public SQLiteLastRowsAffected(SQLiteConnection c)
        {
            connection = c;
        }

        public override object Invoke(object[] args)
        {
            // This is the number of rows changed by this connection's latest INSERT, UPDATE or
            // DELETE.
            return connection.Changes;
        }

        public static void Install()
        {
            SQLiteConnection.Changed += (sender, e) =>
            {
                SQLiteConnection c = sender as SQLiteConnection;
                if (c != null && e.EventType == SQLiteConnectionEventType.Opened)
                {
                    // Each connection gets its own instance, so the count comes from the
                    // connection that ran the statement.
                    c.BindFunction(new SQLiteFunctionAttribute("last_rows_affected", 0, FunctionType.Scalar), new SQLiteLastRowsAffected(c));
                }
            };
        }
    }
}
