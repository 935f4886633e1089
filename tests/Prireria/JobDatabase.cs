using System;
using System.IO;
using IBM.Data.Prireria;

namespace Tests.Prireria
{
    // A fresh SQLite file behind an open IfxConnection through the native driver stand-in, for the
    // job tests (an empty file is an empty database).
    public abstract class JobDatabase : IDisposable
    {
        protected readonly string m_db = Path.Combine(Path.GetTempPath(), "prireria-" + Guid.NewGuid().ToString("N") + ".db");
        protected readonly IfxConnection m_conn;

        protected JobDatabase()
        {
            File.WriteAllBytes(m_db, new byte[0]);
            m_conn = new IfxConnection(ConnectionString);
            m_conn.Open();
        }

        protected string ConnectionString => "Database=" + m_db;

        public void Dispose()
        {
            m_conn.Close();
            File.Delete(m_db);
        }

        // The values bind to the markers in order.
        protected IfxCommand Command(string sql, params object[] values)
        {
            IfxCommand command = m_conn.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new IfxParameter("p" + i, values[i]));
            return command;
        }

        protected int Execute(string sql, params object[] values) => Command(sql, values).ExecuteNonQuery();

        protected object Scalar(string sql, params object[] values) => Command(sql, values).ExecuteScalar();
    }
}
