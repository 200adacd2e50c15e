// Drives the site that ./start runs; each test signs in through the stand-in as a user of its own.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

public class OrderMessagesTests
{
    /// <summary>
    /// Prefix of the user control's posted field names; ReportGrid, btnCSV, txtEmail and btnEmail
    /// are appended to it.
    /// </summary>
    const string Grid = "FTReportGridUC1$";
    /// <summary>
    /// Root climbs four folders from the test binary to the repository; Log is the file that
    /// ErrorLog appends to.
    /// </summary>
    static readonly string Root = AppContext.BaseDirectory + "../../../../", Log = Root + "src/App_Data/ErrorLog.txt";

    static void Sql(string sql, params object[] values)
    {
        using var con = new SqliteConnection("Data Source=" + Root + "src/App_Data/OM.db");
        con.Open();
        var cmd = new SqliteCommand(sql, con);
        // Placeholders are numbered by position: $0 takes values[0], $1 takes values[1], and so
        // on.
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("$" + i, values[i]);
        cmd.ExecuteNonQuery();
    }

    // The smaller i, the newer the message.
    static void Add(string user, int i) =>
        Sql("INSERT INTO OrderMessages (UserCode, UserId, MessageTime, Message) VALUES ($0, 7, $1, $2)", user, $"2026-12-{31 - i:00}", $"{user}-{i}-%^%");

    static HttpClient SignIn(int messages, out string user, string agent = "X11")
    {
        // A fresh GUID for each sign-in keeps each test's rows apart in the shared database.
        user = Guid.NewGuid().ToString("N");
        for (int i = 1; i <= messages; i++) Add(user, i);
        var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        // The default X11 contains none of Mobi, iPad, Tablet or Android, so the site treats the
        // client as a desktop.
        client.DefaultRequestHeaders.Add("User-Agent", agent);
        // The login response sets the session cookie, and the client's default cookie handling
        // sends it with later requests.
        client.GetStringAsync("stubs/Login.aspx?UserId=7&UserCode=" + user).Wait();
        return client;
    }

    static string Get(HttpClient client, string query = "") => client.GetStringAsync("OrderMessages.aspx" + query).Result;

