/*
 * On first load, reads every MC value from tbYLXMBMDY over OLE DB and shows each one as a child of
 * a single expanded root node in TreeView1. Postbacks return early because the tree is kept in
 * view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class SelectItem : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {//树已保存在视图状态中
            return;
        }
        System.Data.OleDb.OleDbConnection conn = new
   System.Data.OleDb.OleDbConnection("Provider=SQLOLEDB;Data Source=.;Initial Catalog=yybb;User ID=sa;Password=YOUR_PASSWORD;Persist Security Info=True;");
        string sqlz = "select MC from tbYLXMBMDY";
        // The connection is opened before the adapter fills the data set and closed right after.
        conn.Open();
        System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(sqlz, conn);
        DataSet ds = new DataSet();
        oda.Fill(ds);
        conn.Close();
        BindTree(ds);
    }
    public void BindTree(DataSet ds)
    {
        TreeNode Node1 = new TreeNode();
        Node1.Text = "查询种类";
        TreeView1.Nodes.Add(Node1);
        BindChildNode(Node1, ds);
        TreeView1.Nodes[0].Expanded = true;
    }

    //递归绑定树
    private void BindChildNode(TreeNode Node, DataSet ds)
    {
        // A null data set leaves the root node with no children.
        if (ds==null)
        {
            return;
        }

        // Only the first table and its first column are read; each row becomes one flat child,
        // with no further nesting.
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            TreeNode childNode = new TreeNode();
            childNode.Text = row[0].ToString();
            // The node's link opens in the frame named contentIfr.
            childNode.Target = "contentIfr";
            Node.ChildNodes.Add(childNode);
        }
    }
}
