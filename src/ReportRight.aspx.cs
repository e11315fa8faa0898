/*
 * Builds a tree of units rooted at the logged-in user's unit and, when a node is selected, stores
 * that unit in session and reloads the content frame. Page_Load reads the whole tbA01_UNITDEF
 * table on every request. On first load it sends the browser to Login.aspx when no user is in
 * session; otherwise it builds the tree through BindNode and the recursive BindChildNode.
 * Selection does nothing unless dataTime and reportNO are already in session, and it also reads
 * Type from session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ReportRight : System.Web.UI.Page
{
    public DataTable dt;
    public DAL.tbA01_UNITDEF dalUnit = new DAL.tbA01_UNITDEF();
    public string reportNO = "";
    public string dataTime = "";
    Model.tbA01_UNITDEF modelUnit;
    BLL.tbA01_BGGL bllBggl;

    System.Collections.Generic.List<Model.tbA01_BGGL> listBggl;
    protected void Page_Load(object sender, EventArgs e)
    {
        modelUnit = (Model.tbA01_UNITDEF)Session["userInfo"];
        dt = dalUnit.getDataTable("tbA01_UNITDEF");
        if (!IsPostBack)
        {
            
            if (modelUnit == null)
            {
                Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
                return;
            }
            BindNode();
        }


    }


    private void BindNode()
    {
        TreeNode Node1 = new TreeNode();
        Node1.Text = modelUnit.UNITNO + modelUnit.UNITNAME;
        Node1.Value = modelUnit.UNITNO;
        tvUnit.Nodes.Add(Node1);
        BindChildNode(Node1, Node1.Value);
        tvUnit.Nodes[0].Expanded = false;

    }

    //递归绑定树
    private void BindChildNode(TreeNode Node, string SJBM)
    {
        if (dt == null)
        {
            return;
        }

        // Rows whose SJBM equals this node's unit number become its children, and each child
        // recurses until a unit has no rows pointing at it.
        DataRow[] rows = dt.Select("SJBM =" + SJBM);
        foreach (DataRow row in rows)
        {
            TreeNode childNode = new TreeNode();
            childNode.Text = Convert.ToString(row["UNITNO"]) + Convert.ToString(row["UNITNAME"]);
            childNode.Value = Convert.ToString(row["UNITNO"]);
            Node.ChildNodes.Add(childNode);
            BindChildNode(childNode, childNode.Value);
        }
    }


    #region 选择树节点事件处理
    protected void tvUnit_SelectedNodeChanged(object sender, EventArgs e)
    {

        if (Session["dataTime"] == null || Session["reportNO"] == null)
        {
            return;
        }

        reportNO= Session["reportNO"].ToString();

        Session["unitNo"] = tvUnit.SelectedNode.Value;
        // The unit name is the node text minus its leading unit number, e.g. text "0101Office"
        // with value "0101" gives "Office".
        Session["unitName"] = tvUnit.SelectedNode.Text.Substring(tvUnit.SelectedNode.Value.Length);
        Response.Write("<script type='text/javascript'>");
        Response.Write("window.parent.contentIfr.location.href='Default.aspx?No=" + reportNO + "&&Type=" + Session["Type"].ToString() + "'");
        Response.Write("</script>");

    }
    #endregion
}