    static HttpContent Post(HttpClient client, string page, params (string, string)[] fields)
    {
        // Copies the hidden ASP.NET fields, such as __VIEWSTATE and __EVENTVALIDATION, from the
        // page so that the server accepts the postback; the given fields then override or add
        // entries.
        var form = Regex.Matches(page, "name=\"(__\\w+)\" id=\"\\w+\" value=\"(.*?)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        foreach (var (name, value) in fields) form[name] = value;
        // EnsureSuccessStatusCode makes an error response fail the test instead of being parsed.
        return client.PostAsync("OrderMessages.aspx", new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode().Content;
    }

    static string PostBack(HttpClient client, string page, params (string, string)[] fields) => Post(client, page, fields).ReadAsStringAsync().Result;

    /// <summary>
    /// A missing log counts as length zero, so a test can compare lengths before and after a
    /// request.
    /// </summary>
    static long LogLength() => File.Exists(Log) ? new FileInfo(Log).Length : 0;

    [Fact]
    public void ListsOnlyTheUsersMessagesNewestFirst()
    {
        SignIn(1, out string other);
        string page = Get(SignIn(3, out string user));
        // Message 1, the newest, must come right after the header, followed by 2 and then 3.
        Assert.Matches($"Order No.</th>(.|\n)*{user}-1-&nbsp;&nbsp;<(.|\n)*{user}-2-(.|\n)*{user}-3-", page);
        Assert.DoesNotContain(other, page);
    }

    [Fact]
    public void NobodySignedInGetsNoRowsAndNoError()
    {
        long log = LogLength();
        // A client without the login cookie has no session user, so the grid must render without
        // any data cells.
        Assert.DoesNotContain("<td>", new HttpClient().GetStringAsync("http://127.0.0.1:8080/OrderMessages.aspx").Result);
        Assert.Equal(log, LogLength());
    }

    [Fact]
    public void PagerShowsTheNextPage()
    {
        var client = SignIn(12, out string user);
        // Posting Page$2 to the grid raises its PageIndexChanging; the asserts expect message 11
        // on page two and message 10 left on page one, which means ten rows a page.
        string next = PostBack(client, Get(client), ("__EVENTTARGET", Grid + "ReportGrid"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Contains(user + "-11-", next);
        Assert.DoesNotContain(user + "-10-", next);
    }

    [Fact]
    public void ExportDownloadsEveryRow()
    {
        var client = SignIn(12, out string user);
        long log = LogLength();
        // An image button posts its click point as .x and .y fields; the download must hold all
        // twelve rows, not just page one.
        var content = Post(client, Get(client), (Grid + "btnCSV.x", "1"), (Grid + "btnCSV.y", "1"));
        Assert.Equal("application/vnd.ms-excel", content.Headers.ContentType.MediaType);
        Assert.Equal("OrderMessages.xls", content.Headers.ContentDisposition.FileName);
        Assert.Matches($"{user}-1-(.|\n)*{user}-12-", content.ReadAsStringAsync().Result);
        Assert.Equal(log, LogLength());
    }

    [Fact]
    public void EmailSendsEveryRowOnlyToATypedAddress()
    {
        var client = SignIn(12, out string user);
        string page = Get(client), mail = Root + "run/mail/new";
        var before = Directory.GetFiles(mail);
        // With the address box empty, the postback still returns the page, but no mail file
        // appears.
        Assert.Contains(user, PostBack(client, page, (Grid + "btnEmail", "E-mail")));
        Assert.Equal(before, Directory.GetFiles(mail));
        PostBack(client, page, (Grid + "txtEmail", "trader@example.com"), (Grid + "btnEmail", "E-mail"));
        // Exactly one new file must appear, and it must carry the subject and all twelve rows.
        Assert.Matches($"Subject: Order Messages(.|\n)*{user}-1-(.|\n)*{user}-12-", File.ReadAllText(Directory.GetFiles(mail).Except(before).Single()));
    }

    [Fact]
    public void RefreshShowsNewRowsAndHidesThePrompt()
    {
        var client = SignIn(1, out string user);
        string page = Get(client);
        // Adds message 0, newer than anything on the page already loaded, before posting the
        // refresh.
        Add(user, 0);
        Assert.Matches($"class=\"Refresh\" style=\"display:none;\"(.|\n)*{user}-0-", PostBack(client, page, ("__EVENTTARGET", "lnkRefresh")));
    }

    [Fact]
    public void FlagIsShownEncodedOnce()
    {
        var client = SignIn(0, out _);
        // Raw input and already-encoded input must both render encoded exactly once.
        Assert.Contains("x &lt; 5 &amp; y", Get(client, "?iFlag=x+%3C+5+%26+y"));
        Assert.Contains("x &lt; 5 &amp; y", Get(client, "?iFlag=x+%26lt%3B+5+%26amp%3B+y"));
    }

    [Theory]
    [InlineData("(iPhone) Mobile", false)]
    [InlineData("(Linux; Android 14)", false)]
    [InlineData("(Windows NT 10.0)", true)]
    public void CsvAndPrintOnlyOnDesktops(string agent, bool shown)
    {
        string page = Get(SignIn(1, out _, agent));
        // CSV and print must appear together: only for the desktop agent, and not for the phone or
        // the Android tablet.
        Assert.Equal(shown, page.Contains("alt=\"CSV\""));
        Assert.Equal(shown, page.Contains("window.print()"));
    }

    [Fact]
    public void FailedQueryIsLoggedAndThePageStillOpens()
    {
        var client = SignIn(1, out _);
        long log = LogLength();
        // Renaming the table makes the query fail; finally renames it back even when the assert
        // fails, because the other tests share the table.
        Sql("ALTER TABLE OrderMessages RENAME TO Away");
        try { Assert.Contains("frmOrderMessages", Get(client)); }
        finally { Sql("ALTER TABLE Away RENAME TO OrderMessages"); }
        // Reads only what this request appended, starting at the length recorded beforehand.
        string entry = File.ReadAllText(Log).Substring((int)log);
        Assert.Contains("OrderMessages.aspx BindOrderMessages", entry);
        Assert.DoesNotContain("GetOrderMessages", entry); // no stack trace: the setting is off
    }
}
