/*
 * Drives the AdjusmentImptoDist page with a signed-in client. Each test searches an importer's
 * transfer and reads its lines from the rendered repeater. It then presses a line's edit or delete
 * button by its generated name and checks the quantities, totals and messages. Stock is read
 * before and after through DistTO's CheckItem web method, so each change is checked on both the
 * importer and the receiving distributor. T0901 to T0903 are changed by the tests, while T0001 is
 * expected to stay as it is.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RindsWeb.Tests
{
    /// <summary>AdjusmentImptoDist: search an importer's transfer, edit and delete its lines.</summary>
    public class AdjustmentPageTests
    {
        private readonly SiteClient client = SiteClient.SignIn();

        private WebPage Search(string impcode, string trnno)
        {
            WebPage page = client.Get("AdjusmentImptoDist.aspx");
            return client.Post(page, ("impDropDownList", impcode), ("txtTransactionNo", trnno), ("btnSearch", "Search"));
        }

        /// <summary>The listed lines in order: item id, qty, landing cost, date, and the row's button prefix.</summary>
        private static List<string[]> Lines(WebPage page)
        {
            // Each match is one repeater row: its first, third, fourth and fifth cells, with the
            // second skipped, and the control prefix such as rpt$ctl00 taken from the row's
            // btnEdit name.
            var rows = Regex.Matches(page.Html, "(?s)<tr>\\s*<td>([^<]*)</td>\\s*<td>[^<]*</td>\\s*<td>([^<]*)</td>\\s*<td>([^<]*)</td>\\s*<td>([^<]*)</td>.*?name=\"(rpt\\$ctl\\d+)\\$btnEdit\"");
            return rows.Cast<Match>().Select(m => new[] { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value, m.Groups[5].Value }).ToList();
        }

        private static string Button(WebPage page, string itemId, string button)
        {
            // Single fails the test unless the item is listed exactly once. The result, like
            // rpt$ctl01$btnDelete, is the posted name of that row's button.
            return Lines(page).Single(l => l[0] == itemId)[4] + "$" + button;
        }

        /// <summary>Stock of a code (importer or distributor) as DistTO's CheckItem reports it.</summary>
        private int Stock(string code, string itemId)
        {
            string answer = (string)client.Call("DistTO.aspx", "CheckItem", new { itemid = itemId, distcode = code, areacode = "BD" });
            // CheckItem answers with comma-separated fields, and the one at index 5 is parsed as
            // the stock; an answer of five fields followed by 120 gives 120.
            return int.Parse(answer.Split(',')[5]);
        }

        [Fact]
        public void SearchListsTheTransferLinesAndTotal()
        {
            WebPage page = Search("IMP01", "T0001");
            var lines = Lines(page);
            Assert.Equal(new[] { "1001", "1002" }, lines.Select(l => l[0]));
            Assert.Equal(new[] { "100", "50" }, lines.Select(l => l[1]));
            Assert.Equal("100.00", lines[0][2]);
            Assert.Equal("05/06/2026", lines[0][3]);
            Assert.Contains("Amoxicillin 500", page.Html);
            // The total is the sum of the listed quantities, 100 + 50 = 150, shown with two
            // decimals.
            Assert.Equal("150.00", page.Text("lbltotalqty"));
        }

        [Fact]
        public void EditSavesTheLineAndReturnsTheDifferenceToImporterStock()
        {
            WebPage page = Search("IMP01", "T0901");
            int stockBefore = Stock("IMP01", "1001"), distBefore = Stock("D101", "1001");
            page = client.Post(page, (Button(page, "1001", "btnEdit"), "Edit"));
            Assert.Equal("1001", page.Fields()["txtItemId"]);
            int oldQty = int.Parse(page.Fields()["txtQty"]);

            // Lowering the line by 3 should move those 3 units back to the importer and out of the
            // distributor, as the last two asserts check.
            page = client.Post(page, ("txtQty", (oldQty - 3).ToString()), ("txtLandingCost", "95"), ("btnEdit", "Save"));
            Assert.Equal("Edit Done", page.Text("lblError"));
            string[] line = Lines(page).Single(l => l[0] == "1001");
            Assert.Equal((oldQty - 3).ToString(), line[1]);
            Assert.Equal("95.00", line[2]);
            Assert.Equal(stockBefore + 3, Stock("IMP01", "1001"));
            Assert.Equal(distBefore - 3, Stock("D101", "1001"));
        }

        [Fact]
        public void DeleteReturnsTheLineToImporterStockAndTakesItFromTheDistributor()
        {
            WebPage page = Search("IMP01", "T0902");
            int impBefore = Stock("IMP01", "1004"), distBefore = Stock("D102", "1004");

            page = client.Post(page, (Button(page, "1004", "btnDelete"), "Delete"));
            Assert.Equal(new[] { "1003" }, Lines(page).Select(l => l[0]));
            Assert.Equal("10.00", page.Text("lbltotalqty"));
            // The removed 1004 line accounts for 22 units, which go back to IMP01 and leave D102.
            // Only 1003, with qty 10, stays in the total.
            Assert.Equal(impBefore + 22, Stock("IMP01", "1004"));
            Assert.Equal(distBefore - 22, Stock("D102", "1004"));
        }

        [Fact]
        public void DeleteKeepsBothSidesWhenTheImporterHasNoStockRow()
        {
            // IMP30 holds no stock row of item 1001; D301 received T0903's 5.
            WebPage page = Search("IMP30", "T0903");
            page = client.Post(page, (Button(page, "1001", "btnDelete"), "Delete"));
            // With no importer row to credit, the delete is expected to change nothing: the line
            // stays listed and the distributor keeps its 5.
            Assert.Equal(new[] { "1001" }, Lines(page).Select(l => l[0]));
            Assert.Equal(5, Stock("D301", "1001"));
        }

        [Fact]
        public void SearchThatFindsNothingLeavesNoLinesAndSaveKeepsToTheFoundTransfer()
        {
            string[] t0001Line = Lines(Search("IMP01", "T0001")).Single(l => l[0] == "1001");
            WebPage page = Search("IMP01", "T0901");
            page = client.Post(page, (Button(page, "1001", "btnEdit"), "Edit"));
            // This search finds nothing, yet the line opened for edit from T0901 must remain the
            // one that Save writes.
            page = client.Post(page, ("impDropDownList", "IMP02"), ("txtTransactionNo", "T0001"), ("btnSearch", "Search"));
            Assert.Equal("No data Found", page.Text("lblError"));
            Assert.Empty(Lines(page));

            page = client.Post(page, ("btnEdit", "Save"));
            Assert.Equal("Edit Done", page.Text("lblError"));
            Assert.Contains(Lines(page), l => l[0] == "1001");
            // Only the first four fields are compared, since the fifth is a control prefix and not
            // data.
            Assert.Equal(t0001Line.Take(4), Lines(Search("IMP01", "T0001")).Single(l => l[0] == "1001").Take(4));
        }

        [Fact]
        public void SearchNeedsImporterAndTransactionNo()
        {
            Assert.Equal("Plz Select Importer Code", Search("", "T0001").Text("lblError"));
            Assert.Equal("Plz input Transaction No", Search("IMP01", "").Text("lblError"));
        }

        [Fact]
        public void SaveWithoutQtyIsRefused()
        {
            WebPage page = Search("IMP01", "T0001");
            page = client.Post(page, (Button(page, "1002", "btnEdit"), "Edit"));
            // Both an empty quantity and a fractional one get the same refusal, and the stored 50
            // stays.
            foreach (string qty in new[] { "", "1.5" })
            {
                page = client.Post(page, ("txtQty", qty), ("btnEdit", "Save"));
                Assert.Equal("Please input Qty.", page.Text("lblError"));
            }
            Assert.Equal("50", Lines(Search("IMP01", "T0001")).Single(l => l[0] == "1002")[1]);
        }
    }
}
