// Stand-in for System.Data.SqlClient: SQL Server can't be had here, so the pages' SQL goes as written
// to SQLite through Mono.Data.Sqlite. Only the members that the pages call.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal readonly SqliteConnection Connection;

        public SqlConnection(string connectionString)
        {
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class SqlCommand
    {
        private readonly SqliteCommand command;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
        }

        public SqliteParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(command.ExecuteReader());
        }
    }

    public class SqlDataReader
    {
        private readonly SqliteDataReader reader;

        internal SqlDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows
        {
            get { return reader.HasRows; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public int GetInt32(int i)
        {
            return reader.GetInt32(i);
        }

        public string GetString(int i)
        {
            return reader.GetString(i);
        }

        public void Close()
        {
            reader.Close();
        }

        // questionDate is stored as text: Mono.Data.Sqlite writes a DateTime parameter in ISO 8601
        public DateTime GetDateTime(int i)
        {
            return DateTime.Parse(reader.GetString(i));
        }
    }
}
