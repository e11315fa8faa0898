using System;

namespace Model
{
    /// <summary>
    /// 报表管理 tbA01_BGGL
    /// </summary>
    [Serializable]
    public class tbA01_BGGL
    {
        public string NO { get; set; }//报表序号
        public string NAME { get; set; }//报表名称
        public string CXTJ { get; set; }//查询条件，没有时为 null
    }
}
