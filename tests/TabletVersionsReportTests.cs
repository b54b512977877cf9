/*
 * Checks the TabletVersions report page through a signed-in Site session, using transfer rows
 * written for each test's login. Unlike the Odin page, it redirects to Error.aspx when the session
 * breaks its rules. It also lists rows on opening without a submit, puts the status text in the
 * eighth cell and says No records found when empty.
 */
using System;
using System.Linq;
using Xunit;

namespace FundsTransferReport.Tests
{
    /// <summary>The TabletVersions page, TabletVersions/FundsTransferReportTablet.aspx.</summary>
    [Collection("Site")]
    public class TabletVersionsReportTests
    {
        static readonly DateTime Today = Site.Today;
        readonly Site site = new Site();

        /// <summary>
        /// Redirects are followed, so the last request's path is the page finally reached.
        /// </summary>
        bool SentToError() => site.Last.RequestMessage.RequestUri.AbsolutePath.EndsWith("/Error.aspx");

        [Fact]
        public void SessionRulesSendTheUserToError()
        {
            // Every SignIn starts over in the same cookie session with other arguments. The
            // default product NETNET is accepted.
            site.SignIn(Site.Tablet, "TRULE", group: null);
            Assert.True(SentToError(), "no GroupId");
            site.SignIn(Site.Tablet, "TRULE", product: null);
            Assert.True(SentToError(), "no Product");
            site.SignIn(Site.Tablet, "TRULE", product: "DIET");
            Assert.True(SentToError(), "SSO product without its key");
            // Product names match regardless of case: DIET without a key fails, while Diet with
            // one passes.
            site.SignIn(Site.Tablet, "TRULE", product: "Diet", key: "K1");
            Assert.False(SentToError(), "SSO product with its key");
            site.SignIn(Site.Tablet, "TRULE", product: "SSO", key: "K1");
            Assert.False(SentToError(), "SSO with the key it records");
            // After the recorded id changes to K2, a plain GET fails, so the key is compared again
            // after sign-in.
            Site.Sql("UPDATE tblSSOSession SET sSessionId = 'K2' WHERE sUserId = 'TRULE'");
            site.Get(Site.Tablet);
            Assert.True(SentToError(), "SSO key that no longer matches");
            site.SignIn(Site.Tablet, "TRULE", product: "ipo");
            Assert.False(SentToError(), "IPO");
            site.SignIn(Site.Tablet, "TRULE", product: "EQUITY");
            Assert.True(SentToError(), "any other product");
        }

        [Fact]
        public void OpenShowsTheMappedBanksAndTheUsersSuccessfulTransfers()
        {
            Site.ClearUser("TOPEN");
            Site.Transfer(8101, "TOPEN", Today.AddDays(-30));
            Site.Transfer(8102, "TOPEN", Today, code: 5);
            site.SignIn(Site.Tablet, "TOPEN");
            // Bank values here are bank ids rather than serials, and -1 is the preselected prompt.
            Assert.Contains("<option selected=\"selected\" value=\"-1\">Select Bank</option>", site.Html);
            Assert.Contains("<option value=\"TBANK1\">Test Bank One</option>", site.Html);
            Assert.Contains("<option value=\"INGHOLD\">ING Hold</option>", site.Html);
            Assert.DoesNotContain("Test Bank Three", site.Html);
            Assert.Contains("<span style=\"visibility:hidden;\"><input id=\"rdoStatus_3\"", site.Html);
            // Opening lists 8101, which is thirty days old with code 0, but not today's 8102 with
            // code 5.
            Assert.Equal(new[] { "8101" }, site.RefNos());
        }

