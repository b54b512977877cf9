/*
 * Gives the tests a browser-like session with the site and direct access to its database.
 * SiteFixture writes the shared managers, banks and product map once for the Site collection. The
 * static helpers write or clear transfer rows with plain SQL. A Site instance signs in and sends
 * every request through one cookie-keeping HttpClient. Send stores the response and its text in
 * Last and Html, and Post and Rows read Html, so a page must be fetched first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace FundsTransferReport.Tests
{
    /// <summary>The banks and managers, written before the site's first request (Global.asax caches the banks then).</summary>
    public class SiteFixture
    {
        public SiteFixture()
        {
            // The deletes come first so the fixture can run again on a database it already filled.
            // TG2 gets TG1 as its second column, and products 1 and 8 map to TBANK1 and INGHOLD.
            Site.Sql("DELETE FROM tblManager WHERE sManagerId LIKE 'TG%'; DELETE FROM tblBank WHERE nSerialNo > 900; DELETE FROM tblProductBank WHERE sMasterBankId IN ('TBANK1', 'INGHOLD');" +
                "INSERT INTO tblManager VALUES ('TG1', NULL), ('TG2', 'TG1'), ('TG3', NULL);" +
                "INSERT INTO tblBank VALUES (901, 'TBANK1', 'Test Bank One', 'TG1'), (902, 'INGHOLD', 'ING Hold', 'TG2'), (903, 'TBANK3', 'Test Bank Three', 'TG3');" +
                "INSERT INTO tblProductBank VALUES ('1', 'TBANK1'), ('8', 'INGHOLD');");
        }
    }

    /// <summary>
    /// xUnit builds one SiteFixture for this collection before any of its tests runs, and tests of
    /// one collection don't run side by side.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>A browser's session with the site: cookies, and forms posted back with their fields.</summary>
    public class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("FT_SITE_URL") ?? "http://127.0.0.1:8077";
        static readonly string Db = Environment.GetEnvironmentVariable("FT_DB") ?? "Server=127.0.0.1;Port=3407;Database=ft;User ID=ft;Password=ft";
        public const string Odin = "/OdinWebCommon/Tablet/FundsTransferReportTablet.aspx";
        public const string Tablet = "/TabletVersions/FundsTransferReportTablet.aspx";
        /// <summary>
        /// Ten o'clock of the current day: the time the tests give to today's transfers.
        /// </summary>
        public static readonly DateTime Today = DateTime.Today.AddHours(10);

        readonly HttpClient client;
        public HttpResponseMessage Last;
        public string Html;

        public Site(string userAgent = "Mozilla/5.0 (X11; Linux x86_64)")
        {
            // The cookie container keeps the session cookie, so SignIn and the posts after it
            // share one session.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
            client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        }

        public static void Sql(string sql)
        {
            using var connection = new MySqlConnection(Db);
            connection.Open();
            // The whole text, including several statements joined by semicolons, runs as one
            // command.
            new MySqlCommand(sql, connection).ExecuteNonQuery();
        }

        /// <summary>A transfer of group TG1; a user's rows are replaced by the first one written in a test.</summary>
        public static void Transfer(long refNo, string user, DateTime date, int code = 0, string bank = "TBANK1", string product = "1", string type = "Pay In", DateTime? hold = null)
        {
            // Deleting the ref no first lets a rerun rewrite its row. The group is TG1 and the
            // amount is 150.25. The product name is built from the product id, so '1' gives
            // 'Product 1'.
            Sql($"DELETE FROM tblFundsTransfer WHERE nTxnRefNo = {refNo}; INSERT INTO tblFundsTransfer VALUES ({refNo}, '{user}', 'TG1', '{product}', 'Product {product}', 150.25, '{bank}', '{type}', {code}, 'msg', '{date:yyyy-MM-dd HH:mm:ss}', " +
                (hold == null ? "NULL" : $"'{hold:yyyy-MM-dd}'") + ")");
        }

        public static void ClearUser(string user) => Sql($"DELETE FROM tblFundsTransfer WHERE sLoginId = '{user}'");

        /// <summary>Signs in through the stand-in and opens the page.</summary>
        public string SignIn(string page, string user, string product = "NETNET", string group = "TG1", string key = null, string query = "")
        {
            // ReturnUrl carries the page and its query escaped as one value, so
            // ?AdvFundsView=Y&ProductId=2 reaches the page rather than becoming sign-in arguments.
            // A null group, product or key leaves its argument out.
            var args = new List<string> { "UserID=" + user, "ManagerVersion=1", "ReturnUrl=" + Uri.EscapeDataString(page + query) };
            if (group != null) args.Add("GroupId=" + group);
            if (product != null) args.Add("Product=" + product);
            if (key != null) args.Add("SessionID=" + key);
            return Get("/stubs/SignIn.aspx?" + string.Join("&", args));
        }

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

        /// <summary>Posts the last page's form back as a browser does: its fields, the changes, and the button clicked.</summary>
        public string Post(string button, Dictionary<string, string> changes = null)
        {
            var fields = Fields(Html);
            foreach (var change in changes ?? new Dictionary<string, string>()) fields[change.Key] = change.Value;
            // An image button is sent as its click coordinates, name.x and name.y. A null button
            // adds nothing, as a pager postback needs.
            if (Regex.IsMatch(Html, $"<input type=\"image\" name=\"{button}\"")) { fields[button + ".x"] = "5"; fields[button + ".y"] = "5"; }
            else if (button != null) fields[button] = "Submit";
            // The handler follows redirects, so this is the path of the page that rendered the
            // form.
            var path = Last.RequestMessage.RequestUri.AbsolutePath;
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(fields) });
        }

        string Send(HttpRequestMessage request)
        {
            Last = client.Send(request);
            Html = Last.Content.ReadAsStringAsync().Result;
            return Html;
        }

        static Dictionary<string, string> Fields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
            {
                string Attr(string name) => Regex.Match(input.Value, $" {name}=\"([^\"]*)\"").Groups[1].Value;
                var type = Attr("type");
                // Unnamed, disabled, submit and image inputs are skipped, and radios and
                // checkboxes count only when checked. A radio group therefore sends its checked
                // value or nothing.
                if (Attr("name") == "" || input.Value.Contains("disabled") || type is "submit" or "image") continue;
                if (type is "radio" or "checkbox" && !input.Value.Contains("checked")) continue;
                fields[Attr("name")] = WebUtility.HtmlDecode(Attr("value"));
            }
            foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Value, "<option( selected=\"selected\")? value=\"([^\"]*)\"");
                // A select with no selected option sends its first option; one with no options
                // sends nothing.
                var chosen = options.FirstOrDefault(o => o.Groups[1].Success) ?? options.FirstOrDefault();
                if (chosen != null) fields[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
            }
            return fields;
        }

        /// <summary>The Transaction Ref No of each row of the report grid.</summary>
        public string[] RefNos() => Rows().Select(cells => cells[3]).ToArray();

        /// <summary>The data rows of the report grid, each as its cells' texts.</summary>
        public List<string[]> Rows() => Regex.Matches(Regex.Match(Html, "id=\"dgfundstransferreport\".*?</table>", RegexOptions.Singleline).Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
            .Select(row => row.Groups[1].Value).Where(row => row.Contains("<td") && !row.Contains("Page$"))
            .Select(row => Regex.Matches(row, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline).Select(cell => cell.Groups[1].Value).ToArray()).ToList();
    }
}
