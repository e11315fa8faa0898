/*
 * Reads and writes report data through DAL.DbHelperSQL. It copies a stored report file out to
 * disk, lists the tables of a schema, creates a month's cell table only when that schema lacks it,
 * and saves submitted cells. CreateTableControl builds the statement, and CreateAccessTableControl
 * takes the table name out of it and checks it against GetTableName for the schema named in
 * appSettings datatName. insertNum turns each saved cell into one line of spreadsheet script.
 */
using System.Configuration;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace BLL
{
    /// <summary>
    /// 报表文件及各月的数据表
    /// </summary>
    public class tbA01_TABLES
    {
        /// <summary>
        /// 把库中保存的报表文件写到 path
        /// </summary>
        public void GetDBFileFrom(string no, string path)
        {
            DataTable dt = DAL.DbHelperSQL.Query("SELECT FILEDATA FROM tbA01_TABLES WHERE NO = ?", no);
            // When no row matches NO, nothing is written and any file already at path stays as it
            // was.
            if (dt.Rows.Count > 0)
            {
                File.WriteAllBytes(path, (byte[])dt.Rows[0][0]);
            }
        }

        /// <summary>
        /// 获取数据库 datatName 的所有表名（第 0 列）
        /// </summary>
        public DataTable GetTableName(string datatName)
        {
            return DAL.DbHelperSQL.Query("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = ? ORDER BY TABLE_NAME", datatName);
        }

        /// <summary>
        /// 月份数据表不存在时创建
        /// </summary>
        public void CreateTableControl(string name)
        {
            CreateAccessTableControl("CREATE TABLE " + name + " (UnitNo varchar(50), NO varchar(50), Col varchar(10), Row int, Data varchar(255))");
        }

        /// <summary>
        /// 执行建表语句，表已存在时不执行
        /// </summary>
        public void CreateAccessTableControl(string sql)
        {
            // Group 1 is the first word after CREATE TABLE, e.g. tb001202611_Data, and that exact
            // name is looked up.
            string name = Regex.Match(sql, @"CREATE TABLE\s+(\w+)").Groups[1].Value;
            if (GetTableName(ConfigurationManager.AppSettings["datatName"]).Select("TABLE_NAME = '" + name + "'").Length == 0)
            {
                DAL.DbHelperSQL.ExecuteSql(sql);
            }
        }

        /// <summary>
        /// 保存提交的单元格（单元格,值 如 B3,120），替换以前的值；返回把保存的值填进表格的脚本，什么也没保存时返回 ""
        /// </summary>
        public string insertNum(string table, string[] strData, string no, string unitNo, string month)
        {
            string strJS = "";
            foreach (string item in strData)
            {
                // An item such as b3,120 gives column B, row 3 and data 120. The data part may
                // itself hold commas. Items with no comma or no row digits are skipped.
                Match m = Regex.Match(item, @"^([A-Za-z]+)(\d+),(.*)$");
                if (!m.Success)
                {
                    continue;
                }
                string col = m.Groups[1].Value.ToUpper();
                string row = m.Groups[2].Value;
                // The delete and insert run as one batch, so a cell keeps one row per unit,
                // report, column and row. A later duplicate in strData wins: B3,100 then B3,120
                // leaves 120.
                DAL.DbHelperSQL.ExecuteSql("DELETE FROM " + table + " WHERE UnitNo = ? AND NO = ? AND Col = ? AND Row = ?"
                    + " INSERT INTO " + table + " (UnitNo, NO, Col, Row, Data) VALUES (?, ?, ?, ?, ?)", unitNo, no, col, row, unitNo, no, col, row, m.Groups[3].Value);
                strJS += "Spreadsheet.ActiveSheet.Range('" + col + row + "').Value = '" + System.Web.HttpUtility.JavaScriptStringEncode(m.Groups[3].Value) + "';";
            }
            return strJS;
        }
    }
}
