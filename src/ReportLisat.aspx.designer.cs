public partial class ReportLisat
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TreeView tvReportListKJ;
    protected global::System.Web.UI.WebControls.TreeView tvReportListGL;
    protected global::System.Web.UI.WebControls.TreeView tvReportListCX;
}
