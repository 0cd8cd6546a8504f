/*
 * Runs end-to-end tests of the news site over HTTP. The Site fixture starts start.sh once for the
 * whole test class, with NEWS_DB set to a fresh database file. It waits until Default.aspx
 * answers, and on disposal it kills the process tree and deletes the file. Browser acts as one
 * user: it keeps a cookie session and posts each form back with the page's hidden ASP.NET fields.
 * The tests log in as admin and add uniquely named categories and articles through the admin
 * pages. They then check the results in the grids, on the home page, on ReadNews.aspx or, for
 * cascaded deletes, in the SQLite file itself.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

namespace NewsSystem.Tests;

// Starts the site as the README does (start.sh), on a new database file, for all the tests.
public sealed class Site : IDisposable
{
    /// <summary>
    /// The GUID keeps each run on its own file. The path reaches start.sh as NEWS_DB, and the
    /// category-delete test opens it directly.
    /// </summary>
    public readonly string Database = Path.Combine(Path.GetTempPath(), "news-test-" + Guid.NewGuid().ToString("N") + ".db");
    readonly Process process;

    public Site()
    {
        string root = AppContext.BaseDirectory;
        // Walks up from the test binaries' folder until one holds start.sh. Past the root,
        // GetDirectoryName returns null and Path.Combine throws.
        while (!File.Exists(Path.Combine(root, "start.sh")))
            root = Path.GetDirectoryName(root)!;
        var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["NEWS_DB"] = Database;
        process = Process.Start(start)!;
        // Both redirected streams are drained so the child cannot block on a full pipe; no handler
        // is attached, so the lines are discarded.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using var http = new HttpClient();
        // Polls up to 120 times, one second apart, which gives the site about two minutes to
        // start. Refused connections during startup are swallowed.
        for (int i = 0; i < 120; i++)
        {
            try
            {
                if (http.GetAsync(SiteTests.Base + "Default.aspx").GetAwaiter().GetResult().IsSuccessStatusCode)
                    return;
            }
            catch (HttpRequestException) { }
            Thread.Sleep(1000);
        }
        throw new TimeoutException("the site did not start");
    }

    public void Dispose()
    {
        // Killing the whole tree also ends the processes the script started, not just bash.
        process.Kill(true);
        File.Delete(Database);
    }
}

/// <summary>
/// Pairs a response body with the URL it was finally served from, so tests can see where redirects
/// ended and Post knows where to send the form.
/// </summary>
public record Page(string Html, Uri Url);

// A user's browser: keeps the session cookie, follows redirects, and posts a page's form back with
// its hidden fields (__VIEWSTATE, __EVENTVALIDATION, ...).
public class Browser
{
    /// <summary>
    /// Each Browser has its own cookie container, so an Admin() login and an anonymous Browser
    /// never share a session. Relative URLs resolve against Base, and HttpClientHandler follows
    /// redirects by default.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(SiteTests.Base) };

    public Page Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url));

    public Page Post(Page page, params (string Name, string Value)[] fields)
    {
        // Copies every hidden input whose name starts with two underscores and HTML-decodes its
        // value. The pattern expects the attributes in the order type, name, id, value, so markup
        // written otherwise contributes nothing.
        var form = Regex.Matches(page.Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // Fields passed in override same-named hidden fields or are added next to them.
        foreach (var field in fields)
            form[field.Name] = field.Value;
        // Posts to the address the page was served from, as a browser postback does.
        return Send(new HttpRequestMessage(HttpMethod.Post, page.Url) { Content = new FormUrlEncodedContent(form) });
    }

    Page Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        // After redirects, RequestMessage.RequestUri holds the final address, not the one
        // requested.
        return new Page(response.Content.ReadAsStringAsync().GetAwaiter().GetResult(), response.RequestMessage!.RequestUri!);
    }
}

public class SiteTests(Site site) : IClassFixture<Site>
{
    /// <summary>
    /// Must match the address the started site listens on; Site polls it to tell when startup has
    /// finished.
    /// </summary>
    public const string Base = "http://127.0.0.1:8080/";

    /// <summary>
    /// Appends six hex digits of a new GUID, so Unique("类") gives "类" plus something like "3f9a1c".
    /// Runs that share a database then never collide on names.
    /// </summary>
    static string Unique(string text) => text + Guid.NewGuid().ToString("N")[..6];

    static Browser Admin()
    {
        var admin = new Browser();
        // The login response is not checked here. If login failed, the admin pages redirect to
        // login.aspx and the later assertions fail.
        admin.Post(admin.Get("login.aspx"), ("tbx_name", "admin"), ("tbx_pwd", "admin"), ("Button1", "登录"));
        return admin;
    }

    // Adds a category on AdminClass.aspx and gives its id as the grid shows it.
    static string AddCategory(Browser admin, string name)
    {
        var page = admin.Post(admin.Get("AdminClass.aspx?Action=Add"), ("tbx_class", name), ("btn_value", "添加"));
        Assert.Contains("添加成功", page.Html);
        // The name goes into the pattern unescaped, which works because Unique names hold no regex
        // metacharacters. A missing row gives an empty string rather than throwing.
        return Regex.Match(page.Html, $"<td>(\\d+)</td><td>{name}</td>").Groups[1].Value;
    }

    // Adds an article on AddNews.aspx and gives its id as the grid shows it.
    static string AddArticle(Browser admin, string classId, string title, string? content = null)
    {
        var page = admin.Post(admin.Get("AddNews.aspx?Action=Add"),
            ("tbx_title", title), ("tbx_author", "张三"), ("tbx_content", content ?? "内容" + title), ("ddl_class", classId), ("btn_value", "添加"));
        Assert.Contains("添加成功", page.Html);
        return Regex.Match(page.Html, $"<td>(\\d+)</td><td>{title}</td>").Groups[1].Value;
    }

    // What the grid's delete link in the row showing text posts back.
    static (string, string)[] DeleteLink(Page grid, string text)
    {
        // Finds the row holding the text cell, then the first __doPostBack call with a Delete$n
        // argument before that row's </tr>. &#39; is the page's encoding of the quote marks.
        var link = Regex.Match(grid.Html, $"<td>{text}</td>(?:(?!</tr>).)*?__doPostBack\\(&#39;(\\w+)&#39;,&#39;(Delete\\$\\d+)&#39;\\)", RegexOptions.Singleline);
        Assert.True(link.Success, "no delete link for " + text);
        // These two event fields go in beside the hidden fields that Post copies, which makes the
        // server handle the postback as a click on that link.
        return [("__EVENTTARGET", link.Groups[1].Value), ("__EVENTARGUMENT", link.Groups[2].Value)];
    }

    // Another admin opens the grid on page, logs out and then clicks the delete link for text on the
    // page still open: that lands on login.aspx.
    static void DeleteAfterLogoutGoesToLogin(string page, string text)
    {
        var stale = Admin();
        var grid = stale.Get(page + "?Action=Add");
        stale.Get(page + "?Action=Logout");
        // The stale page still carries its view state, but the session has ended, so the postback
        // must land on login.aspx. The callers then check that the row is still in the grid.
        Assert.Equal("/login.aspx", stale.Post(grid, DeleteLink(grid, text)).Url.AbsolutePath);
    }

    [Fact]
    public void HomePageListsTheCategoriesAndTheArticlesOfOne()
    {
        var admin = Admin();
        string name = Unique("国内"), title = Unique("首页新闻");
        string id = AddCategory(admin, name);
        AddArticle(admin, id, title);
        // A fresh Browser has no session, which shows the home page needs no login.
        var home = new Browser().Get("Default.aspx?ID=" + id);
        Assert.Contains($"<a href='Default.aspx?ID={id}'>{name}</a>", home.Html);
        Assert.Matches($"<a href='ReadNews.aspx\\?id=\\d+'>{title}</a>", home.Html);
        Assert.Contains("版权所有", home.Html);
    }

    [Fact]
    public void ReadingAnArticleShowsItAndCountsEachRead()
    {
        var admin = Admin();
        string title = Unique("阅读");
        string newsId = AddArticle(admin, AddCategory(admin, Unique("类")), title);
        var reader = new Browser();
        // The article is new, so this first anonymous read shows 1 and the second read shows 2.
        Assert.Contains("阅读：1次", reader.Get("ReadNews.aspx?id=" + newsId).Html);
        var page = reader.Get("ReadNews.aspx?id=" + newsId);
        Assert.Contains(title, page.Html);
        Assert.Contains("内容" + title, page.Html);
        // Author, date and read count run together in the text, with the date shown as day or
        // month, slash, four-digit year and time.
        Assert.Matches(@"作者：张三时间：\d+/\d+/\d{4} \d+:\d+:\d+阅读：2次", page.Html);
    }

    [Fact]
    public void LoginTakesTheAdminToAddNewsAndAsksForEmptyFields()
    {
        var browser = new Browser();
        var login = browser.Get("login.aspx");
        // The same login page is posted twice. The first post leaves the user name empty and must
        // show the prompt; the second must redirect to AddNews.aspx.
        Assert.Contains("请输入用户名或密码！", browser.Post(login, ("tbx_name", ""), ("tbx_pwd", "admin"), ("Button1", "登录")).Html);
        var page = browser.Post(login, ("tbx_name", "admin"), ("tbx_pwd", "admin"), ("Button1", "登录"));
        Assert.Equal("/AddNews.aspx?Action=Add", page.Url.PathAndQuery);
    }

    [Theory]
    [InlineData("AddNews.aspx?Action=Add")]
    [InlineData("AdminClass.aspx?Action=Add")]
    public void AdminPagesSendAVisitorWhoHasNotLoggedInToLogin(string url)
    {
        Assert.Equal("/login.aspx", new Browser().Get(url).Url.AbsolutePath);
    }

    [Fact]
    public void AddingAnArticleShowsItInTheGridAndOnTheHomePage()
    {
        var admin = Admin();
        // "正文" repeated 150 times is 300 characters, and the 8-character title brings the body to
        // 308. ReadNews must then show all of it.
        string name = Unique("类"), title = Unique("新增"), content = string.Concat(Enumerable.Repeat("正文", 150)) + title;
        string id = AddCategory(admin, name);
        string newsId = AddArticle(admin, id, title, content);
        Assert.Contains($"<td>{title}</td><td>{name}</td>", admin.Get("AddNews.aspx?Action=Add").Html);
        Assert.Contains(title, new Browser().Get("Default.aspx?ID=" + id).Html);
        // The whole body is stored, however long.
        Assert.Contains(content, new Browser().Get("ReadNews.aspx?id=" + newsId).Html);
    }

    [Fact]
    public void EditingAnArticleOpensItFilledInAndStoresTheChange()
    {
        var admin = Admin();
        string first = AddCategory(admin, Unique("类")), second = AddCategory(admin, Unique("类"));
        // "新内容" repeated 100 times is 300 characters, plus the 9-character changed title, making
        // 309.
        string title = Unique("编辑前"), changed = Unique("编辑后"), content = string.Concat(Enumerable.Repeat("新内容", 100)) + changed;
        string newsId = AddArticle(admin, second, title);
        var form = admin.Get($"AddNews.aspx?Action=Edit&id={newsId}");
        Assert.Contains($"value=\"{title}\"", form.Html);
        // The edit form must preselect the article's current category, the second one.
        Assert.Contains($"<option selected=\"selected\" value=\"{second}\">", form.Html);
        var page = admin.Post(form, ("tbx_title", changed), ("tbx_author", "李四"), ("tbx_content", content), ("ddl_class", first), ("btn_value", "编辑"));
        Assert.Contains("编辑成功", page.Html);
        var read = new Browser().Get("ReadNews.aspx?id=" + newsId).Html;
        Assert.Contains("作者：李四", read);
        Assert.Contains(content, read);
        // After the edit, the article is filed under the first category and shows up on that
        // category's page.
        Assert.Contains(changed, new Browser().Get("Default.aspx?ID=" + first).Html);
    }

    [Fact]
    public void DeletingAnArticleFromTheGrid()
    {
        var admin = Admin();
        string title = Unique("删除");
        AddArticle(admin, AddCategory(admin, Unique("类")), title);
        // Once the admin has logged out, the page still open in the browser deletes nothing.
        DeleteAfterLogoutGoesToLogin("AddNews.aspx", title);
        // The stale postback must not have deleted anything, so the title is still in the grid.
        var grid = admin.Get("AddNews.aspx?Action=Add");
        Assert.Contains(title, grid.Html);
        var page = admin.Post(grid, DeleteLink(grid, title));
        Assert.Contains("删除成功", page.Html);
        Assert.DoesNotContain(title, page.Html);
    }

    [Fact]
    public void ListingTheArticlesOfOneCategory()
    {
        var admin = Admin();
        string a = AddCategory(admin, Unique("甲类")), b = AddCategory(admin, Unique("乙类"));
        string inA = Unique("甲"), inB = Unique("乙");
        AddArticle(admin, a, inA);
        AddArticle(admin, b, inB);
        // The classid parameter narrows the grid to one category's articles.
        var page = admin.Get("AddNews.aspx?Action=Add&classid=" + a);
        // The filtered page links back to its own address.
        Assert.Contains($"'AddNews.aspx?Action=Add&classid={a}'", page.Html);
        Assert.Contains(inA, page.Html);
        Assert.DoesNotContain(inB, page.Html);
    }

    [Fact]
    public void LoggingOutEndsTheSession()
    {
        var admin = Admin();
        // Logging out sends the user to the home page, and the admin page after that sends them to
        // login.
        Assert.Equal("/Default.aspx", admin.Get("AddNews.aspx?Action=Logout").Url.AbsolutePath);
        Assert.Equal("/login.aspx", admin.Get("AddNews.aspx?Action=Add").Url.AbsolutePath);
    }

    [Fact]
    public void AddingACategoryShowsItInTheGridAndTheMenu()
    {
        string name = Unique("新类别");
        string id = AddCategory(Admin(), name);
        // An empty id means the grid row for the new name was not found.
        Assert.NotEmpty(id);
        Assert.Contains($"<a href='Default.aspx?ID={id}'>{name}</a>", new Browser().Get("Default.aspx").Html);
    }

    [Fact]
    public void EditingACategoryOpensItFilledInAndRenamesIt()
    {
        var admin = Admin();
        string name = Unique("旧名"), renamed = Unique("新名");
        string id = AddCategory(admin, name);
        var form = admin.Get($"AdminClass.aspx?Action=Edit&id={id}");
        Assert.Contains($"value=\"{name}\"", form.Html);
        var page = admin.Post(form, ("tbx_class", renamed), ("btn_value", "编辑"));
        Assert.Contains("编辑成功", page.Html);
        // The row keeps its id and now shows the new name.
        Assert.Contains($"<td>{id}</td><td>{renamed}</td>", page.Html);
    }

    [Fact]
    public void DeletingACategoryDeletesItsArticles()
    {
        var admin = Admin();
        string name = Unique("待删类"), title = Unique("随类删除");
        AddArticle(admin, AddCategory(admin, name), title);
        DeleteAfterLogoutGoesToLogin("AdminClass.aspx", name);
        var grid = admin.Get("AdminClass.aspx?Action=Add");
        Assert.Contains(name, grid.Html);
        var page = admin.Post(grid, DeleteLink(grid, name));
        Assert.Contains("删除成功", page.Html);
        Assert.DoesNotContain(name, page.Html);
        // The joined lists hide an article whose category is gone, so look in the database itself.
        using var db = new SqliteConnection("Data Source=" + site.Database);
        db.Open();
        using var count = db.CreateCommand();
        // $title is a SQLite named parameter. COUNT(*) comes back from Microsoft.Data.Sqlite as a
        // 64-bit integer, hence 0L.
        count.CommandText = "SELECT COUNT(*) FROM News WHERE Title = $title";
        count.Parameters.AddWithValue("$title", title);
        Assert.Equal(0L, count.ExecuteScalar());
    }
}
