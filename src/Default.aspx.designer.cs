public partial class _Default
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList SelectData;
    protected global::System.Web.UI.WebControls.Button btnOpen;
    protected global::System.Web.UI.WebControls.Button btnCal;
    protected global::System.Web.UI.WebControls.Button btnAddData;
    protected global::System.Web.UI.WebControls.TextBox txtAddDate;
    protected global::System.Web.UI.WebControls.Button btnAddDate;
    protected global::System.Web.UI.WebControls.FileUpload FileUploadExcel;
    protected global::System.Web.UI.WebControls.TextBox txtstartIndex;
    protected global::System.Web.UI.WebControls.Label lbCXTJ;
    protected global::System.Web.UI.WebControls.TextBox txt_CXTY;
    protected global::System.Web.UI.WebControls.Button btnSelectCXTY;
    protected global::System.Web.UI.WebControls.Button btnUpSubmit;
    protected global::System.Web.UI.WebControls.TextBox txtRes;
    protected global::System.Web.UI.WebControls.Button btnTextUpSubmit;
}
