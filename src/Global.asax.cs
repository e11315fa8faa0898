using System.Web;
using System.Web.Security;

namespace VELRETRO
{
    /// <summary>
    /// 应用程序类
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// 密码的 MD5 值（十六进制），tbA01_UNITDEF.PASSWORD 中保存的就是它
        /// </summary>
        public static string GetPassWord(string text)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5");
        }
    }
}
