/*
 * Runs parameterised SQL with one OleDb connection string joined from the DataSoure, Initial,
 * UserID and Password appSettings. GetCommand gives every call a fresh connection and binds the
 * values in the order of the ? marks.
 */
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace DAL
{
    /// <summary>
    /// 数据访问基础类：连接串与 Default.aspx.cs 一样由 appSettings 拼成；参数按 ? 的顺序
    /// </summary>
    public static class DbHelperSQL
    {
        public static string connectionString = "Provider=SQLOLEDB;" + ConfigurationManager.AppSettings["DataSoure"] + ";"
            + ConfigurationManager.AppSettings["Initial"] + ";"
            + ConfigurationManager.AppSettings["UserID"] + ";"
            + ConfigurationManager.AppSettings["Password"];

        /// <summary>
        /// 执行查询语句，返回 DataTable
        /// </summary>
        public static DataTable Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            // Fill is left to open and close the connection, so Query never calls Open itself.
            new OleDbDataAdapter(GetCommand(sql, values)).Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// 执行 SQL 语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string sql, params object[] values)
        {
            OleDbCommand cmd = GetCommand(sql, values);
            // Disposing the connection closes it even when ExecuteNonQuery throws.
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        private static OleDbCommand GetCommand(string sql, object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, new OleDbConnection(connectionString));
            foreach (object value in values)
            {
                // The name ? is not used; only the order of values must match the order of the ?
                // marks in sql.
                cmd.Parameters.AddWithValue("?", value);
            }
            return cmd;
        }
    }
}
