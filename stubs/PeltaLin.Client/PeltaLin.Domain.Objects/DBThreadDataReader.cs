// Stand-in for the POS client: its DBThreadDataReader, a data reader that holds its own connection.
using System;
using System.Data.SQLite;

namespace PeltaLin.Domain.Objects
{
    public class DBThreadDataReader : IDisposable
    {
        private readonly SQLiteConnection connection;
        private readonly SQLiteCommand command;
        private readonly SQLiteDataReader reader;

        internal DBThreadDataReader(SQLiteConnection connection, SQLiteCommand command, SQLiteDataReader reader)
        {
            this.connection = connection;
            this.command = command;
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        /// <summary>The column's value, DBNull.Value for NULL.</summary>
        public object this[string name]
        {
            get { return reader[name]; }
        }

        public void Dispose()
        {
            reader.Dispose();
            command.Dispose();
            connection.Dispose();
        }
    }
}
