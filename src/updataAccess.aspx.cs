/*
 * Imports an uploaded zip containing an Access database into per-month SQL Server tables for the
 * logged-in unit. The upload click builds a SQLOLEDB connection string. It then saves and unzips
 * the upload, reads the tbsysmsg table, and hands it to createTable. createTable works out a month
 * range from that table. For each month it creates seven tables and clears this unit's old rows.
 * It then writes workload values from tbsysmsg and copies six detail tables from the .mdb file
 * straight into the server tables. The session unit set in Page_Load and the connection string set
 * by the click must both exist before createTable runs.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using YYHS;
using BLL;
using Model;

public partial class updataAccess : System.Web.UI.Page
{
    /// <summary>
    /// Business-layer object used only to run the CREATE TABLE statements.
    /// </summary>
    private tbA01_TABLES bllTables = new tbA01_TABLES();
    /// <summary>
    /// Holds the unit whose UNITNO is written into every DELETE and INSERT.
    /// </summary>
    private Model.tbA01_UNITDEF modelUnit = new Model.tbA01_UNITDEF();
    /// <summary>
    /// Fragment placed between "tb" and the month in every table name, e.g. tb + ZT + 201811 +
    /// _GZL.
    /// </summary>
    public string ZT = System.Configuration.ConfigurationManager.AppSettings["ZT"].ToString();
    /// <summary>
    /// Connection string for the server. It is placed in brackets before the table name so the Jet
    /// engine can write to the server tables.
    /// </summary>
    private string MSSQLCONN = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["MSSQL"].ToString();  //服务器
    /// <summary>
    /// Empty until btnUpload_Click fills it. createTable opens a connection with it, so that method
    /// depends on the click running first.
    /// </summary>
    private string msconnstring="";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Expects a tbA01_UNITDEF left in Session by the login step. If it is missing, modelUnit
        // is null and the UNITNO lookups in createTable throw, which that method's catch turns
        // into the error alert.
        modelUnit = (Model.tbA01_UNITDEF)(Session["userInfo"]);
    }
   
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (FileUploadAccess.HasFile)
        {
            // Each of the four settings is joined with ';', so each must already hold a complete
            // key=value piece of the SQLOLEDB connection string.
            msconnstring = "Provider=SQLOLEDB;" + System.Configuration.ConfigurationManager.AppSettings["DataSoure"].ToString() + ";";
            msconnstring += System.Configuration.ConfigurationManager.AppSettings["Initial"].ToString() + ";";
            msconnstring += System.Configuration.ConfigurationManager.AppSettings["UserID"].ToString() + ";";
            msconnstring += System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            getDTfromAccess();
        }
    }
    private void getDTfromAccess()
    {
        // Each upload overwrites the same zip under ~/up. The extracted dateoutput_temp.mdb is
        // likewise replaced each time.
        FileUploadAccess.SaveAs(Server.MapPath("~") + "\\up\\shuju.zip");
        // The success alert is written as soon as the file is saved, before extraction and import.
        // A later failure can add the error alert after it.
        Response.Write("<script>alert('上传数据成功')</script>");
        // The zip must contain dateoutput_temp.mdb, because the next lines open that exact path.
        YYHS.ClassZIP.UnzipFile(Server.MapPath("~") + "\\up\\shuju.zip",Server.MapPath("~") + "\\up\\");
        string filePath = Server.MapPath("~") + "\\up\\dateoutput_temp.mdb";
        string strConnString = "PROVIDER=Microsoft.Jet.OLEDB.4.0;DATA Source=" + filePath;

        OleDbConnection myConnection = new OleDbConnection(strConnString);
        myConnection.Open();
        OleDbDataAdapter myDataAdapter = new OleDbDataAdapter("SELECT * FROM tbsysmsg", myConnection);
        DataSet myDataset = new DataSet();
        // The whole tbsysmsg table is loaded into memory. createTable reads both the month range
        // and the workload values from this one DataTable.
        myDataAdapter.Fill(myDataset);
        myConnection.Close();
        createTable(myDataset);
    }
    private void createTable(DataSet myDataset)
    {
        try
        {
            // Takes the first matching row as the start month and the second as the end month.
            // Values are expected as yyyyMM.
            DataRow[] kjDateRow = myDataset.Tables[0].Select("MC in ('kjqfrom','kjqto')");
            // Parsing to int and back removes padding or leading zeros. A non-numeric value throws
            // into the catch below.
            string start = int.Parse(kjDateRow[0][1].ToString()).ToString();
            string end = kjDateRow[1][1].ToString();
            int splitCount = 0;
            if (start.Equals(end))
            {
                splitCount = 0;
            }
            else
            {
                // Months between start and end. For example, 201811 to 201902 gives (2019-2018)*12
                // + (2-11) = 3, so the loop runs four times: 201811, 201812, 201901, 201902.
                splitCount += (int.Parse(end.Substring(0, 4)) - int.Parse(start.Substring(0, 4))) * 12;
                splitCount += int.Parse(end.Substring(4)) - int.Parse(start.Substring(4));
            }
            string sql = "";
            string filePath = Server.MapPath("~")+"\\up\\dateoutput_temp.mdb";
            string strConnString = "PROVIDER=Microsoft.Jet.OLEDB.4.0;DATA Source=" + filePath;
            OleDbConnection myConnection = new OleDbConnection(strConnString);
            OleDbConnection msConnection = new OleDbConnection(msconnstring);
            // start itself moves forward one month at the end of each pass. The table names,
            // filters and parameters therefore all follow the current month.
            for (int i = 0; i <= splitCount; i++)
            {
                sql = "CREATE TABLE tb" + ZT + start + "_GZL(UnitNo varchar(50) ,MC varchar(50),SJ float,primary key(UnitNo,MC))";
                bllTables.CreateAccessTableControl(sql);//工作量
                sql = " CREATE TABLE tb" + ZT + start + "_XMSR(UnitNo varchar(50) ,xmbm varchar(50),xmlx varchar(50) ,sl float,je float,primary key(UnitNo,xmbm,xmlx))";
                bllTables.CreateAccessTableControl(sql);//项目收入
                sql = " CREATE TABLE tb" + ZT + start + "_XMCB(UnitNo varchar(50) ,xmbm varchar(50),fyys varchar(50) ,mzsx varchar(50),sj float,primary key(UnitNo,xmbm,fyys,mzsx))";
                bllTables.CreateAccessTableControl(sql);//项目成本
                sql = " CREATE TABLE tb" + ZT + start + "_BZCB(UnitNo varchar(50) ,xmbm varchar(50),fyys varchar(50),mzsx varchar(50),sj float,primary key (UnitNo,xmbm,fyys,mzsx))";
                bllTables.CreateAccessTableControl(sql);//病种成本
                sql = " CREATE TABLE tb" + ZT + start + "_YYFYZB(UnitNo varchar(50) ,fyys varchar(50),mzsx varchar(50) ,sj float,primary key(UnitNo,fyys,mzsx))";
                bllTables.CreateAccessTableControl(sql);//医院费用总表
                sql = " CREATE TABLE tb" + ZT + start + "_YYCBHZB(UnitNo varchar(50) ,fyys varchar(50),mzsx varchar(50) ,sj float,primary key(UnitNo,fyys,mzsx))";
                bllTables.CreateAccessTableControl(sql);//医院成本汇总表
                sql = " CREATE TABLE tb" + ZT + start + "_MZZYCB(UnitNo varchar(50) ,mzzy varchar(50),fyys varchar(50),mzsx varchar(50) ,sj float,primary key(UnitNo,fyys,mzsx))";
                bllTables.CreateAccessTableControl(sql);//门诊中药成本

                // Finds workload rows whose MC ends in "_" plus the current month, e.g.
                // abc_201811.
                DataRow[] sysmsgDT = myDataset.Tables[0].Select("MC like '%_" + start + "'");
                sql = "";
                // Clears this unit's previous rows in six of the tables so the copies below do not
                // meet existing keys. GZL rows are cleared per MC inside the loop.
                sql = sql + " DELETE FROM tb" + ZT + start + "_XMSR WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                sql = sql + " DELETE FROM tb" + ZT + start + "_XMCB WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                sql = sql + " DELETE FROM tb" + ZT + start + "_BZCB WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                sql = sql + " DELETE FROM tb" + ZT + start + "_YYFYZB WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                sql = sql + " DELETE FROM tb" + ZT + start + "_YYCBHZB WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                sql = sql + " DELETE FROM tb" + ZT + start + "_MZZYCB WHERE UnitNo = '" + modelUnit.UNITNO + "'";
                // All statements go to the server as one batch in a single ExecuteNonQuery call.
                OleDbCommand msCommand = new OleDbCommand();
                for (int j = 0; j < sysmsgDT.Length; j++)
                {
                    // Keeps the part of MC before the first '_', e.g. abc_201811 becomes abc, as
                    // the GZL key.
                    string mc = sysmsgDT[j][0].ToString().Substring(0, sysmsgDT[j][0].ToString().IndexOf('_'));
                    sql = sql + " DELETE FROM tb" + ZT + start + "_GZL WHERE MC = ? AND UnitNo = '" + modelUnit.UNITNO + "'";
                    // OleDb parameters are positional. Each row adds one value for the DELETE '?'
                    // and one for the INSERT '?', in the same order they appear in the text.
                    msCommand.Parameters.AddWithValue("@MC", mc);
                    sql = sql + " INSERT INTO tb" + ZT + start + "_GZL VALUES('" + modelUnit.UNITNO + "',?,'" + float.Parse(sysmsgDT[j][1].ToString()) + "')";
                    msCommand.Parameters.AddWithValue("@MC", mc);
                }
                msCommand.CommandText = sql;
                msCommand.Connection = msConnection;
                msConnection.Open();
                msCommand.ExecuteNonQuery();
                msConnection.Close();

                myConnection.Open();
                // Reads the month's rows from the local .mdb table and writes them into the
                // bracketed server table, stamping the current UnitNo on each row.
                sql = "INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_XMSR (UnitNo,xmbm,xmlx,sl,je) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,xmbm,xmlx,sl,je FROM tbxmsr WHERE kjq = ?";
                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                sql = " INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_XMCB (UnitNo,xmbm,fyys,mzsx,sj) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,xmbm,fyys,mzsx,sj FROM tbxmcb WHERE kjq = ?";

                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                sql = " INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_BZCB (UnitNo,xmbm,fyys,mzsx,sj) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,xmbm,fyys,mzsx,sj FROM tbbzcb WHERE kjq = ?";
                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                sql = " INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_YYFYZB (UnitNo,fyys,mzsx,sj) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,fyys,mzsx,sj FROM tbyyfyzb WHERE kjq = ?";
                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                sql = " INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_YYCBHZB (UnitNo,fyys,mzsx,sj) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,fyys,mzsx,sj FROM tbyycbhzb WHERE kjq = ?";
                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                sql = " INSERT INTO [" + MSSQLCONN + "].tb" + ZT + start + "_MZZYCB (UnitNo,mzzy,fyys,mzsx,sj) SELECT '" + modelUnit.UNITNO + "' AS UnitNo,mzzy,fyys,mzsx,sj FROM tbmzzycb WHERE kjq = ?";
                using (OleDbCommand myCommand = new OleDbCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@kjq", start);
                    myCommand.ExecuteNonQuery();
                }
                myConnection.Close();
                // Month rollover: 201812 becomes 201901, while other months just add one, e.g.
                // 201811 becomes 201812.
                if (int.Parse(start.Substring(4)) == 12)
                {
                    start = (int.Parse(start.Substring(0, 4)) + 1) + "01";
                }
                else
                {
                    start = (int.Parse(start) + 1) + "";
                }
            }
        }
        catch{
            // Any exception in the range, creation, delete or copy steps ends the import at that
            // point. The months already written stay in place.
            Response.Write("<script>alert('上传数据出错，请联系管理员')</script>");
        }
        
    }
    
    
}
