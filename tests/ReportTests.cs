/*
 * Exercises Default.aspx for each report type against the month table named in Table. KJ shows 查询
 * and 提交, GL shows 计算, and CX adds a condition field when CXTJ is given. Several tests first post
 * btnAddDate through OpenWithMonth so the month table exists. They then insert rows straight
 * through Site.Sql and reopen the report to see them as Spreadsheet.ActiveSheet script lines.
 */
using Xunit;

// 报表页 Default.aspx：打开、添加月份、提交、Excel 与文本上传、计算、查询条件、下级单位
public class ReportTests
{
    /// <summary>
    /// Matches the table that adding a month creates, e.g. tb001203001_Data for 203001.
    /// </summary>
    private static readonly string Table = "tb001" + Site.Month + "_Data";

    // 打开报表并添加当月的数据表
    private static Site OpenWithMonth(string unitNo, string report)
    {
        Site site = Site.Open(unitNo, report);
        // Adding the month creates its table when missing, so tests can insert rows before opening
        // the report again.
        site.Post(report, ("txtAddDate", Site.Month), ("btnAddDate", "添加日期"));
        return site;
    }

    [Fact]
    public void OpenShowsStoredCellsAndLocksNoDataCells()
    {
        OpenWithMonth("1002", "Default.aspx?No=102&&Type=KJ");
        Site.Sql("INSERT INTO " + Table + " VALUES ('1002', '102', 'D', 5, '42')");
        Site site = Site.Open("1002", "Default.aspx?No=102&&Type=KJ");
        string html = site.Get("Default.aspx?No=102&&Type=KJ");
        Assert.Contains("value=\"查询\"", html);
        Assert.Contains("value=\"提交\"", html);
        Assert.DoesNotContain("value=\"计算\"", html);
        Assert.Contains("<option selected=\"selected\" value=\"" + Site.Month + "\">", html);
        Assert.Contains("Spreadsheet.ActiveSheet.Range('D5').Value = '42';", html);
        // A1 must come out locked on report 102.
        Assert.Contains("Spreadsheet.ActiveSheet.Range('A1').Locked = true;", html);
        Assert.Contains("收入费用表", site.Get("102.xml"));
        Assert.Contains("top.location.href= 'Login.aspx", new Site().Get("Default.aspx?No=102&&Type=KJ"));
    }

    [Fact]
    public void AddMonthCreatesTableOrRejectsFormat()
    {
        Site site = Site.Open("10", "Default.aspx?No=102&&Type=KJ");
        string html = site.Post("Default.aspx?No=102&&Type=KJ", ("txtAddDate", "203001"), ("btnAddDate", "添加日期"));
        Assert.Contains("alert('添加日期成功')", html);
        Assert.Contains("value=\"203001\"", html);
        Assert.Equal("tb001203001_Data", Site.Sql("SHOW TABLES LIKE 'tb001203001_Data'"));
        // A date such as 2026-1 is refused with an alert.
        Assert.Contains("alert('请输入正确的日期格式')", site.Post("Default.aspx?No=102&&Type=KJ", ("txtAddDate", "2026-1"), ("btnAddDate", "添加日期")));
    }

    [Fact]
    public void SubmitStoresCellsAndQueryShowsThem()
    {
        const string report = "Default.aspx?No=101&&Type=KJ";
        Site site = OpenWithMonth("10", report);
        string html = site.Post(report, ("SelectData", Site.Month), ("txtRes", "B3,100⊥B3,120⊥C4,7.5⊥D5,it's"), ("btnAddData", "提交"));
        Assert.Contains("alert('提交报表成功')", html);
        Assert.Contains("Range('C4').Value = '7.5';", html);
        Assert.Contains("Range('D5').Value = 'it\\u0027s';", html);
        // Site.Sql returns columns separated by tabs and rows by newlines.
        Assert.Equal("B\t3\t120\nC\t4\t7.5\nD\t5\tit's", Site.Sql("SELECT Col, Row, Data FROM " + Table + " WHERE UnitNo = '10' AND NO = '101' ORDER BY Col"));
        html = site.Post(report, ("SelectData", Site.Month), ("btnOpen", "查询"));
        Assert.Contains("Range('B3').Value = '120';", html);
        Assert.Contains("Range('C4').Value = '7.5';", html);
        Assert.Contains("Range('D5').Value = 'it\\u0027s';", html);
        // An empty txtRes gives this alert instead of the success message.
        Assert.Contains("alert('请输入有效数据')", site.Post(report, ("SelectData", Site.Month), ("txtRes", ""), ("btnAddData", "提交")));
    }

