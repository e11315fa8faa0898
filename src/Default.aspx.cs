using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OWC11;
using BLL;
using Model;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using YYHS;
using System.Data.SqlClient;
using System.Collections;
using Microsoft.Office.Interop.Owc11;

public partial class _Default : System.Web.UI.Page
{
    #region Parameter
    /// <summary>
    /// A new page object is built on every request, so fields such as startCom start again at 0.
    /// </summary>
    private OWC11.SpreadsheetClass Sheet = new OWC11.SpreadsheetClass();
    private tbA01_TABLES bllTables = new tbA01_TABLES();
    private tbA01_Tables_NoDataCell bllNoDataCell = new tbA01_Tables_NoDataCell();
    private DataTable DT = new DataTable();
    private Model.tbA01_UNITDEF modelUser;
    public string ZT = System.Configuration.ConfigurationManager.AppSettings["ZT"].ToString();
    public string datatName = System.Configuration.ConfigurationManager.AppSettings["datatName"].ToString();
    public string ConfirmContent = "";
    private DataTable tb_NoDataCell;
    public string reportNo = "";//报表序号
    public string noDataCell = "";//报表不需要填写的单元格
    public string fileName;
    /// <summary>
    /// Removing non-digits leaves the row part, e.g. "B12" gives "12"; res below leaves the
    /// letters, "B".
    /// </summary>
    private Regex reg = new Regex(@"\D*");//截取数字
    private Regex res = new Regex(@"\d*");//截取非数字
    public int startRow;//开始行数
    public int startCom;//开始列数
    public string unitNo="";
    public DataTable dt_checked;
    public string dataTime = "";
    public string reportType = "";
    public bool isBangOwc;
    #endregion

