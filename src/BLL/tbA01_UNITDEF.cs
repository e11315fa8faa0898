/*
 * Reads every unit through the DAL's whole-table query and maps each row to a Model.tbA01_UNITDEF.
 * Update then writes the name and password of one unit, matched by UNITNO.
 */
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 单位定义
    /// </summary>
    public class tbA01_UNITDEF
    {
        private DAL.tbA01_UNITDEF dal = new DAL.tbA01_UNITDEF();

        /// <summary>
        /// 获取所有单位
        /// </summary>
        public List<Model.tbA01_UNITDEF> GetListAll()
        {
            List<Model.tbA01_UNITDEF> list = new List<Model.tbA01_UNITDEF>();
            foreach (DataRow row in dal.getDataTable("tbA01_UNITDEF").Rows)
            {
                Model.tbA01_UNITDEF model = new Model.tbA01_UNITDEF();
                // ToString turns a DBNull column into an empty string, so a missing value reads as
                // "" rather than null.
                model.UNITNO = row["UNITNO"].ToString();
                model.UNITNAME = row["UNITNAME"].ToString();
                model.PASSWORD = row["PASSWORD"].ToString();
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 更新单位名称和密码，返回影响的行数
        /// </summary>
        public int Update(Model.tbA01_UNITDEF model)
        {
            // The values bind to the ? placeholders in order: name, password, then number. A
            // result of 0 means no row has that UNITNO.
            return DAL.DbHelperSQL.ExecuteSql("UPDATE tbA01_UNITDEF SET UNITNAME = ?, PASSWORD = ? WHERE UNITNO = ?", model.UNITNAME, model.PASSWORD, model.UNITNO);
        }
    }
}