    [Fact]
    public void ExcelUploadFillsFromStartIndexToLastRow()
    {
        const string report = "Default.aspx?No=101&&Type=KJ";
        Site site = Site.Open("10", report);
        (string, byte[]) xls = ("b.xls", File.ReadAllBytes(Site.Data + "b.xls"));
        // With start cell B2 the sheet's values are expected at Cells(2,2) through Cells(4,3), and
        // nothing at Cells(3,3).
        string html = site.Post(report, ("FileUploadExcel", xls), ("txtstartIndex", "B2"), ("btnUpSubmit", "Excel上传"));
        foreach (string cell in new[] { "(2,2).Value = '22'", "(2,3).Value = '23'", "(3,2).Value = '32'", "(4,2).Value = '42'", "(4,3).Value = '43'" })
        {
            Assert.Contains("Spreadsheet.ActiveSheet.Cells" + cell, html);
        }
        Assert.DoesNotContain("Cells(3,3)", html);
        // An empty start index is accepted, and the values still come out, including Cells(1,4).
        html = site.Post(report, ("FileUploadExcel", xls), ("txtstartIndex", ""), ("btnUpSubmit", "Excel上传"));
        Assert.Contains("Spreadsheet.ActiveSheet.Cells(2,2).Value = '22'", html);
        Assert.Contains("Spreadsheet.ActiveSheet.Cells(1,4).Value = 'it\\u0027s'", html);
    }

    [Fact]
    public void TextUploadPutsLinesInColumns()
    {
        const string report = "Default.aspx?No=101&&Type=KJ";
        Site site = Site.Open("10", report);
        // Expected: the fifth to seventh fields of a line land in Cells(2..4, row), the $$$ line
        // is passed over, Cells(3,3) stays unset, and no 9 from the line after the dashes appears.
        byte[] text = System.Text.Encoding.ASCII.GetBytes("a,b,c,d,1,2,3\n$$$ skip\nx,y,z,w,4,5,it's\n\n" + new string('-', 40) + "\nq,q,q,q,9,9,9\n");
        string html = site.Post(report, ("FileUploadExcel", ("t.txt", text)), ("txtstartIndex", "B2"), ("btnTextUpSubmit", "文本上传"));
        foreach (string cell in new[] { "(2,2).Value = '1'", "(3,2).Value = '2'", "(4,2).Value = '3'", "(2,3).Value = '4'", "(4,3).Value = 'it\\u0027s'" })
        {
            Assert.Contains("Spreadsheet.ActiveSheet.Cells" + cell, html);
        }
        Assert.DoesNotContain("Cells(3,3)", html);
        Assert.DoesNotContain("'9'", html);
    }

    [Fact]
    public void ManagementAndQueryReports()
    {
        OpenWithMonth("10", "Default.aspx?No=201&&Type=GL");
        Site.Sql("INSERT INTO " + Table + " VALUES ('10', '201', 'E', 8, '3.5')");
        Site site = Site.Open("10", "Default.aspx?No=201&&Type=GL");
        string html = site.Get("Default.aspx?No=201&&Type=GL");
        // GL shows 计算 instead of 查询 and 提交, and pressing it brings back the stored E8 cell.
        Assert.Contains("value=\"计算\"", html);
        Assert.DoesNotContain("value=\"查询\"", html);
        Assert.DoesNotContain("value=\"提交\"", html);
        Assert.Contains("Range('E8').Value = '3.5';", site.Post("Default.aspx?No=201&&Type=GL", ("SelectData", Site.Month), ("btnCal", "计算")));
        html = site.Get("Default.aspx?No=301&&Type=CX&&CXTJ=项目名称");
        Assert.Contains("<span id=\"lbCXTJ\">项目名称</span>", html);
        Assert.Contains("id=\"txt_CXTY\"", html);
        Assert.Contains("window.open(&#39;SelectItem.aspx&#39;)", html);
        // Without CXTJ in the query string no condition label is rendered.
        Assert.DoesNotContain("lbCXTJ", site.Get("Default.aspx?No=302&&Type=CX"));
    }

    [Fact]
    public void SubUnitChosenInUnitTree()
    {
        const string report = "Default.aspx?No=101&&Type=KJ";
        OpenWithMonth("10", report);
        Site.Sql("INSERT INTO " + Table + " VALUES ('1001', '101', 'E', 6, '77')");
        Site site = Site.Open("10", report);
        site.Get("ReportRight.aspx");
        // sel|0_0 selects the first child of the root, unit 1001, so the report then shows and
        // stores that unit's cells instead of unit 10's.
        site.Post("ReportRight.aspx", ("__EVENTTARGET", "tvUnit"), ("__EVENTARGUMENT", "sel|0_0"));
        Assert.Contains("Range('E6').Value = '77';", site.Get(report));
        site.Post(report, ("SelectData", Site.Month), ("txtRes", "F7,88"), ("btnAddData", "提交"));
        Assert.Equal("88", Site.Sql("SELECT Data FROM " + Table + " WHERE UnitNo = '1001' AND Col = 'F'"));
    }
}
