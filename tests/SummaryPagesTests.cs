/*
 * Reads the summary reports and the class-wise contribution chart as the signed-in admin and
 * matches expected rows in the returned HTML. The expected figures rest on one importer's fixed
 * sample sales. Rows are matched as runs of adjacent table cells, so a change in column order or
 * cell markup breaks these tests.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RindsWeb.Tests
{
    /// <summary>The summary pages and the contribution chart, read on importer IMP02's sample sales
    /// (T0003, T0004, T0006), which no other test changes.</summary>
    public class SummaryPagesTests
    {
        /// <summary>A pattern for a repeater row with these cells in this order.</summary>
        private static string Row(params string[] cells)
        {
            // Each cell is matched literally and only whitespace may come between cells: Row("A",
            // "B") matches "<td>A</td>\n  <td>B</td>" but not a row with another cell between
            // them, or a cell that has attributes.
            return string.Join("\\s*", cells.Select(c => "<td>" + Regex.Escape(c) + "</td>"));
        }

        [Fact]
        public void ImporterWiseSummaryShowsQuantityAndValue()
        {
            WebPage page = SiteClient.SignIn().Get("Summary_ImpWise.aspx");
            Assert.Matches(Row("IMP02", "Beta Traders", "142", "7.16"), page.Html);
        }

        [Fact]
        public void SrWiseSalesShowsARowPerSrAndGroup()
        {
            WebPage page = SiteClient.SignIn().Get("SummarySR.aspx");
            Assert.Matches(Row("IMP02", "Agrabad", "G1", "SR05", "Faruk Hossain", "50", "4.60"), page.Html);
        }

        [Fact]
        public void SrWiseSummaryShowsARowPerSr()
        {
            WebPage page = SiteClient.SignIn().Get("Summary_SRWise.aspx");
            Assert.Matches(Row("IMP02", "Halishahar", "SR07", "Rubel Mia", "80", "1.60"), page.Html);
        }

        [Fact]
        public void DistributorWiseSalesShowsTheChosenImportersDistributors()
        {
            var client = SiteClient.SignIn();
            WebPage page = client.Get("Summary_DistWiseSales.aspx");
            // The chosen importer and the button name go in one postback, so the list needs no
            // AutoPostBack of its own first.
            page = client.Post(page, ("impDropDownList", "IMP02"), ("btnShowMonth", "Show"));
            Assert.Matches(Row("IMP02", "Agrabad Distribution", "50", "4.60"), page.Html);
            Assert.Matches(Row("IMP02", "Halishahar Distribution", "80", "1.60"), page.Html);
            Assert.DoesNotContain("Mirpur Distribution", page.Html);
        }

        [Fact]
        public void DistributorWiseSalesClearsEarlierRowsWhenNothingIsFound()
        {
            var client = SiteClient.SignIn();
            WebPage page = client.Get("Summary_DistWiseSales.aspx");
            page = client.Post(page, ("impDropDownList", "IMP02"), ("btnShowMonth", "Show"));
            Assert.Contains("Agrabad Distribution", page.Html);
            // IMP03 is expected to have no rows; the grid filled by the earlier show must be
            // cleared along with setting the message.
            page = client.Post(page, ("impDropDownList", "IMP03"), ("btnShowMonth", "Show"));
            Assert.Equal("No data found", page.Text("lblError"));
            Assert.DoesNotContain("Agrabad Distribution", page.Html);
            page = client.Post(page, ("impDropDownList", "IMP02"), ("btnShowMonth", "Show"));
            Assert.Contains("Agrabad Distribution", page.Html);
            // The label must still render, because Text returns "" for an empty element but null
            // for a missing one.
            Assert.Equal("", page.Text("lblError"));
        }

        [Fact]
        public void ContributionChartShowsEachClassShare()
        {
            var client = SiteClient.SignIn();
            WebPage page = client.Get("Contribution.aspx");
            // The area code box is expected to hold the signed-in user's id.
            Assert.Equal("admin", page.Text("txtAreaCode"));
            // The list change posts back, and the answer must fill the importer code box.
            page = client.Pick(page, "impDropDownList", "IMP02");
            Assert.Equal("IMP02", page.Text("txtImporterCode"));
            page = client.Post(page, ("txtfromdate", "01/06/2026"), ("txttodate", "30/06/2026"), ("btnShow", "Show"));
            Assert.Contains("Beta Traders", page.Text("lblmsg"));
            // Quantity x landing cost of June: Antibiotic 30 x 100 + 20 x 80 + 12 x 80 = 5560, Analgesic 80 x 20 = 1600.
            var shares = Regex.Matches(page.Html, "<td>([\\d.]+) ?%<br />(\\w+)</td>").Cast<Match>()
                .ToDictionary(m => m.Groups[2].Value, m => decimal.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
            // Shares of 5560 + 1600 = 7160: 5560 / 7160 is 77.65 % and 1600 / 7160 is 22.35 %, two
            // decimals that sum to exactly 100.
            Assert.Equal(77.65m, shares["Antibiotic"]);
            Assert.Equal(22.35m, shares["Analgesic"]);
            Assert.Equal(100m, shares.Values.Sum());
        }

        [Fact]
        public void ContributionWithoutADateAsksForIt()
        {
            var client = SiteClient.SignIn();
            WebPage page = client.Get("Contribution.aspx");
            // Only the from date is posted, so the page must refuse and render no element with the
            // chart's id; Text then gives null.
            page = client.Post(page, ("impDropDownList", "IMP02"), ("txtfromdate", "01/06/2026"), ("btnShow", "Show"));
            Assert.Equal("Please Select Date", page.Text("lblError"));
            Assert.Null(page.Text("crtClassWise"));
        }
    }
}
