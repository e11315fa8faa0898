/*
 * Posts a zip to updataAccess.aspx as unit 1001 and checks that its rows for months 202611 and
 * 202612 land in the per-month tables. A second upload of the same zip must leave the counts
 * unchanged, and a bad zip must give the error alert.
 */
using Xunit;

// Access 数据上传 updataAccess.aspx
public class AccessTests
{
    private static string Upload(Site site, string zip)
    {
        site.Get("updataAccess.aspx");
        return site.Post("updataAccess.aspx", ("FileUploadAccess", ("shuju.zip", File.ReadAllBytes(Site.Data + zip))), ("btnUpload", "上传"));
    }

    private static string Rows()
    {
        string counts = "";
        foreach (string month in new[] { "202611", "202612" })
        {
            foreach (string table in new[] { "GZL", "XMSR", "XMCB", "BZCB", "YYFYZB", "YYCBHZB", "MZZYCB" })
            {
                // Rows gives one count per month and table in this order, so the single 0 in the
                // expected string is the 202612 GZL table.
                counts += Site.Sql("SELECT COUNT(*) FROM tb001" + month + "_" + table + " WHERE UnitNo = '1001'") + " ";
            }
        }
        return counts;
    }

    [Fact]
    public void UploadImportsEachMonthOnce()
    {
        Site site = new Site();
        site.Login("1001");
        Assert.DoesNotContain("上传数据出错", Upload(site, "shuju.zip"));
        Assert.Equal("2 2 2 2 2 2 2 0 2 2 2 2 2 2 ", Rows());
        Assert.Equal("mzrc\t120\nzyrc\t30", Site.Sql("SELECT MC, SJ FROM tb001202611_GZL WHERE UnitNo = '1001' ORDER BY MC"));
        Assert.Equal("x1\tx1\t2.5\t2.5", Site.Sql("SELECT xmbm, xmlx, sl, je FROM tb001202612_XMSR WHERE UnitNo = '1001' AND xmbm = 'x1'"));
        Upload(site, "shuju.zip");
        Assert.Equal("2 2 2 2 2 2 2 0 2 2 2 2 2 2 ", Rows());
        Assert.Contains("alert('上传数据出错，请联系管理员')", Upload(site, "bad.zip"));
    }
}
