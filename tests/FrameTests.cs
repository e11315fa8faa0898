/*
 * Drives the framed pages through Site requests: the report trees, the unit tree, month stepping
 * in top.aspx, the password change, and the item picker with DoSubmit.aspx. Several steps rely on
 * session state left by earlier requests. For example, a unit choice or month switch only reloads
 * the content frame once a report has been opened in Default.aspx.
 */
using System.Text.RegularExpressions;
using Xunit;

// 框架中的页面：报表树、单位树、上月下月、修改密码、查询种类、DoSubmit
public class FrameTests
{
    [Fact]
    public void ReportTreesLinkReportsAndSetMonth()
    {
        // Without a login the page answers with a script that sends the top window to Login.aspx.
        Assert.Contains("top.location.href= 'Login.aspx", new Site().Get("ReportLisat.aspx"));
        Site site = new Site();
        site.Login("10");
        string html = site.Get("ReportLisat.aspx");
        Assert.Contains("统计月：" + Site.Month, html);
        foreach (string text in new[] { "会计报表", "管理报表", "查询报表", "资产负债表", "成本分析表",
            "href=\"Default.aspx?No=102&amp;&amp;Type=KJ\" target=\"contentIfr\"", "Default.aspx?No=201&amp;&amp;Type=GL",
            "Default.aspx?No=301&amp;&amp;Type=CX&amp;&amp;CXTJ=项目名称", "Default.aspx?No=302&amp;&amp;Type=CX\"" })
        {
            Assert.Contains(text, html);
        }
    }

    [Fact]
    public void UnitTreeChoosesSubUnitAfterReport()
    {
        Site site = new Site();
        site.Login("10");
        Assert.Contains("I3", site.Get("center.aspx"));
        string tree = site.Get("ReportRight.aspx");
        Assert.Matches("集团总院.*1001第一分院.*100101第一分院门诊部.*1002第二分院", tree.Replace("\n", ""));
        // The postback argument of the 1001 node is read from the rendered link rather than
        // written out.
        string choose = Regex.Match(tree, "__doPostBack\\(&#39;tvUnit&#39;,&#39;([^&]*)&#39;\\)\" [^>]*>1001第一分院").Groups[1].Value;
        // Before any report is opened, choosing a unit does not reload the content frame. After
        // Default.aspx has been opened, the same choice reloads it with that report.
        Assert.DoesNotContain("contentIfr", site.Post("ReportRight.aspx", ("__EVENTTARGET", "tvUnit"), ("__EVENTARGUMENT", choose)));
        site.Get("ReportLisat.aspx");
        site.Get("Default.aspx?No=101&&Type=KJ");
        site.Get("ReportRight.aspx");
        Assert.Contains("window.parent.contentIfr.location.href='Default.aspx?No=101&&Type=KJ'",
            site.Post("ReportRight.aspx", ("__EVENTTARGET", "tvUnit"), ("__EVENTARGUMENT", choose)));
        Assert.DoesNotContain("I3", Site.Open("20", "Default.aspx").Get("center.aspx"));
    }

    [Fact]
    public void MonthSwitchMovesAcrossYears()
    {
        Site site = new Site();
        site.Login("10");
        site.Get("top.aspx");
        // Stepping the month before a report type is chosen only gives the alert.
        Assert.Contains("alert('请在左侧导航选择报表类型')", site.Post("top.aspx", ("btn_nextMonth", "下月")));
        site.Get("ReportLisat.aspx");
        site.Get("Default.aspx?No=101&&Type=KJ");
        DateTime month = DateTime.Now;
        // Steps forward from the current month until January, so the last step crosses a year end,
        // e.g. 202612 to 202701. Every step must redirect the content frame to the open report.
        do
        {
            month = month.AddMonths(1);
            string html = site.Post("top.aspx", ("btn_nextMonth", "下月"));
            Assert.Contains("医院集团月报 " + month.ToString("yyyyMM"), html);
            Assert.Contains("contentIfr.location.href='Default.aspx?No=101&&Type=KJ'", html);
        } while (month.Month != 1);
        // From January, last month goes back to December of the year before.
        Assert.Contains("医院集团月报 " + month.AddMonths(-1).ToString("yyyyMM"), site.Post("top.aspx", ("btn_lastMonth", "上月")));
        Assert.Contains("top.location.href= 'UpdatePas.aspx", site.Post("top.aspx", ("ImageBtn_userInfo.x", "1"), ("ImageBtn_userInfo.y", "1")));
    }

    [Fact]
    public void PasswordChangeChecksFieldsAndTakesEffect()
    {
        Site site = new Site();
        site.Get("UpdatePas.aspx");
        Assert.Contains("top.location.href= 'Login.aspx", site.Post("UpdatePas.aspx", ("btn_updatePws", "修改密码")));
        site.Login("20");
        site.Get("UpdatePas.aspx");
        // Each call posts the old password and the new one twice to the same page.
        string Change(string old, string one, string two) => site.Post("UpdatePas.aspx",
            ("txt_OldPws", old), ("txt_NewPwsOne", one), ("txt_NewPwsTwo", two), ("btn_updatePws", "修改密码"));
        Assert.Contains("alert('请输入密码')", Change("123456", "", "abc"));
        Assert.Contains("alert('两次新密码不一致，请重新输入')", Change("123456", "abc", "abd"));
        Assert.Contains("alert('原密码错误，请重新输入')", Change("111111", "abc", "abc"));
        Assert.Contains("alert('修改密码成功，请重新登录')", Change("123456", "abc", "abc"));
        // After the change the old password is refused and abc logs in.
        Assert.Contains("alert('密码错误')", new Site().Login("20"));
        Site again = new Site();
        again.Login("20", "abc");
        Assert.Equal("/Index.aspx", again.Response.Headers.Location.OriginalString);
    }

    [Fact]
    public void SelectItemListsItemsAndDoSubmitEchoes()
    {
        Site site = new Site();
        Assert.Matches("查询种类.*门诊收入.*住院收入.*药品收入", site.Get("SelectItem.aspx").Replace("\n", ""));
        Assert.Single(Regex.Matches(site.Post("SelectItem.aspx", ("__EVENTTARGET", "TreeView1"), ("__EVENTARGUMENT", "sel|0_0")), "门诊收入"));
        // DoSubmit.aspx echoes txtRes back HTML-encoded, with ⊥ still between the cells.
        Assert.Equal("B3,120⊥C4,7.5&lt;8", site.Post("DoSubmit.aspx", ("txtRes", "B3,120⊥C4,7.5<8")));
    }
}
