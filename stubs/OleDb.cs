// Stand-in for System.Data.OleDb and the Access (Jet) engine, which this machine lacks: Mono's
// OleDb throws NotImplementedException. Only the members the program calls are here. The SQL goes
// on unchanged, with its positional "?" parameters, to Mono.Data.Sqlite; the database file keeps
// the name the program gives it. A new file gets the schema of Resultados\Results.sql, which
// ships beside the program.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { DBDate = 133 }

    public class OleDbConnection
    {
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            string ruta = "";
            foreach (string parte in connectionString.Split(';'))
            {
                int igual = parte.IndexOf('=');
                if (igual > 0 && parte.Substring(0, igual).Trim() == "Data Source")
                    ruta = parte.Substring(igual + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
            bool nueva = !File.Exists(ruta);
            Inner = new SqliteConnection("Data Source=" + ruta);
            if (nueva)
            {
                string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resultados", "Results.sql");
                Inner.Open();
                new SqliteCommand(File.ReadAllText(schema), Inner).ExecuteNonQuery();
                Inner.Close();
            }
        }

        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
    }

    public class OleDbParameter
    {
        internal SqliteParameter Inner = new SqliteParameter();
        public object Value { get { return Inner.Value; } set { Inner.Value = value; } }
    }

    /// <summary>OleDb binds by position, so the names are not passed on.</summary>
    public class OleDbParameterCollection
    {
        private SqliteCommand comando;
        internal OleDbParameterCollection(SqliteCommand c) { comando = c; }

        public OleDbParameter Add(string name, OleDbType type, int size)
        {
            OleDbParameter p = new OleDbParameter();
            p.Inner.DbType = DbType.DateTime;
            comando.Parameters.Add(p.Inner);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = new OleDbParameter();
            p.Value = value;
            comando.Parameters.Add(p.Inner);
            return p;
        }
    }

    public class OleDbCommand
    {
        internal SqliteCommand Inner;
        public OleDbParameterCollection Parameters { get; private set; }
        public CommandType CommandType { get; set; }

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            Inner = new SqliteCommand(sql, connection.Inner);
            Parameters = new OleDbParameterCollection(Inner);
        }

        public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; private set; }

        public OleDbDataAdapter(string sql, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(sql, connection);
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
        {
            return new SqliteDataAdapter(SelectCommand.Inner).FillSchema(dataSet, schemaType, srcTable);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet, srcTable);
        }
    }
}
