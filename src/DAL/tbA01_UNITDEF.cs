using System.Data;

namespace DAL
{
    /// <summary>
    /// 数据访问类 tbA01_UNITDEF
    /// </summary>
    public class tbA01_UNITDEF
    {
        /// <summary>
        /// 获取一张表的所有记录
        /// </summary>
        public DataTable getDataTable(string table)
        {
            return DbHelperSQL.Query("SELECT * FROM " + table);
        }
    }
}