    #region Function

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        emptyJS();
        // Read on every request, but checked for null only on the first load.
        modelUser = (Model.tbA01_UNITDEF)(Session["userInfo"]);
        unitNo = Convert.ToString(Session["unitNo"]);
        if (!IsPostBack)
        {
            if (modelUser == null)
            {//验证是否登录超时
                // top.location sends the whole frameset to login, not just this frame.
                Response.Write(" <script>top.location.href= 'Login.aspx ';</script> ");
                return;
            }
            bllTables = new tbA01_TABLES();
            // The month list is filled only on the first load; postbacks keep it through view
            // state.
            GetDateName();//获取可选择的月份
            // Global connection values are set only on the first load; selectReport uses them on
            // postbacks too.
            Global.m_strZT = System.Configuration.ConfigurationManager.AppSettings["ZT"].ToString();
            Global.strConnString = "Provider=SQLOLEDB;" + System.Configuration.ConfigurationManager.AppSettings["DataSoure"].ToString() + ";";
            Global.strConnString += System.Configuration.ConfigurationManager.AppSettings["Initial"].ToString() + ";";
            Global.strConnString += System.Configuration.ConfigurationManager.AppSettings["UserID"].ToString() + ";";
            Global.strConnString += System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
        }
        if (string.IsNullOrEmpty(Request.QueryString["NO"]))
        {
            return;
        }
        else//判断报表序号是否为空
        {
            // Runs on postbacks as well, so tb_NoDataCell is loaded before any button handler
            // reads it.
            getReportCell();//获取报表的信息及不需要填写的信息
            if(Request.QueryString["Type"]==null)
            {
                return;
            }
            // ReportRight reads this back when it rebuilds the link to this page.
            Session["Type"] = Request.QueryString["Type"];
            if (Request.QueryString["Type"].Equals("KJ"))
            {
                btnCal.Visible = false;
                btnOpen.Visible = true;
                btnAddData.Visible = true;
            }
            else
            {
                btnOpen.Visible = false;
                btnCal.Visible = true;
                btnAddData.Visible = false;
            }
            if (Request.QueryString["Type"].Equals("CX")&&Request.QueryString["CXTJ"]!=null)
            {
                lbCXTJ.Visible = true;
                lbCXTJ.Text = Request.QueryString["CXTJ"];
                txt_CXTY.Visible = true;
                btnSelectCXTY.Visible = true;
            }
            else
            {
                lbCXTJ.Visible = false;
                txt_CXTY.Visible = false;
                btnSelectCXTY.Visible = false;
            }
            reportType = Request.QueryString["Type"];
            // Session dataTime must already be set whenever Type is present; a missing value
            // throws here.
            dataTime = Session["dataTime"].ToString();
            // The report is shown only when the session month is one of the listed months; KJ
            // passes false, other types true.
            foreach (ListItem item in SelectData.Items)
            {
                if (item.Value.Equals(dataTime))
                {
                    if (Request.QueryString["Type"].Equals("KJ"))
                    {
                        selectReport(dataTime, false);//展示报表填报结果
                    }
                    else
                    {
                        selectReport(dataTime, true);//展示报表填报结果
                    }
                }
            }
            // ReportRight needs this report number to reopen the page for another unit.
            Session["reportNO"] = reportNo;
        }
    }

    /// <summary>
    /// 获取报表及表外单元格
    /// </summary>
    private void getReportCell()
    {
        reportNo = Request.QueryString["NO"];
        if (string.IsNullOrEmpty(reportNo))
        {
            fileName = "";
            return;
        }
        fileName = reportNo + ConfigurationManager.AppSettings["fileName"].ToString();
        // The report file is rewritten under the site on every call, one file per report number.
        bllTables.GetDBFileFrom(reportNo, Server.MapPath(fileName));//获取报表
        noDataCell = "";
        tb_NoDataCell = bllNoDataCell.GetDataTable(reportNo);//获取报表表外单元格
        noDataCell += "var Spreadsheet = document.getElementById('Spreadsheet');";
        // Unlock every cell, lock only the no-data cells, then enable protection, since locks take
        // effect only once protection is on.
        noDataCell += "Spreadsheet.ActiveSheet.Cells.Locked = false;";
        for (int i = 0; i < tb_NoDataCell.Rows.Count; i++)
        {
            // Letters are placed before digits, so the stored cell "B12" gives Range('B12').
            noDataCell += "Spreadsheet.ActiveSheet.Range('" + res.Replace(tb_NoDataCell.Rows[i][1].ToString(), "") + reg.Replace(tb_NoDataCell.Rows[i][1].ToString(), "") + "').Locked = true;";
        }
        noDataCell += "Spreadsheet.ActiveSheet.Protection.Enabled = true;";
    }

    /// <summary>
    ///获取统计月
    /// </summary>
    private void GetDateName()
    {
        DataTable dt = bllTables.GetTableName(datatName);
        foreach (DataRow dr in dt.Rows)
        {
            // Keeps names ending in "Data" and takes the 6 characters before "_Data": "tb" + ZT +
            // "201301_Data" gives "201301".
            if (dr[0].ToString().Length > 11 && dr[0].ToString().Substring(dr[0].ToString().Length - 4).Equals("Data"))
            {
                SelectData.Items.Add(dr[0].ToString().Substring(dr[0].ToString().IndexOf("_Data") - 6, 6));
            }
        }
    }

    /// <summary>
    /// 上传数据并展示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
       upAndBindData("excel");
    }

    /// <summary>
    /// 上传数据并展示
    /// </summary>
    /// <param name="type"></param>
    private void upAndBindData(string type)
    {
        
        if (string.IsNullOrEmpty(Request.QueryString["NO"]))
        {
            Response.Write(" <script>alert('请在左侧导航选择');</script> ");
            return;

        }
        // Files of 10485760 bytes (10 × 1024 × 1024) or more are ignored with no message.
        if (FileUploadExcel.HasFile && FileUploadExcel.PostedFile.ContentLength < 10485760)
        {
            try
            {
                emptyJS();
                if (!string.IsNullOrEmpty(txtstartIndex.Text))
                {
                    string resultStr = res.Replace(txtstartIndex.Text.ToUpper(),"");
                    startRow = int.Parse(reg.Replace(txtstartIndex.Text.ToUpper(), ""));
                    for (int i = 0; i < resultStr.Length; i++)
                    {
                        // Letters count in base 26: "C5" gives column 3, row 5; "AB2" gives 1×26+2
                        // = 28. This relies on startCom starting at 0.
                        startCom = startCom * 26 + (resultStr[i] - 'A' + 1);//得到正确开始列数
                    }
                }
                else
                {//未填起始位置时从 A1 开始
                    startRow = 1;
                    startCom = 1;
                }
                if (type.Equals("excel"))
                {
                    // Only the first sheet is read. With HDR=No, DataTable row 0 is sheet row 1.
                    DataTable dt = getDTfromExcel().Tables[0];//获取Excel中的数据
                    int row = 0;
                    int com = 0;
                    ConfirmContent = "try{";//提示操作的js
                    ConfirmContent += "var Spreadsheet = document.getElementById('Spreadsheet');"; //提示操作的js
                    // row never exceeds Rows.Count, so Rows[row-1] stays in range. Example: 10
                    // rows, start row 3 gives r 0..7 and rows 3..10.
                    for (int r = 0; r <= (dt.Rows.Count - startRow); r++)
                    {
                        for (int c = 0; c <= (dt.Columns.Count - startCom); c++)
                        {
                            isBangOwc = true;
                            row = r + startRow;
                            com = c + startCom;
                            for (int nr = 0; nr < tb_NoDataCell.Rows.Count; nr++)//检查是否为不需要填写的单元格
                            {
                                // Compared as text, so a stored row such as "03" would not match
                                // row 3.
                                if (getCom(res.Replace(tb_NoDataCell.Rows[nr][1].ToString(), "")).ToString().Equals(com.ToString()) && reg.Replace(tb_NoDataCell.Rows[nr][1].ToString(), "").Equals(row.ToString()))
                                {
                                    isBangOwc = false;
                                    break;
                                }
                            }
                            if (isBangOwc)
                            {
                                // Each cell keeps its position from the file; the start cell only
                                // skips leading rows and columns.
                                ConfirmContent += "Spreadsheet.ActiveSheet.Cells(" + row + "," + com + ").Value = '" + HttpUtility.JavaScriptStringEncode(dt.Rows[row - 1][com - 1].ToString()) + "';"; //提示操作的js
                            }
                        }
                    }
                    // Errors raised in the browser show up as this alert.
                    ConfirmContent += "}catch(e){alert('有效数据起始位置出错，请检查')}"; //提示操作的js
                }
                else
                {
                    // Every text upload overwrites the same file.
                    string filePath = Server.MapPath("~") + "\\up\\" + "text.txt";
                    FileUploadExcel.SaveAs(filePath);
                    StreamReader sr;
                    ArrayList lstArr = new ArrayList();
                    // Code page 0 is the system default ANSI encoding.
                    sr = new StreamReader(filePath, System.Text.Encoding.GetEncoding(0));//ANS编码
                    string lineData;
                    string[] aryText;
                    // Peek returns -1 at the end of the stream; a next character with code 0 or 1
                    // also ends the loop.
                    while (sr.Peek() > 1)
                    {

                        lineData = sr.ReadLine();
                        // "$$$" lines are skipped, and a line of 40 dashes ends the data.
                        if (lineData.StartsWith("$$$"))
                        {
                            continue;
                        }
                        if (lineData.Equals("----------------------------------------"))
                        {
                            break;
                        }
                        aryText = lineData.Split(',');
                        lstArr.Add(aryText);
                    }
                    sr.Close();
                    int row = 0;
                    int com = 0;
                    ConfirmContent = "try{";//提示操作的js
                    ConfirmContent += "var Spreadsheet = document.getElementById('Spreadsheet');"; //提示操作的js
                    for (int r = 0; r < lstArr.Count; r++)
                    {
                        for (int c = 4; c < ((string[])lstArr[r]).Length; c++)
                        {
                            isBangOwc = true;
                            com = r + startCom;
                            row = c + startRow-4;
                            for (int nr = 0; nr < tb_NoDataCell.Rows.Count; nr++)//检查是否为不需要填写的单元格
                            {
                                if (getCom(res.Replace(tb_NoDataCell.Rows[nr][1].ToString(), "")).ToString().Equals(com.ToString()) && reg.Replace(tb_NoDataCell.Rows[nr][1].ToString(), "").Equals(row.ToString()))
                                {
                                    isBangOwc = false;
                                    break;
                                }
                            }
                            if (isBangOwc)
                            {
                                ConfirmContent += "Spreadsheet.ActiveSheet.Cells(" + row + "," + com + ").Value = '" + HttpUtility.JavaScriptStringEncode(((string[])lstArr[r])[c]) + "';"; //提示操作的js
                            }
                        }
                    }
                    ConfirmContent += "}catch(e){alert('有效数据出错，请检查')}"; //提示操作的js
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// 获取Excel中的数据
    /// </summary>
    /// <returns></returns>
    private DataSet getDTfromExcel()
    {
        // Every Excel upload overwrites b.xls.
        FileUploadExcel.SaveAs(Server.MapPath("~") + "\\up\\" + "b.xls");
        string filePath = Server.MapPath("~") + "\\up\\" + "b.xls";
        // HDR=No keeps the first row as data; IMEX=1 reads mixed-type columns as text.
        string strConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties='Excel 8.0;HDR=No;IMEX=1'";
        OleDbConnection myConnection = new OleDbConnection(strConnString);
        myConnection.Open();
        DataTable dtSheetName = myConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
        String[] strTableNames = new String[dtSheetName.Rows.Count];
        // Column 2 of the schema table is the table name; the first listed sheet is used, and a
        // file with none throws here.
        strTableNames[0] = dtSheetName.Rows[0][2].ToString().Trim();
        myConnection.Close();
        // The adapter reopens the closed connection for Fill.
        OleDbDataAdapter myDataAdapter = new OleDbDataAdapter("select * from [" + strTableNames[0] + "]", myConnection);
        DataSet myDataset = new DataSet();
        myDataAdapter.Fill(myDataset);
        return myDataset;
    }

    /// <summary>
    /// Uppercase letters only: "A" gives 1, "Z" 26, "AA" 27; an empty string gives 0.
    /// </summary>
    private int getCom(string resultStr)
    {
        int com = 0;
        for (int i = 0; i < resultStr.Length; i++)
        {
            com = com * 26 + (resultStr[i] - 'A' + 1);//得到正确开始列数
        }
        return com;
    }

    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOpen_Click(object sender, EventArgs e)
    {
        getReportCell();
        selectReport(SelectData.SelectedItem.Text, false);
    }

    /// <summary>
    /// 获取填报的报表
    /// </summary>
    /// <param name="DataMonth"></param>
    private void selectReport(string DataMonth,bool KJorGL)
    {
        try
        {
            if (string.IsNullOrEmpty(Request.QueryString["NO"]))
            {

                return;
            }
            try
            { 
                string str_Title = Session["unitNo"].ToString() + "  " + Session["unitName"].ToString();
                string path = Server.MapPath("~") + "\\up\\";
                // The first day of the month is set before the data is built: 201301 gives
                // 20130101.
                Global.m_strDateD = DataMonth + "01";
                // The returned name is a table that is read and then dropped below.
                string tmpFileName = YYHS.ClassYYBB.GetTableData(reportNo, DataMonth, Global.m_strZT, str_Title, "直报", path, KJorGL, null);
                string strSQLForTmpFile = "SELECT Col,Row,Data FROM " + tmpFileName;
                OleDbConnection myConnection = new OleDbConnection(Global.strConnString);
                OleDbCommand myCommand = new OleDbCommand(strSQLForTmpFile, myConnection);
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(myCommand);
                myConnection.Open();
                DataSet myDataset = new DataSet();
                myDataAdapter.Fill(myDataset, "ds");
                myConnection.Close();
                if (myDataset != null)
                {
                    showDataTable(myDataset.Tables[0]);//转换数据，展示上一次填写结果
                }
                // 删除中间表
                strSQLForTmpFile = "DROP TABLE " + tmpFileName;
                Global.ExecuteSQL(strSQLForTmpFile);
                // Stores the dropdown's month, which can differ from DataMonth on first load.
                Session["dataTime"] = SelectData.SelectedItem.Text;
            }
            catch
            {
            }
        }
        catch
        {
        }

    }

    /// <summary>
    /// 填入数据展示
    /// </summary>
    /// <param name="dtReport"></param>
    private void showDataTable(DataTable dtReport)
    {
        // Discards output already written in this response, including earlier alerts.
        Response.Clear();
        ConfirmContent += "var Spreadsheet = document.getElementById('Spreadsheet');";
        foreach (DataRow dr in dtReport.Rows)
        {
            ConfirmContent += "Spreadsheet.ActiveSheet.Range('" + dr[0] + dr[1] + "').Value = '" + HttpUtility.JavaScriptStringEncode(dr[2].ToString()) + "';";
        }
    }

    /// <summary>
    /// 添加录入时间
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddDate_Click(object sender, EventArgs e)
    {
        // Exactly six digits, e.g. 201301; the month value itself is not range-checked.
        if (!string.IsNullOrEmpty(txtAddDate.Text) && Regex.IsMatch(txtAddDate.Text, @"^\d{6}$"))
        {
            string strDataTable = "tb" + ZT + txtAddDate.Text + "_Data";
            bllTables.CreateTableControl(strDataTable);
            // Added even when the month is already listed.
            SelectData.Items.Add(txtAddDate.Text);
            Response.Write(" <script>alert('添加日期成功');</script> ");
        }
        else
        {
            Response.Write(" <script>alert('请输入正确的日期格式');</script> ");
        }
    }

    /// <summary>
    /// 提交数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddData_Click(object sender, EventArgs e)
    {
        emptyJS();
        string strDataTable = "tb" + ZT + SelectData.SelectedItem.Value + "_Data";
        if (string.IsNullOrEmpty(Request.QueryString["NO"]))
        {
            Response.Write(" <script>alert('请在左侧导航选择');</script> ");
            return;
        }
        // The month table must exist before insertNum writes to it.
        bllTables.CreateTableControl(strDataTable);
        if (!string.IsNullOrEmpty(txtRes.Text))
        {
            ConfirmContent += "var Spreadsheet = document.getElementById('Spreadsheet');";
            // Cells are separated by '⊥', each as "B3,120".
            string[] strData = txtRes.Text.Split('⊥');
            string chaWan = bllTables.insertNum(strDataTable, strData, Request.QueryString["NO"], Session["unitNo"].ToString(),SelectData.Text);
            if (!string.IsNullOrEmpty(chaWan))
            {
                ConfirmContent += chaWan;
                Response.Write(" <script>alert('提交报表成功');</script> ");
                txtstartIndex.Text = "";
            }
            else
            {
                Response.Write(" <script>alert('提交失败，请联系管理员');</script> ");
            }
        }
        else
        {
            Response.Write(" <script>alert('请输入有效数据');</script> ");
        }
    }

    /// <summary>
    /// 清空提示操作的js
    /// </summary>
    private void emptyJS()
    {
        ConfirmContent = "";
    }

    /// <summary>
    /// 新版本Excel数据格式不识别
    /// </summary>
    public void bandOWC()
    {
        if (string.IsNullOrEmpty(Request.QueryString["NO"]))
        {
            Response.Write(" <script>alert('请在左侧导航选择');</script> ");
            return;
        }
        if (FileUploadExcel.HasFile && FileUploadExcel.PostedFile.ContentLength < 10485760)
        {
            try
            {
                emptyJS();
                if (!string.IsNullOrEmpty(txtstartIndex.Text))
                {
                    Regex regInt = new Regex(@"\D*");
                    Regex regStr = new Regex(@"\d*");
                    string resultStr = regStr.Replace(txtstartIndex.Text.ToUpper(), "");
                    string resultInt = regInt.Replace(txtstartIndex.Text.ToUpper(), "");
                    // int.Parse throws when no digits are entered; the empty catch hides it.
                    startRow = int.Parse(resultInt);
                    for (int i = 0; i < resultStr.Length; i++)
                    {
                        startCom = startCom * 26 + (resultStr[i] - 'A' + 1);//得到正确开始列数
                    }
                }
                FileUploadExcel.SaveAs(Server.MapPath("~") + "text.txt");
            }
            catch
            { 
            }
        }
    }

    public void readText(string fileName)
    {
        if (!File.Exists(fileName))
        {
            return;
        }
        else
        {
            using (StreamReader sr = File.OpenText(fileName))
            {
                ArrayList lstArr = new ArrayList();
                while (sr.ReadLine() != null)
                {
                    lstArr.Add(sr.ReadLine());
                }
                sr.Close();
            }
        }
    }

    protected void btnTextUpSubmit_Click(object sender, EventArgs e)
    {
        upAndBindData("txt");
    }

    /// <summary>
    /// true opens the report in the non-KJ mode, as Page_Load does.
    /// </summary>
    protected void btnCal_Click(object sender, EventArgs e)
    {
        getReportCell();
        selectReport(SelectData.SelectedItem.Text,true);
    }
    #endregion
}
