/*
 * Checks Login.aspx and the session around it. A username query answers with the unit name or err.
 * A correct login redirects to Index.aspx and a wrong password gives an alert. Reset empties the
 * fields without a redirect, and the frame pages need a session that exit clears.
 */
using Xunit;

// 登录、框架页、退出
public class LoginTests
{
    [Fact]
    public void UserNameAnswersUnitNameOrErr()
    {
        Site site = new Site();
        Assert.StartsWith("第一分院", site.Get("Login.aspx?username=1001"));
        Assert.StartsWith("err", site.Get("Login.aspx?username=99"));
    }

    [Fact]
    public void LoginGoesToIndexAndWrongPasswordIsRefused()
    {
        Site site = new Site();
        site.Login("10");
        Assert.Equal("/Index.aspx", site.Response.Headers.Location.OriginalString);
        Assert.Contains("alert('密码错误')", new Site().Login("10", "654321"));
    }

    [Fact]
    public void ResetEmptiesBothFields()
    {
        Site site = new Site();
        site.Get("Login.aspx");
        // IBtnReset.x and IBtnReset.y post a click on the reset image button.
        string html = site.Post("Login.aspx", ("tb_UserName", "10"), ("tb_PassWord", "123456"), ("IBtnReset.x", "1"), ("IBtnReset.y", "1"));
        Assert.Contains("<input type=\"text\" name=\"tb_UserName\" id=\"tb_UserName\"", html);
        Assert.DoesNotContain("value=\"10\"", html);
        // No Location header means the reset stayed on the page.
        Assert.Null(site.Response.Headers.Location);
    }

    [Fact]
    public void FramesNeedLoginAndExitClearsSession()
    {
        Site site = new Site();
        Assert.Contains("top.location.href= 'Login.aspx", site.Get("center.aspx"));
        site.Login("10");
        string index = site.Get("Index.aspx");
        Assert.Contains("src=\"top.aspx\"", index);
        Assert.Contains("name=\"mainFrame\" src=\"center.aspx\"", index);
        string center = site.Get("center.aspx");
        Assert.Contains("src=\"ReportLisat.aspx\"", center);
        Assert.Contains("name=\"contentIfr\"", center);
        Assert.DoesNotContain("Login.aspx", center);
        site.Get("top.aspx");
        // After exit, center.aspx sends the same session back to Login.aspx.
        site.Post("top.aspx", ("ImageBtn_Exit.x", "1"), ("ImageBtn_Exit.y", "1"));
        Assert.Contains("top.location.href= 'Login.aspx", site.Get("center.aspx"));
    }
}
