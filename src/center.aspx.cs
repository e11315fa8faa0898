/*
 * Decides whether the frameset shows a right-hand column by checking whether other unit numbers
 * start with the logged-in unit's number, and leaves either the column HTML or an empty string in
 * isShowRight.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class center : System.Web.UI.Page
{
    public string isShowRight;
    protected void Page_Load(object sender, EventArgs e)
    {
        DAL.tbA01_UNITDEF dalUnit = new DAL.tbA01_UNITDEF();
        DataTable dt= dalUnit.getDataTable("tbA01_UNITDEF");

        if (Session["userInfo"] == null)
        {
            Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
            return;
        }
        // This is a prefix match on UNITNO. The user's own row matches too, so more than one row
        // means at least one other unit number starts with it.
        DataRow[] rows = dt.Select("UNITNO LIKE '" + ((Model.tbA01_UNITDEF)Session["userInfo"]).UNITNO + "%'");
        if(rows.Length>1)
        {
            isShowRight = "<td onclick='switchSysBarRight()' class='style4'><img id='switchPointRight' src='images/butOpen.gif' alt='关闭右栏' style='border: 0px; width: 12px; height:100%;' /></td>";
            // Adds a toggle cell plus a 177-pixel iframe that loads ReportRight.aspx.
            isShowRight += "<td id='rightList' width='177'  style='border-right:solid 1px #9ad452;'><iframe name='I3' width='177' border='0' frameborder='0' src='ReportRight.aspx' id='I3'>浏览器不支持嵌入式框架，或被配置为不显示嵌入式框架。</iframe></td>";
                return;

        }
        isShowRight = "";

    }
}
