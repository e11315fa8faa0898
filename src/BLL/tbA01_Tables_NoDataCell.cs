using System.Data;

namespace BLL
{
    /// <summary>
    /// 报表不需要填写的单元格
    /// </summary>
    public class tbA01_Tables_NoDataCell
    {
        /// <summary>
        /// 获取报表的表外单元格，第 1 列为单元格地址（如 A1）
        /// </summary>
        public DataTable GetDataTable(string no)
        {
            return DAL.DbHelperSQL.Query("SELECT NO, CELL FROM tbA01_Tables_NoDataCell WHERE NO = ?", no);
        }
    }
}
