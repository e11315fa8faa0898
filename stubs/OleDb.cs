// 替身（stand-in）：System.Data.OleDb，Mono 没有实现它（构造时抛 NotImplementedException），
// 这里只有本站页面调用的成员，编进网站程序集，代替 System.Data 里的同名类型（CS0436）。
// Provider=SQLOLEDB：经 MySqlConnector 连 MariaDB，代替 SQL Server；SQL Server 的批（语句间没有 ';'）在每条语句前断开。
// Microsoft.Jet.OLEDB.4.0 + Extended Properties 'Excel 8.0…'：经 ExcelDataReader 读 .xls（HDR=No：列名 F1…Fn；IMEX=1：值为文本）。
// Microsoft.Jet.OLEDB.4.0 的 .mdb：不重写 Jet 引擎，把文件当 SQLite 数据库打开；
// "INSERT INTO [ODBC;…].表 (列) SELECT …" 在文件上执行 SELECT，再经 ODBC 串所指的库插入各行。
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;
using MySqlConnector;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection : IDisposable
    {
        internal DbConnection inner;//SQLOLEDB 或 .mdb
        internal string excelFile;//Excel 文件

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string provider = Convert.ToString(builder["Provider"]);
            if (provider.Equals("SQLOLEDB", StringComparison.OrdinalIgnoreCase))
            {
                inner = MySql(builder);
                return;
            }
            string file = Convert.ToString(builder["Data Source"]).Replace('\\', '/');
            if (builder.ContainsKey("Extended Properties") && Convert.ToString(builder["Extended Properties"]).StartsWith("Excel"))
            {
                excelFile = file;
            }
            else
            {
                inner = new SqliteConnection("Data Source=" + file);
            }
        }

        //SQL Server 的连接串（OLE DB 或 ODBC 的写法）改成 MariaDB 的，"." 是本机
        internal static DbConnection MySql(DbConnectionStringBuilder builder)
        {
            builder.Remove("Provider");
            builder.Remove("Driver");
            foreach (string key in new string[] { "Data Source", "Server" })
            {
                if (builder.ContainsKey(key) && Convert.ToString(builder[key]) == ".")
                {
                    builder[key] = "localhost";
                }
            }
            return new MySqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// The call is skipped when the connection is already open, where OleDbConnection.Open
        /// throws InvalidOperationException; for an Excel file nothing is opened.
        /// </summary>
        public void Open()
        {
            if (inner != null && inner.State != ConnectionState.Open)
            {
                inner.Open();
            }
        }

        public void Close()
        {
            if (inner != null)
            {
                inner.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Both arguments are ignored in this stub and every worksheet of the Excel file is listed
        /// as NAME$, unlike OleDb, which filters by the schema Guid and the restrictions.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TABLE_CATALOG");
            dt.Columns.Add("TABLE_SCHEMA");
            dt.Columns.Add("TABLE_NAME");
            using (IExcelDataReader reader = OpenExcel())
            {
                do
                {
                    dt.Rows.Add(null, null, reader.Name + "$");
                } while (reader.NextResult());
            }
            return dt;
        }

        internal IExcelDataReader OpenExcel()
        {
            return ExcelReaderFactory.CreateReader(File.OpenRead(excelFile));
        }
    }

    public class OleDbParameterCollection : List<object>
    {
        /// <summary>
        /// Returns the value itself instead of a new OleDbParameter, and the name is dropped.
        /// </summary>
        public object AddWithValue(string name, object value)
        {
            Add(value);
            return value;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string sql, OleDbConnection conn)
        {
            CommandText = sql;
            Connection = conn;
        }

        //内部命令：? 参数按顺序；SQL Server 的批在每条语句前补上 ';'
        internal DbCommand Build(DbConnection conn, string sql, IEnumerable<object> values)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = conn is MySqlConnection ? Regex.Replace(sql, @"(?<=[^;\s])\s+(?=(DELETE|INSERT|UPDATE|CREATE|DROP)\s)", ";") : sql;
            foreach (object value in values)
            {
                DbParameter p = cmd.CreateParameter();
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            if (Connection.inner.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteNonQuery 需要打开的连接");
            }
            Match m = Regex.Match(CommandText, @"^\s*INSERT\s+INTO\s+\[ODBC;(.*?)\]\.(\w+)\s*\((.*?)\)\s*(SELECT\s.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
            {
                return Run(Connection.inner, cmd => cmd.ExecuteNonQuery(), CommandText, Parameters);
            }
            //Jet 的 ODBC 外部库插入：SELECT 在 .mdb 上执行，各行插入 ODBC 串所指的库
            DataTable rows = new DataTable();
            Run(Connection.inner, cmd => Load(rows, cmd.ExecuteReader()), m.Groups[4].Value, Parameters);
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = m.Groups[1].Value;
            string sql = "INSERT INTO " + m.Groups[2].Value + " (" + m.Groups[3].Value + ") VALUES (" + string.Join(",", new string[rows.Columns.Count]).Replace(",", "?,") + "?)";
            foreach (DataRow row in rows.Rows)
            {
                Run(OleDbConnection.MySql(builder), cmd => cmd.ExecuteNonQuery(), sql, row.ItemArray);
            }
            return rows.Rows.Count;
        }

        //连接未打开时打开，执行后再关上
        internal int Run(DbConnection conn, Func<DbCommand, int> action, string sql, IEnumerable<object> values)
        {
            bool closed = conn.State != ConnectionState.Open;
            if (closed)
            {
                conn.Open();
            }
            try
            {
                using (DbCommand cmd = Build(conn, sql, values))
                {
                    return action(cmd);
                }
            }
            finally
            {
                if (closed)
                {
                    conn.Close();
                }
            }
        }

        //把读到的行装进表（列名取自读取器，Excel 为 F1…Fn）
        internal static int Load(DataTable dt, IDataReader reader)
        {
            using (reader)
            {
                while (reader.Read())
                {
                    for (int i = dt.Columns.Count; i < reader.FieldCount; i++)
                    {
                        dt.Columns.Add(reader is IExcelDataReader ? "F" + (i + 1) : reader.GetName(i), reader is IExcelDataReader ? typeof(string) : reader.GetFieldType(i));
                    }
                    DataRow row = dt.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.IsDBNull(i) ? DBNull.Value : reader is IExcelDataReader ? Convert.ToString(reader.GetValue(i)) : reader.GetValue(i);
                    }
                    dt.Rows.Add(row);
                }
            }
            return dt.Rows.Count;
        }

        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand cmd)
        {
            command = cmd;
        }

        public OleDbDataAdapter(string sql, OleDbConnection conn)
        {
            command = new OleDbCommand(sql, conn);
        }

        public int Fill(DataSet ds)
        {
            return Fill(ds, "Table");
        }

        public int Fill(DataSet ds, string tableName)
        {
            DataTable dt = ds.Tables.Add(tableName);
            if (command.Connection.excelFile == null)
            {
                return command.Run(command.Connection.inner, cmd => OleDbCommand.Load(dt, cmd.ExecuteReader()), command.CommandText, command.Parameters);
            }
            //select * from [NAME$]：读出这张工作表的每一行
            string sheet = Regex.Match(command.CommandText, @"\[(.*)\$\]").Groups[1].Value;
            IExcelDataReader reader = command.Connection.OpenExcel();
            while (reader.Name != sheet && reader.NextResult())
            {
            }
            return OleDbCommand.Load(dt, reader);
        }
    }
}
