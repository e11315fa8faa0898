// 替身（stand-in）：Office Web Components 11 的电子表格（Windows 的 COM 控件）。
// Default.aspx.cs 只创建 OWC11.SpreadsheetClass，不再使用；浏览器里的表格见 stubs/owc.js。
namespace OWC11
{
    public class SpreadsheetClass
    {
    }
}

namespace Microsoft.Office.Interop.Owc11
{
    public class SpreadsheetClass : OWC11.SpreadsheetClass
    {
    }
}
