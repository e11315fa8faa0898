// 替身（stand-in）：厂家的报表库 YYHS，拿不到。这里只有页面调用的成员：
// Global（m_strZT、strConnString、m_strDateD、ExecuteSQL）、ClassZIP.UnzipFile（System.IO.Compression）、
// ClassYYBB.GetTableData。厂家的库在 calc 为 true 时还计算管理报表、查询报表的公式；这个替身没有公式，
// 只取出该单位该报表当月已存的单元格。
using System;
using System.Data.OleDb;
using System.IO;
using System.IO.Compression;

namespace YYHS
{
    public static class Global
    {
        public static string m_strZT = "";//账套
        public static string strConnString = "";//连接串
        public static string m_strDateD = "";//统计日期 yyyyMMdd

        public static int ExecuteSQL(string sql)
        {
            using (OleDbConnection conn = new OleDbConnection(strConnString))
            {
                conn.Open();
                return new OleDbCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }

    public static class ClassZIP
    {
        //解压每个文件到 folder，覆盖上次留下的文件
        public static void UnzipFile(string zipFile, string folder)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    entry.ExtractToFile(Path.Combine(folder, entry.FullName), true);
                }
            }
        }
    }

    public static class ClassYYBB
    {
        /// <summary>
        /// 生成中间表（Col, Row, Data）：报表 no 在 month 月、标题开头那个单位已存的单元格；返回表名
        /// </summary>
        public static string GetTableData(string no, string month, string zt, string title, string kind, string path, bool calc, object condition)
        {
            string tmpTable = "tmp" + Guid.NewGuid().ToString("N");
            string unitNo = title.Split(' ')[0];
            using (OleDbConnection conn = new OleDbConnection(Global.strConnString))
            {
                OleDbCommand cmd = new OleDbCommand("CREATE TABLE " + tmpTable + " (Col varchar(10), Row int, Data varchar(255)) INSERT INTO " + tmpTable + " SELECT Col, Row, Data FROM tb" + zt + month + "_Data WHERE UnitNo = ? AND NO = ?", conn);
                cmd.Parameters.AddWithValue("@UnitNo", unitNo);
                cmd.Parameters.AddWithValue("@NO", no);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            return tmpTable;
        }
    }
}
