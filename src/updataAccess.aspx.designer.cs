public partial class updataAccess
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.FileUpload FileUploadAccess;
    protected global::System.Web.UI.WebControls.Button btnUpload;
}
