/*
 * Builds the report navigation for a logged-in unit: three tree views, one per report category,
 * are filled from the business layer on the first request only, and postbacks rely on view state.
 * Each leaf links to Default.aspx in the contentIfr frame with the report number and a category
 * code. The page also sets the working period in session as dataTime, which top.aspx later steps
 * month by month.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ReportLisat : System.Web.UI.Page
{
    private BLL.tbA01_BGGL bllBggl;
    private Model.tbA01_UNITDEF modelUser;
    private System.Collections.Generic.List<Model.tbA01_BGGL> listBgglGL;
    private System.Collections.Generic.List<Model.tbA01_BGGL> listBgglKJ;
    private System.Collections.Generic.List<Model.tbA01_BGGL> listBgglCX;
    public System.Text.StringBuilder listString = new System.Text.StringBuilder();
    public string dataTime = "";
    public string unitNo;
    protected void Page_Load(object sender, EventArgs e)
    {
        modelUser = (Model.tbA01_UNITDEF)Session["userInfo"];
        if (!IsPostBack)
        {
            // Without a session user the whole top window goes back to Login and nothing is bound.
            if (modelUser == null)
            {
                Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
                return;
            }
            Bind_tvReportList();
        }

        unitNo = Session["unitNo"].ToString();
        if (Session["dataTime"] == null)
        {
            // A four-digit year followed by a two-digit month, so March gives a six-character
            // value ending in 03; it is kept in session so it survives navigation and top.aspx can
            // change it.
            dataTime = System.DateTime.Now.Year.ToString() + System.DateTime.Now.ToString("MM");
            Session["dataTime"] = dataTime;
        }
        else
        {
            dataTime = Session["dataTime"].ToString();
        }
    }

    private void Bind_tvReportList()
    {
        bllBggl = new BLL.tbA01_BGGL();
        listBgglKJ = bllBggl.GetListKJ();
        listBgglGL = bllBggl.GetListGL();
        listBgglCX = bllBggl.GetListCX();

        TreeNode Node1 = new TreeNode();
        Node1.Text = "会计报表";
        tvReportListKJ.Nodes.Add(Node1);
        // The type code KJ, GL or CX passed here ends up in each child link.
        BindChildNode(Node1, listBgglKJ, "KJ");
        tvReportListKJ.Nodes[0].Expanded = true;
        Node1 = new TreeNode();
        Node1.Text = "管理报表";
        tvReportListGL.Nodes.Add(Node1);
        BindChildNode(Node1, listBgglGL, "GL");
        tvReportListGL.Nodes[0].Expanded = true;
        Node1 = new TreeNode();
        Node1.Text = "查询报表";
        tvReportListCX.Nodes.Add(Node1);
        BindChildNode(Node1, listBgglCX, "CX");
        tvReportListCX.Nodes[0].Expanded = true;
    }

    //递归绑定树
    private void BindChildNode(TreeNode Node, System.Collections.Generic.List<Model.tbA01_BGGL> reportList, string isKJorGL)
    {
        // A null list leaves the category root with no children.
        if (reportList == null)
        {
            return;
        }
        // Adds a single level of children under the given root, one node per report.
        foreach (Model.tbA01_BGGL item in reportList)
        {
            TreeNode childNode = new TreeNode();
            childNode.Text = item.NAME;
            childNode.Value = item.NO;
            // CXTJ is added to the link only when it is present; both forms join their parameters
            // with a doubled ampersand.
            if (item.CXTJ == null)
            {
                childNode.NavigateUrl = "Default.aspx?No=" + item.NO + "&&Type=" + isKJorGL;
            }
            else
            {
                childNode.NavigateUrl = "Default.aspx?No=" + item.NO + "&&Type=" + isKJorGL + "&&CXTJ=" + item.CXTJ;
            }
            // The link opens in the frame named contentIfr instead of replacing the tree page.
            childNode.Target = "contentIfr";
            Node.ChildNodes.Add(childNode);
        }
    }
}
