/*
 * Authenticates a unit against the full unit list, which is loaded from the business layer on
 * every request, postbacks included, so the click handlers below can scan listUnitdef. A request
 * carrying a username query value gets only the matching unit name, or "err", as the entire
 * response. A successful login stores the unit in session under userInfo, unitNo and unitName,
 * which the other pages read.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

/// <summary>
/// 功能描述：登录页面
/// </summary>

public partial class Login : System.Web.UI.Page
{
    private BLL.tbA01_UNITDEF bllUnitdef;
    private List<Model.tbA01_UNITDEF> listUnitdef;
    public string res = "err";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            //获取所有单位信息
            bllUnitdef = new BLL.tbA01_UNITDEF();
            listUnitdef = bllUnitdef.GetListAll();

            string username = Request.QueryString["username"];
            if (!string.IsNullOrEmpty(username))
            {
                Response.Clear();
                foreach (Model.tbA01_UNITDEF item in listUnitdef)
                {
                    // The match against UNITNO is exact and case-sensitive, and the first matching
                    // unit wins; an unknown number leaves res as "err".
                    if (username.Equals(item.UNITNO))
                    {
                        res = item.UNITNAME;
                        break;
                    }
                }
                Response.Write(res);
                // Ending the response here keeps any page markup from following the plain name.
                Response.End();
                return;

            }

        }
        catch
        {
            Response.Write("<script>alert('链接数据库失败，请重试!')</script>");
        }

    }

    protected void IBtnLogin_Click(object sender, ImageClickEventArgs e)//登录按钮
    {
        // The typed password goes through GetPassWord before it is compared with PASSWORD, so
        // stored values must be in that same form.
        string MD5PassWD = VELRETRO.Global.GetPassWord(tb_PassWord.Text);
        // If loading the list failed it is null, and the click writes nothing at all.
        if (listUnitdef != null && listUnitdef.Count > 0)
        {
            foreach (Model.tbA01_UNITDEF item in listUnitdef)
            {
                if (tb_UserName.Text.Equals(item.UNITNO) && MD5PassWD.Equals(item.PASSWORD))
                {
                    //成功
                    Session["userInfo"] = item;
                    Session["unitNo"] = item.UNITNO;
                    Session["unitName"] = item.UNITNAME;
                    Response.Redirect("Index.aspx");

                    return;
                }
            }

            Response.Write("<script>alert('密码错误')</script>");

        }

    }

    #region 重填按钮
    protected void IBtnReset_Click(object sender, ImageClickEventArgs e)
    {
        tb_UserName.Text = "";
        tb_PassWord.Text = "";
    }
    #endregion





    #region 失去焦点方法

    /// <summary>
    /// 失去焦点 检测一下单位编号是否存在
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBlur_Click(object sender, EventArgs e)
    {

        foreach (Model.tbA01_UNITDEF item in listUnitdef)
        {
            if (tb_UserName.Text.Equals(item.UNITNO))
            {
                return;
            }

        }
        
       

    }
    #endregion



}
