using System;

namespace Model
{
    /// <summary>
    /// 单位定义 tbA01_UNITDEF
    /// </summary>
    [Serializable]
    public class tbA01_UNITDEF
    {
        public string UNITNO { get; set; }//单位编号
        public string UNITNAME { get; set; }//单位名称
        public string PASSWORD { get; set; }//密码（MD5）
    }
}
