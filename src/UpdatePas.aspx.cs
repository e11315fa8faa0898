/*
 * Changes the logged-in unit's password. It checks that all three fields are filled, that the new
 * password is typed the same twice and that the old one matches, then saves through the business
 * layer and sends the top window back to Login.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UpdatePas : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btn_updatePws_Click(object sender, EventArgs e)
    {
        if (Session["userInfo"] != null)
        {

            if (string.IsNullOrEmpty(txt_OldPws.Text) ||
                     string.IsNullOrEmpty(txt_NewPwsOne.Text) ||
                     string.IsNullOrEmpty(txt_NewPwsTwo.Text))
            {
                Response.Write(" <script>alert('请输入密码');</script> ");
                return;
            }

            if (!txt_NewPwsOne.Text.Equals(txt_NewPwsTwo.Text))
            {
                Response.Write(" <script>alert('两次新密码不一致，请重新输入');</script> ");
                return;
            }

            BLL.tbA01_UNITDEF bll = new BLL.tbA01_UNITDEF();
            Model.tbA01_UNITDEF model = (Model.tbA01_UNITDEF)Session["userInfo"];

            // The old password goes through GetPassWord before it is compared, matching how login
            // compares the stored PASSWORD.
            if (!model.PASSWORD.Equals(VELRETRO.Global.GetPassWord(txt_OldPws.Text)))
            {
                Response.Write(" <script>alert('原密码错误，请重新输入');</script> ");
                return;
            }

            // The session model itself is changed before Update is called; if Update reports no
            // rows, no message is written.
            model.PASSWORD = VELRETRO.Global.GetPassWord(txt_NewPwsOne.Text);
            if (bll.Update(model) > 0)
            {
                Response.Write(" <script>alert('修改密码成功，请重新登录');</script> ");
                Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
                return;
            }


        }
        else
        {
            Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
        }
    }

}