        [Fact]
        public void SubmitWritesTheStatusAndFiltersByDateStatusAndBank()
        {
            Site.ClearUser("TSUB");
            Site.Transfer(8201, "TSUB", Today.AddDays(-2));
            Site.Transfer(8202, "TSUB", Today.AddDays(-2), code: 3);
            Site.Transfer(8203, "TSUB", Today.AddDays(-2), code: 7);
            Site.Transfer(8204, "TSUB", Today.AddDays(-9), code: 7);
            Site.Transfer(8205, "TSUB", Today.AddDays(-2), bank: "INGHOLD", hold: DateTime.Today);
            Site.Transfer(8206, "TSUBX", Today.AddDays(-2));
            site.SignIn(Site.Tablet, "TSUB");
            string from = Today.AddDays(-3).ToString("dd-MM-yyyy"), to = Today.ToString("dd-MM-yyyy");

            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_1", ["txtFromDate$txtDate"] = from, ["txtToDate$txtDate"] = to, ["rdoStatus"] = "2" });
            // Codes 0, 3 and 7 show as Success, Pending and Failure. 8204 is nine days old,
            // outside the range, and 8206 belongs to TSUBX.
            Assert.Equal(new[] { "8201:Success", "8202:Pending", "8203:Failure", "8205:Success" }, site.Rows().Select(cells => cells[3] + ":" + cells[7]));
            Assert.DoesNotContain("Hold Expiry Date", site.Html);

            // Post resends the previous answer's fields, so the range and status stay. Overriding
            // the hidden client id with TSUBX still lists TSUB's rows.
            site.Post("btnSubmit", new() { ["hdClientId"] = "TSUBX" });
            Assert.Equal(new[] { "8201", "8202", "8203", "8205" }, site.RefNos());

            site.Post("btnSubmit", new() { ["rdoStatus"] = "1" });
            Assert.Equal(new[] { "8203" }, site.RefNos());

            // Choosing ING Hold keeps 8205 and adds the Hold Expiry Date column.
            site.Post("btnSubmit", new() { ["rdoStatus"] = "0", ["ddlBank"] = "INGHOLD" });
            Assert.Equal(new[] { "8205" }, site.RefNos());
            Assert.Contains(">Hold Expiry Date</th>", site.Html);

            // rdoSearch_0 drops the date range, so the nine-day-old 8204 returns alongside 8203.
            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_0", ["ddlBank"] = "-1", ["rdoStatus"] = "1" });
            Assert.Equal(new[] { "8203", "8204" }, site.RefNos());

            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_1", ["txtFromDate$txtDate"] = "01-01-2001", ["txtToDate$txtDate"] = "02-01-2001" });
            Assert.Empty(site.Rows());
            Assert.Contains("No records found", site.Html);
        }

        [Fact]
        public void PagingShowsTenRowsAPage()
        {
            Site.ClearUser("TPAGE");
            for (int i = 1; i <= 11; i++) Site.Transfer(8300 + i, "TPAGE", Today);
            site.SignIn(Site.Tablet, "TPAGE");
            // With no submit, the opening grid already holds ten of the eleven rows.
            Assert.Equal(10, site.Rows().Count);
            site.Post(null, new() { ["__EVENTTARGET"] = "dgfundstransferreport", ["__EVENTARGUMENT"] = "Page$2" });
            Assert.Equal(new[] { "8311" }, site.RefNos());
        }

        [Fact]
        public void ExcelAnswersWithTheWholeReportAsAnAttachment()
        {
            Site.ClearUser("TXLS");
            for (int i = 1; i <= 11; i++) Site.Transfer(8400 + i, "TXLS", Today);
            site.SignIn(Site.Tablet, "TXLS");
            // Excel needs no submit and puts all eleven rows, without the submit button, in one
            // attachment named with today's date as ddMMMyyyy.
            site.Post("imgbtnExcel");
            Assert.Equal($"attachment; filename=FundsReport{DateTime.Now:ddMMMyyyy}.xls", string.Join("", site.Last.Content.Headers.GetValues("content-disposition")));
            Assert.Equal(11, site.Rows().Count);
            Assert.DoesNotContain("btnSubmit", site.Html);
        }

        [Fact]
        public void AdvancedFundsViewKeepsOneProductsRowsWithoutFiltersOrTopLinks()
        {
            Site.ClearUser("TADV");
            Site.Transfer(8501, "TADV", Today, product: "8");
            Site.Transfer(8502, "TADV", Today, product: "7");
            Site.Transfer(8503, "TADV", Today, product: "1");
            Site.Transfer(8504, "TADV", Today.AddDays(-1), product: "8");
            // The query travels inside ReturnUrl. ProductId=2 keeps only 8501, today's product 8
            // row, and drops yesterday's 8504 and the other products.
            site.SignIn(Site.Tablet, "TADV", query: "?AdvFundsView=Y&ProductId=2");
            Assert.Equal(new[] { "8501" }, site.RefNos());
            Assert.DoesNotContain("divTopLinks", site.Html);
            Assert.Contains("<table id=\"tblFilters\" class=\"clear bc11 container pT1\" style=\"display:none;\">", site.Html);

            site.SignIn(Site.Tablet, "TADV", query: "?AdvFundsView=Y&ProductId=1");
            Assert.Equal(new[] { "8503" }, site.RefNos());
        }

        [Fact]
        public void MobileAndTabletBrowsersGetNoExcelOrPrintButton()
        {
            // The iPhone agent matches the iPhone alternative of Utility.IsMobileDevice, and the
            // iPad agent matches iPad in IsTabletDevice. Each agent gets a fresh Site with its own
            // cookies.
            foreach (var agent in new[] { "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148", "Mozilla/5.0 (iPad; CPU OS 17_0 like Mac OS X)" })
            {
                var device = new Site(agent);
                device.SignIn(Site.Tablet, "TMOB");
                Assert.Contains("id=\"btnSubmit\"", device.Html);
                Assert.DoesNotContain("imgbtnExcel", device.Html);
                Assert.DoesNotContain("imgbtnPrint", device.Html);
            }
        }
    }
}
