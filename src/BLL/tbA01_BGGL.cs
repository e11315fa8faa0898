/*
 * Loads the report definitions of one category from tbA01_BGGL, ordered by NO, and turns each row
 * into a Model.tbA01_BGGL. The three public getters differ only in the type code they pass.
 */
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 报表管理：会计报表（KJ）、管理报表（GL）、查询报表（CX）
    /// </summary>
    public class tbA01_BGGL
    {
        public List<Model.tbA01_BGGL> GetListKJ()
        {
            return GetList("KJ");
        }

        public List<Model.tbA01_BGGL> GetListGL()
        {
            return GetList("GL");
        }

        public List<Model.tbA01_BGGL> GetListCX()
        {
            return GetList("CX");
        }

        /// <summary>
        /// 获取一类报表
        /// </summary>
        private List<Model.tbA01_BGGL> GetList(string type)
        {
            List<Model.tbA01_BGGL> list = new List<Model.tbA01_BGGL>();
            // The category code is passed as the value of the ? placeholder, not joined into the
            // SQL text.
            foreach (DataRow row in DAL.DbHelperSQL.Query("SELECT NO, NAME, CXTJ FROM tbA01_BGGL WHERE TYPE = ? ORDER BY NO", type).Rows)
            {
                Model.tbA01_BGGL model = new Model.tbA01_BGGL();
                model.NO = row["NO"].ToString();
                model.NAME = row["NAME"].ToString();
                // The as cast leaves CXTJ null when the column holds DBNull, where ToString would
                // give an empty string.
                model.CXTJ = row["CXTJ"] as string;
                list.Add(model);
            }
            return list;
        }
    }
}
