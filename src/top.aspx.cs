/*
 * Handles the top bar: logging out by clearing session keys, jumping to the password page, and
 * stepping the session's dataTime period back or forward one month. The month buttons need
 * dataTime and reportNO already in session and also read unitNo and Type. They then reload
 * Default.aspx in the content frame, so the report shows the new period.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class top : System.Web.UI.Page
{
    public string reportNO = "";
    public string dataTime;
    public string unitNo="";
    protected void Page_Load(object sender, EventArgs e)
    {


    }
    protected void ImageBtn_Exit_Click(object sender, ImageClickEventArgs e)
    {
        // Clearing these keys makes the other pages' userInfo checks send the user back to Login.
        Session["userInfo"] = null;
        Session["dataTime"] = null;
        Session["reportNO"] = null;
        Session["unitNo"] = null;
        Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
    }
    protected void ImageBtn_userInfo_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write(" <script>top.location.href= 'UpdatePas.aspx ';</script> ");
    }

  

    #region 上月 下月
    protected void btn_lastMonth_Click(object sender, EventArgs e)
    {
        if (Session["dataTime"] == null || Session["reportNO"] == null)
        {
            Response.Write("<script>alert('请在左侧导航选择报表类型')</script>");
            return;
        }
        dataTime = Session["dataTime"].ToString();
        reportNO = Session["reportNO"].ToString();
        unitNo = Session["unitNo"].ToString();
        // dataTime is yyyyMM, so Substring(4) is the month.
        if (int.Parse(dataTime.Substring(4)) == 1)
        {
            // January wraps to December of the previous year: the first two digits are kept and
            // the next two are decremented, so a value ending 2401 becomes one ending 2312.
            dataTime = dataTime.Substring(0, 2) + (int.Parse(dataTime.Substring(2, 2)) - 1) + "12";
            Session["dataTime"] = dataTime;
        }
        else
        {
            // Every other month subtracts one from the whole number, so a value ending 05 becomes
            // one ending 04.
            dataTime = (int.Parse(dataTime) - 1).ToString();
            Session["dataTime"] = dataTime;
        }
        Response.Write("<script type='text/javascript'>");
        // The content frame reloads with the same report and category; the period travels in
        // session, not in the URL.
        Response.Write("window.parent.mainFrame.contentIfr.location.href='Default.aspx?No=" + reportNO + "&&Type=" + Session["Type"].ToString() + "'");
        Response.Write("</script>");
    }

    protected void btn_nextMonth_Click(object sender, EventArgs e)
    {
        if (Session["dataTime"] == null || Session["reportNO"] == null)
        {
            Response.Write("<script>alert('请在左侧导航选择报表类型')</script>");
            return;
        }
        dataTime = Session["dataTime"].ToString();
        reportNO = Session["reportNO"].ToString();
        unitNo = Session["unitNo"].ToString();
        if (int.Parse(dataTime.Substring(4)) == 12)
        {
            // December wraps to January of the next year, so a value ending 2412 becomes one
            // ending 2501.
            dataTime = dataTime.Substring(0, 2) + (int.Parse(dataTime.Substring(2, 2)) + 1) + "01";
            Session["dataTime"] = dataTime;
        }
        else
        {
            // Every other month adds one to the whole number, so a value ending 05 becomes one
            // ending 06.
            dataTime = (int.Parse(dataTime) + 1).ToString();
            Session["dataTime"] = dataTime;
        }
        Response.Write("<script type='text/javascript'>");
        Response.Write("window.parent.mainFrame.contentIfr.location.href='Default.aspx?No=" + reportNO + "&&Type=" + Session["Type"].ToString() + "'");
        Response.Write("</script>");
    }

    #endregion
}
