public partial class UpdatePas
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txt_OldPws;
    protected global::System.Web.UI.WebControls.TextBox txt_NewPwsOne;
    protected global::System.Web.UI.WebControls.TextBox txt_NewPwsTwo;
}
