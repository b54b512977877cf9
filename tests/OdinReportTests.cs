/*
 * Drives the Odin tablet report page over HTTP against the shared database. Each test clears its
 * own login's transfers, writes new ones through Site.Transfer, signs in and posts the form back,
 * then checks the grid, an exported file or the page text. Each test uses a login id of its own,
 * so one test's rows don't reach another test's report. The Site collection fixture has already
 * written the managers TG1 to TG3 and their banks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FundsTransferReport.Tests
{
    /// <summary>The Odin tablet page, OdinWebCommon/Tablet/FundsTransferReportTablet.aspx.</summary>
    [Collection("Site")]
    public class OdinReportTests
    {
        static readonly DateTime Today = Site.Today;
        readonly Site site = new Site();

        [Fact]
        public void OpenShowsTheManagersBanksTodayAndTheBackLink()
        {
            // Signing in with group TG1 lists TG1's bank and ING Hold. ING Hold belongs to TG2,
            // which the fixture places under TG1. Test Bank Three belongs to TG3 and is not
            // listed.
            site.SignIn(Site.Odin, "OOPEN");
            Assert.Contains("<option value=\"A\">All</option>", site.Html);
            Assert.Contains(">Test Bank One</option>", site.Html);
            Assert.Contains(">ING Hold</option>", site.Html);
            Assert.DoesNotContain("Test Bank Three", site.Html);
            Assert.Contains($"id=\"txtFromDate_txtDate\" type=\"text\" maxlength=\"10\" value=\"{DateTime.Today:dd/MM/yyyy}\"", site.Html);
            Assert.Contains("href='javascript:method1();'", site.Html);
        }

        [Fact]
        public void SubmitFiltersByAllOrDateStatusAndBank()
        {
            Site.ClearUser("OSUB");
            Site.Transfer(7101, "OSUB", Today);
            Site.Transfer(7102, "OSUB", Today, code: 5);
            Site.Transfer(7103, "OSUB", Today.AddDays(-3));
            Site.Transfer(7104, "OSUB", Today, bank: "INGHOLD");
            Site.Transfer(7105, "OTHER", Today);
            site.SignIn(Site.Odin, "OSUB");

            // A plain submit keeps today's rows of the signed-in user. 7102 (code 5), 7103 (three
            // days old) and 7105 (user OTHER) drop out.
            site.Post("btnSubmit");
            Assert.Equal(new[] { "7101", "7104" }, site.RefNos());

            site.Post("btnSubmit", new() { ["rdoStatus"] = "1" });
            Assert.Equal(new[] { "7102" }, site.RefNos());

            // The range runs from four days ago to yesterday, written as dd-MM-yyyy, so of OSUB's
            // rows only 7103 falls in it.
            string from = Today.AddDays(-4).ToString("dd-MM-yyyy"), to = Today.AddDays(-1).ToString("dd-MM-yyyy");
            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_1", ["txtFromDate$txtDate"] = from, ["txtToDate$txtDate"] = to, ["rdoStatus"] = "2" });
            Assert.Equal(new[] { "7103" }, site.RefNos());

            // The bank list's values here are bank serial numbers, and 902 is ING Hold, so only
            // 7104 stays.
            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_0", ["ddlBank"] = "902" });
            Assert.Equal(new[] { "7104" }, site.RefNos());

            site.Post("btnSubmit", new() { ["toggle"] = "rdoSearch_1", ["txtFromDate$txtDate"] = "01-01-2001", ["txtToDate$txtDate"] = "02-01-2001" });
            Assert.Empty(site.Rows());
            Assert.Contains("No details found for specified search id", site.Html);
        }

        [Fact]
        public void PagingShowsTheEleventhRowOnPageTwo()
        {
            Site.ClearUser("OPAGE");
            for (int i = 1; i <= 11; i++) Site.Transfer(7200 + i, "OPAGE", Today);
            site.SignIn(Site.Odin, "OPAGE");
            site.Post("btnSubmit");
            Assert.Equal(10, site.Rows().Count);
            // A pager click is a postback with no button: the event target names the grid and the
            // argument names the page.
            site.Post(null, new() { ["__EVENTTARGET"] = "dgfundstransferreport", ["__EVENTARGUMENT"] = "Page$2" });
            Assert.Equal(new[] { "7211" }, site.RefNos());
        }

        [Fact]
        public void HoldRowsAreBlueUntilTheirExpiryThenRed()
        {
            Site.ClearUser("OHOLD");
            Site.Transfer(7301, "OHOLD", Today, type: "Hold", hold: DateTime.Today.AddDays(1));
            Site.Transfer(7302, "OHOLD", Today, type: "Hold", hold: DateTime.Today.AddDays(-2));
            site.SignIn(Site.Odin, "OHOLD");
            site.Post("btnSubmit");
            // The (.(?!</tr>))* part can't cross a row's end, so the colour, the login and the ref
            // no must all share one tr. A hold expiring tomorrow shows blue and one expired two
            // days ago shows red.
            Assert.Matches("<tr style=\"color:Blue;\">\\s*<td>OHOLD</td>(.(?!</tr>))*>7301<", site.Html);
            Assert.Matches("<tr style=\"color:Red;\">\\s*<td>OHOLD</td>(.(?!</tr>))*>7302<", site.Html);
        }

        [Fact]
        public void PrintAnswersWithTheViewsRowsInAPageThatPrintsItself()
        {
            Site.ClearUser("OPRINT");
            Site.Transfer(7401, "OPRINT", Today, type: "Hold", hold: DateTime.Today.AddDays(1));
            site.SignIn(Site.Odin, "OPRINT");
            site.Post("btnSubmit");
            // Print answers with the rows alone: no submit button, a print call on load, and the
            // hold expiry in the tenth cell as dd-MM-yyyy.
            site.Post("imgbtnPrint");
            Assert.Contains("onload=\"window.print();\"", site.Html);
            Assert.DoesNotContain("btnSubmit", site.Html);
            Assert.Contains(site.Rows(), cells => cells[3] == "7401" && cells[9] == DateTime.Today.AddDays(1).ToString("dd-MM-yyyy"));
        }

        [Fact]
        public void ExcelKeepsTheReportAsCsvForDownload()
        {
            Site.ClearUser("OXLS");
            Site.Transfer(7501, "OXLS", Today);
            site.SignIn(Site.Odin, "OXLS");
            site.Post("btnSubmit");
            // Here Excel renders a link whose script fetches DownloadFile.ashx. The same session
            // then reads that file back as quoted CSV.
            site.Post("imgbtnExcel");
            Assert.Contains("onclick=\"return DownloadFile();\"", site.Html);
            string csv = site.Get("/OdinWebCommon/Tablet/DownloadFile.ashx");
            Assert.StartsWith("\"sLoginId\",\"sProductName\"", csv);
            Assert.Contains("\"OXLS\",\"Product 1\",\"1\",\"150.25\",\"7501\"", csv);

            // Reloading gives fresh fields. Excel with status 1 then finds none of OXLS's rows and
            // shows the no-details text.
            site.Get(Site.Odin);
            site.Post("imgbtnExcel", new() { ["rdoStatus"] = "1" });
            Assert.Contains("No details found for specified search id", site.Html);
        }

        [Fact]
        public void PopupExcelAnswersWithTheGridAsAnXlsFile()
        {
            Site.ClearUser("OPOP");
            Site.Transfer(7601, "OPOP", Today);
            site.SignIn(Site.Odin, "OPOP");
            // Sending hidCommType as PopUpTablet.aspx on both posts makes Excel answer directly
            // with an .xls attachment.
            var popup = new Dictionary<string, string> { ["hidCommType"] = "PopUpTablet.aspx" };
            site.Post("btnSubmit", popup);
            site.Post("imgbtnExcel", popup);
            Assert.Equal("attachment; filename=FundsTransferInstructions.xls", site.Last.Content.Headers.ContentDisposition?.ToString() ?? string.Join("", site.Last.Headers.GetValues("content-disposition")));
            Assert.Contains("<b>Funds Transfer</b>", site.Html);
            Assert.Contains(site.Rows(), cells => cells.Contains("7601"));
        }
    }
}
