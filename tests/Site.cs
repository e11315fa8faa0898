/*
 * A test helper that drives a web app at a fixed local address over HTTP, keeping cookies and
 * leaving redirects unfollowed. Each Get or Post stores the reply in Response and records that
 * page's hidden inputs by path, so a later Post to the same path sends them back. Open chains
 * login, the report list and a report. Sql queries the database through the mysql client. Tests in
 * this assembly run one at a time.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// 测试用的浏览器：保存 Cookie，把每页的隐藏字段（__VIEWSTATE、__EVENTVALIDATION…）带进该页的回发
public class Site
{
    /// <summary>
    /// Six digits, year then month.
    /// </summary>
    public static readonly string Month = DateTime.Now.ToString("yyyyMM");
    public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "../../../data/");
    /// <summary>
    /// Redirects stay unfollowed, so a redirect reply remains in Response for tests to inspect.
    /// </summary>
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };
    private readonly Dictionary<string, Dictionary<string, string>> hidden = new Dictionary<string, Dictionary<string, string>>();
    public HttpResponseMessage Response;

    public string Get(string path)
    {
        Response = client.GetAsync(path).Result;
        return Read(path);
    }

    // 字段值为 string，或上传文件 (文件名, 内容)
    public string Post(string path, params (string Name, object Value)[] fields)
    {
        MultipartFormDataContent form = new MultipartFormDataContent();
        // Starts from hidden fields captured on the last read of this exact path, or none. Caller
        // fields then overwrite them.
        Dictionary<string, object> values = hidden.GetValueOrDefault(path, new Dictionary<string, string>()).ToDictionary(h => h.Key, h => (object)h.Value);
        foreach ((string name, object value) in fields)
        {
            values[name] = value;
        }
        foreach (KeyValuePair<string, object> v in values)
        {
            // Any value that is not a (string, byte[]) tuple is cast to string, so other types
            // throw.
            if (v.Value is ValueTuple<string, byte[]> file)
            {
                form.Add(new ByteArrayContent(file.Item2), v.Key, file.Item1);
            }
            else
            {
                form.Add(new StringContent((string)v.Value), v.Key);
            }
        }
        Response = client.PostAsync(path, form).Result;
        return Read(path);
    }

    private string Read(string path)
    {
        string html = Response.Content.ReadAsStringAsync().Result;
        // Matches only inputs whose attributes appear in the order type, name, id, value. Values
        // are HTML-decoded to post back as raw text. Duplicate names make ToDictionary throw.
        hidden[path] = Regex.Matches(html, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        return html;
    }

    public string Login(string unitNo, string password = "123456")
    {
        Get("Login.aspx");
        // The .x/.y coordinates mark a click on the image button.
        return Post("Login.aspx", ("tb_UserName", unitNo), ("tb_PassWord", password), ("IBtnLogin.x", "1"), ("IBtnLogin.y", "1"));
    }

    // 登录后打开一张报表（ReportLisat.aspx 先设好统计月）
    public static Site Open(string unitNo, string report)
    {
        Site site = new Site();
        site.Login(unitNo);
        site.Get("ReportLisat.aspx");
        site.Get(report);
        return site;
    }

    // 经 mysql 客户端查询 yybb
    public static string Sql(string sql)
    {
        // -N drops column headers and -B prints tab-separated rows from database yybb.
        Process p = Process.Start(new ProcessStartInfo("mysql", new[] { "-N", "-B", "yybb", "-e", sql }) { RedirectStandardOutput = true });
        // Output is read fully before WaitForExit, so a full pipe cannot stall the child.
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }
}
