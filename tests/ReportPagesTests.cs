/*
 * Checks the report pages and the distributor and retailer opening pages end to end through a
 * signed-in SiteClient, mostly by parsing table rows out of the returned HTML with Rows. The
 * report tests read fixed sales data and compare quantities and values, several of them shown in
 * thousands. The opening tests add distributors and retailers under importer IMP30 with codes made
 * distinct by Tag, so they can run again on the same database. A second sign-in as user1 checks
 * what a user without PRMS or admin rights gets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace RindsWeb.Tests
{
    public class ReportPagesTests
    {
        private readonly SiteClient site = SiteClient.SignIn();

        /// <summary>The cell texts of each table row that has cells (td).</summary>
        internal static List<string[]> Rows(string html)
        {
            // Rows with no td cell, such as a header of th cells, are dropped. Each cell has its
            // tags stripped, its entities decoded and its spaces trimmed, so a cell holding a link
            // or a button yields only its text, or an empty string.
            return Regex.Matches(html, "(?s)<tr[^>]*>(.*?)</tr>").Cast<Match>()
                .Select(r => Regex.Matches(r.Groups[1].Value, "(?s)<td[^>]*>(.*?)</td>").Cast<Match>()
                    .Select(d => HttpUtility.HtmlDecode(Regex.Replace(d.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray())
                .Where(r => r.Length > 0).ToList();
        }

        /// <summary>
        /// The invariant culture makes a value such as 2.7000 parse the same whatever the machine's
        /// culture.
        /// </summary>
        private static decimal Dec(string s) { return decimal.Parse(s, CultureInfo.InvariantCulture); }

        [Fact]
        public void RetailerListSearchesByImporterAndDistributor()
        {
            WebPage page = site.Pick(site.Get("rtl_list.aspx"), "impDropDownList", "IMP02");
            // After a blank first option, the list holds IMP02's distributors D201 and D202.
            Assert.Equal(new[] { "", "D201", "D202" }, page.Options("DistDropDownList"));
            page = site.Post(page, ("DistDropDownList", "D202"), ("btnSearch", "Search"));
            // The texts must follow RT2021 in this order, all within what the pattern spans.
            Assert.Matches("(?s)RT2021.*Halishahar Distribution.*Port Medicine Store.*Chattogram Region.*Chattogram City", page.Html);
            Assert.DoesNotContain("RT2011", page.Html);
        }

        [Fact]
        public void RetailerListDropsDistributorsOfThePreviousImporter()
        {
            WebPage page = site.Pick(site.Get("rtl_list.aspx"), "impDropDownList", "IMP02");
            page = site.Post(page, ("DistDropDownList", "D201"));
            page = site.Pick(page, "impDropDownList", "IMP03");
            // IMP03 has no distributors, so the list is empty with not even a blank option, and
            // D201 chosen under IMP02 must not survive.
            Assert.Empty(page.Options("DistDropDownList"));
            page = site.Pick(page, "impDropDownList", "");
            page = site.Post(page, ("btnSearch", "Search"));
            // With no importer chosen the search is not narrowed by the earlier D201, so both
            // RT1011 and RT2021 appear.
            Assert.Contains("RT1011", page.Html);
            Assert.Contains("RT2021", page.Html);
        }

        private WebPage ShowSales(string imp, string from, string to)
        {
            WebPage page = site.Get("sales_report.aspx");
            return site.Post(page, ("impDropDownList", imp), ("txtfromdate", from), ("txttodate", to), ("btnShow", "Show"));
        }

        [Fact]
        public void SalesReportTotalsCountSamplesAndValueInThousands()
        {
            // T0005 of IMP01: 1001 qty 25 + 2 samples at 100, 1002 qty 10 at 20.
            WebPage page = ShowSales("IMP01", "21/06/2026", "30/06/2026");
            // The quantity total counts samples: 25 + 2 + 10 = 37.
            Assert.Equal("37.00", page.Text("lbltotalqty"));
            // The value counts sold quantity only and is shown in thousands with four decimals:
            // (25 × 100 + 10 × 20) / 1000 = 2.7.
            Assert.Equal("2.7000", page.Text("lbltotalvalue"));
            var row = Rows(page.Html).Single(r => r[0] == "1001");
            Assert.Equal(new[] { "Amoxicillin 500", "25", "2" }, row.Skip(1).Take(3));
            // The row value of 1001 is 25 × 100 / 1000 = 2.5, and its 2 samples add nothing to it.
            Assert.Equal(2.5m, Dec(row[4]));
        }

        [Fact]
        public void SalesReportReadsBothDatesWithTheSameYearMask()
        {
            // IMP01 also sold in May (T0901, T0902): a two-digit from-year must not reach back to them.
            WebPage full = ShowSales("IMP01", "01/06/2026", "30/06/2026");
            WebPage twoDigit = ShowSales("IMP01", "01/06/26", "30/06/26");
            Assert.Equal(full.Text("lbltotalqty"), twoDigit.Text("lbltotalqty"));
            // Rows are compared one by one, not only through the total, so an extra earlier line
            // would show even if quantities happened to match.
            Assert.Equal(Rows(full.Html), Rows(twoDigit.Html));
        }

        [Fact]
        public void SalesReportExportsTheGridAsExcel()
        {
            WebPage page = ShowSales("IMP02", "01/06/2026", "20/06/2026");
            WebPage file = site.Post(page, ("btnExport", "Export"));
            Assert.Equal("application/vnd.ms-excel", file.ContentType);
            Assert.StartsWith("attachment", file.Disposition);
            // The page shows 3 data rows, and the file must hold the same rows with no form around
            // the grid.
            Assert.Equal(3, Rows(page.Html).Count);
            Assert.Equal(Rows(page.Html), Rows(file.Html));
            Assert.DoesNotContain("<form", file.Html);
        }

        [Fact]
        public void StockReportShowsImporterThenDistributorStockWithValues()
        {
            WebPage page = site.Pick(site.Get("Stock_Report.aspx"), "impDropDownList", "IMP02");
            // Unlike the retailer list, this dropdown starts with a Select entry.
            Assert.Equal(new[] { "Select", "D201", "D202" }, page.Options("distDropDownList"));
            page = site.Post(page, ("btnShow", "Show"));
            // With no distributor chosen, Show lists the importer's own stock, headed by its code
            // and name.
            Assert.Equal("Stocks for IMP02--Beta Traders", page.Text("lblmsg"));
            var impRows = Rows(page.Html);
            Assert.Contains(impRows, r => r[1] == "1005" && r[2] == "Cefixime 200");
            page = site.Post(page, ("distDropDownList", "D201"), ("btnShow", "Show"));
            Assert.Equal("Stocks for D201--Agrabad Distribution", page.Text("lblmsg"));
            var rows = Rows(page.Html);
            Assert.Contains(rows, r => r[1] == "1001" && r[2] == "Amoxicillin 500");
            foreach (var r in impRows.Concat(rows))
            {
                Assert.Equal(7, r.Length);
                // Each row has seven cells, and its value is r[4] × r[5] / 1000 rounded to two
                // places; 50 and 80.00, for instance, give 4.00.
                Assert.Equal(Math.Round(Dec(r[4]) * Dec(r[5]) / 1000, 2), Dec(r[6]));
            }
            WebPage file = site.Post(page, ("btnExport", "Export"));
            Assert.Equal("application/vnd.ms-excel", file.ContentType);
            Assert.StartsWith("attachment", file.Disposition);
            // The export follows the latest Show, so the file holds D201's items, compared here by
            // the item code column.
            Assert.Equal(rows.Select(r => r[1]), Rows(file.Html).Select(r => r[1]));
        }

        [Fact]
        public void StockReportClearsTheShownStockWhenAnotherDistributorIsChosen()
        {
            WebPage page = site.Pick(site.Get("Stock_Report.aspx"), "impDropDownList", "IMP01");
            page = site.Post(site.Pick(page, "distDropDownList", "D101"), ("btnShow", "Show"));
            Assert.Equal("Stocks for D101--Mirpur Distribution", page.Text("lblmsg"));
            page = site.Pick(page, "distDropDownList", "D102");
            // Picking another distributor empties the message and the grid and removes the export
            // button.
            Assert.Equal("", page.Text("lblmsg"));
            Assert.Empty(Rows(page.Html));
            Assert.DoesNotContain("btnExport", page.Html);
        }

        [Fact]
        public void StockReportHidesRateAndValueWithoutPrms()
        {
            var user = SiteClient.SignIn("user1", "user123");
            WebPage page = user.Pick(user.Get("Stock_Report.aspx"), "impDropDownList", "IMP02");
            page = user.Post(page, ("btnShow", "Show"));
            Assert.Contains(">Qty</th>", page.Html);
            Assert.DoesNotContain(">Rate</th>", page.Html);
            Assert.DoesNotContain(">Value</th>", page.Html);
            // Without PRMS the Rate and Value columns are left out, so each row has five cells
            // instead of seven.
            Assert.All(Rows(page.Html), r => Assert.Equal(5, r.Length));
        }

        [Fact]
        public void ClassWiseReportSumsClassesOfTheZonesImporter()
        {
            WebPage page = site.Pick(site.Get("ClassWiseRpt.aspx"), "zoneDownList", "Z3");
            // Zone Z3 narrows the importer list to IMP02, after a blank first option.
            Assert.Equal(new[] { "", "IMP02" }, page.Options("impDropDownList"));
            page = site.Post(page, ("impDropDownList", "IMP02"), ("txtfromdate", "01/06/2026"), ("txttodate", "20/06/2026"), ("btnShow", "Show"));
            var rows = Rows(page.Html);
            Assert.Equal(new[] { "Analgesic", "C2", "80" }, rows[0].Take(3));
            // Values here are not in thousands: the same IMP02 sales show as 4.60 and 1.60 on the
            // SR-wise page. The totals are 80 + 50 = 130 and 1600 + 4600 = 6200.
            Assert.Equal(1600m, Dec(rows[0][3]));
            Assert.Equal(new[] { "Antibiotic", "C1", "50" }, rows[1].Take(3));
            Assert.Equal(4600m, Dec(rows[1][3]));
            Assert.Equal("130.00", page.Text("lbltotalqty"));
            Assert.Equal("6200.00", page.Text("lbltotalvalue"));
            // Clearing the zone brings IMP01 back into the list alongside IMP02.
            page = site.Pick(page, "zoneDownList", "");
            Assert.Contains("IMP01", page.Options("impDropDownList"));
            Assert.Contains("IMP02", page.Options("impDropDownList"));
        }

        [Fact]
        public void ClassWiseReportWantsBothDates()
        {
            WebPage page = site.Get("ClassWiseRpt.aspx");
            page = site.Post(page, ("txtfromdate", "01/06/2026"), ("btnShow", "Show"));
            Assert.Equal("Plz Select From/To Date", page.Text("lblError"));
            // A missing To date stops the report before any rows are drawn.
            Assert.Empty(Rows(page.Html));
        }

        [Fact]
        public void ClassAndSrWiseReportsClearEarlierRowsWhenNothingIsFound()
        {
            WebPage page = site.Get("ClassWiseRpt.aspx");
            page = site.Post(page, ("txtfromdate", "01/06/2026"), ("txttodate", "30/06/2026"), ("btnShow", "Show"));
            // The whole of June gives three rows. A month with no sales must then show the message
            // with none of the earlier rows left under it.
            Assert.Equal(3, Rows(page.Html).Count);
            page = site.Post(page, ("txtfromdate", "01/01/2025"), ("txttodate", "31/01/2025"), ("btnShow", "Show"));
            Assert.Equal("No data found", page.Text("lblError"));
            Assert.Empty(Rows(page.Html));

            page = site.Pick(site.Get("srwiserpt.aspx"), "impDropDownList", "IMP01");
            page = site.Post(page, ("txtfromdate", "01/05/2026"), ("txttodate", "30/06/2026"), ("btnShow", "Show"));
            Assert.NotEmpty(Rows(page.Html));
            page = site.Post(page, ("txtfromdate", "01/01/2025"), ("txttodate", "31/01/2025"), ("btnShow", "Show"));
            Assert.Equal("No data found", page.Text("lblError"));
            Assert.Empty(Rows(page.Html));
        }

        [Fact]
        public void SrWiseReportListsSrsThenTheChosenSrsItems()
        {
            WebPage page = site.Pick(site.Get("srwiserpt.aspx"), "impDropDownList", "IMP02");
            Assert.Equal(new[] { "", "Agrabad", "Halishahar" }, page.Options("baseDropDownList"));
            page = site.Post(page, ("txtfromdate", "01/06/2026"), ("txttodate", "20/06/2026"), ("btnShow", "Show"));
            // The cells are the base, G1, the SR's name and id, the quantity, the value in
            // thousands, and a cell left empty once the button's tags are stripped.
            Assert.Equal(new[] { "Agrabad", "G1", "Faruk Hossain", "SR05", "50", "4.60", "" }, Rows(page.Html)[0]);
            Assert.Equal(new[] { "Halishahar", "G1", "Rubel Mia", "SR07", "80", "1.60", "" }, Rows(page.Html)[1]);
            Assert.Equal("130.00", page.Text("lbltotalqty"));
            Assert.Equal("6.20", page.Text("lbltotalvalue"));
            // Regex.Match takes the first Select button, which belongs to Agrabad's SR05 row.
            string button = Regex.Match(page.Html, "name=\"([^\"]*btnSelect)\"").Groups[1].Value;
            page = site.Post(page, (button, "Select"));
            // The detail lines give 30 × 100 / 1000 = 3.00 and 20 × 80 / 1000 = 1.60, which add up
            // to the summary's 50 and 4.60.
            Assert.Matches("(?s)1001.*Amoxicillin 500.*SR05.*30.*3.00", page.Html);
            Assert.Matches("(?s)1005.*Cefixime 200.*SR05.*20.*1.60", page.Html);
            Assert.Equal("50.00", page.Text("lblDtotalqty"));
            Assert.Equal("4.60", page.Text("lblDtotalvalue"));
        }

        [Fact]
        public void SrWiseDetailCountsTheSameLinesAsTheSummary()
        {
            // IMP01's June to D101 (Mirpur, G1): T0001 is posted, T0007 is not.
            WebPage page = site.Pick(site.Get("srwiserpt.aspx"), "impDropDownList", "IMP01");
            page = site.Post(page, ("txtfromdate", "01/06/2026"), ("txttodate", "30/06/2026"), ("btnShow", "Show"));
            Assert.Equal(new[] { "Mirpur", "G1", "Habib Rahman", "SR01", "150" }, Rows(page.Html)[0].Take(5));
            page = site.Post(page, (Regex.Match(page.Html, "name=\"([^\"]*btnSelect)\"").Groups[1].Value, "Select"));
            // The detail must total exactly the summary row's 150, so both must pick the same
            // transfer lines.
            Assert.Equal("150.00", page.Text("lblDtotalqty"));
        }

        [Fact]
        public void SrWiseReportWantsAnImporter()
        {
            WebPage page = site.Get("srwiserpt.aspx");
            page = site.Post(page, ("txtfromdate", "01/06/2026"), ("txttodate", "20/06/2026"), ("btnShow", "Show"));
            Assert.Equal("Plz Select Importer", page.Text("lblError"));
        }

        [Fact]
        public void PrintBillShowsTheInvoiceWithTheAmountInWords()
        {
            WebPage page = site.Get("PrintBill.aspx?TrnNo=T0003");
            Assert.Equal("Beta Traders", page.Text("lblImporterName"));
            Assert.Equal("TAX-1002", page.Text("lblImpTax"));
            Assert.Equal("IVN0003", page.Text("lblInvoiceNo"));
            Assert.Equal("15/06/2026", page.Text("lblInvoiceDate"));
            Assert.Equal("Agrabad Distribution", page.Text("lblPartyName"));
            // The row numbered 2 reads 20 × 80.00 = 1600.00, which leaves 3000.00 of the 4600.00
            // total to the other line.
            Assert.Equal(new[] { "2", "1005", "Cefixime 200", "20", "80.00", "0", "1600.00" }, Rows(page.Html)[1]);
            Assert.Equal("4600.00", page.Text("lblTotal"));
            // The amount in words drops the decimals: 4600.00 becomes Four Thousand Six Hundred.
            Assert.Equal("Four Thousand Six Hundred", page.Text("lblTakaInword"));
        }
    }

    public class OpeningPagesTests
    {
        private readonly SiteClient site = SiteClient.SignIn();
        /// <summary>
        /// Ticks / 10000 counts milliseconds, and % 1000000 keeps their last six digits (…123456789
        /// gives 456789). The same Tag therefore comes back only after 1,000,000 ms, about 17
        /// minutes.
        /// </summary>
        private static readonly string Tag = (DateTime.Now.Ticks / 10000 % 1000000).ToString();

        /// <summary>Fills the opening page for importer IMP30 (region R1, zone Z2, base Sylhet) and saves, the given fields set.</summary>
        private WebPage Open(string path, params (string name, string value)[] set)
        {
            // Region and importer are picked before the rest is posted with Save. The set pairs
            // come after the defaults, so a test can pass another value, such as Select, for a
            // default field.
            WebPage page = site.Pick(site.Get(path), "regionDropDownList", "R1");
            page = site.Pick(page, "impDropDownList", "IMP30");
            var fields = new List<(string name, string value)> { ("zoneDropDownList", "Z2"), ("BaseDropDownList", "B30"),
                ("locationDropDownList", "BD"), ("txtaddress1", "Road 1"), ("btnsave", "Save") };
            return site.Post(page, fields.Concat(set).ToArray());
        }

        private WebPage RetailerList(string imp)
        {
            return site.Pick(site.Get("rtl_list.aspx"), "impDropDownList", imp);
        }

        [Fact]
        public void OpenedDistributorIsListedForItsImporter()
        {
            WebPage page = Open("distopen.aspx", ("txtdistcode", "D3" + Tag), ("txtdistname", "Test Distribution"));
            Assert.Equal("New Distributor Open Successfully", page.Text("lblmsg"));
            // A successful save empties the code box.
            Assert.Equal("", page.Fields()["txtdistcode"]);
            Assert.Contains("D3" + Tag, RetailerList("IMP30").Options("DistDropDownList"));
        }

        [Fact]
        public void OpenedRetailerIsFoundUnderItsImporterAndDistributor()
        {
            var dists = site.Pick(site.Get("RTLopen.aspx"), "impDropDownList", "IMP02").Options("DistDropDownList");
            // RTLopen lists an importer's distributors after a Select entry.
            Assert.Equal(new[] { "Select", "D201", "D202" }, dists);
            WebPage page = Open("RTLopen.aspx", ("DistDropDownList", "D301"), ("txtrtlcode", "R3" + Tag), ("txtrtlname", "Test Pharmacy " + Tag));
            Assert.Equal("New Retailer Open Successfully", page.Text("lblmsg"));
            page = site.Post(RetailerList("IMP30"), ("DistDropDownList", "D301"), ("btnSearch", "Search"));
            // Cell 1 holds the distributor's name, not its code D301.
            Assert.Contains(ReportPagesTests.Rows(page.Html), r => r[0] == "R3" + Tag && r[1] == "Sylhet Distribution" && r[2] == "Test Pharmacy " + Tag);
        }

        [Fact]
        public void OpeningRefusesMissingInputAndAnExistingCode()
        {
            string code = "D3X" + Tag;
            Assert.Equal("Please input Required Field", Open("distopen.aspx", ("txtdistcode", code)).Text("lblmsg"));
            // An empty name gives the input message, while a zone left at Select gives the
            // selection message.
            Assert.Equal("Please Select Required Field", Open("distopen.aspx", ("txtdistcode", code), ("txtdistname", "X"), ("zoneDropDownList", "Select")).Text("lblmsg"));
            foreach (string path in new[] { "distopen.aspx", "RTLopen.aspx" })
            {
                // The list names both pages' code and name boxes, so the same pairs fit either
                // page.
                var fields = new[] { ("txtdistcode", code), ("txtrtlcode", code), ("txtdistname", "X"), ("txtrtlname", "X"), ("txtaddress1", "Road 1"), ("btnsave", "Save") };
                // Posted without region, importer, zone or base, the save is refused with the
                // input message.
                Assert.Equal("Please input Required Field", site.Post(site.Get(path), fields).Text("lblmsg"));
                // A base left at Select gets the input message, not the selection message that a
                // Select zone gets.
                Assert.Equal("Please input Required Field", Open(path, fields.Concat(new[] { ("BaseDropDownList", "Select") }).ToArray()).Text("lblmsg"));
            }
            // None of the refused saves may have created the distributor.
            Assert.DoesNotContain(code, RetailerList("IMP30").Options("DistDropDownList"));
            // D201 already exists under IMP02, so its code is refused even when opened under
            // IMP30.
            Assert.Equal("This Distributor Code Already Exist", Open("distopen.aspx", ("txtdistcode", "D201"), ("txtdistname", "X")).Text("lblmsg"));
            Assert.Equal("This Retailer Code Already Exist",
                Open("RTLopen.aspx", ("DistDropDownList", "D301"), ("txtrtlcode", "RT1011"), ("txtrtlname", "X")).Text("lblmsg"));
            // A location left at Select gives the selection message on the retailer page.
            Assert.Equal("Please Select Required Field",
                Open("RTLopen.aspx", ("DistDropDownList", "D301"), ("txtrtlcode", code), ("txtrtlname", "X"), ("locationDropDownList", "Select")).Text("lblmsg"));
            WebPage page = site.Post(RetailerList("IMP30"), ("btnSearch", "Search"));
            Assert.DoesNotContain(ReportPagesTests.Rows(page.Html), r => r[0] == code);
        }

        [Fact]
        public void OpeningPagesRefuseUsersWhoAreNotAdmins()
        {
            var user = SiteClient.SignIn("user1", "user123");
            string code = "U3" + Tag;
            foreach (string path in new[] { "distopen.aspx", "RTLopen.aspx" })
            {
                WebPage page = user.Get(path);
                Assert.Equal("You have no permission to access this page", page.Text("lblmsg"));
                // The refusal comes on the first load too, where the region list is left empty.
                Assert.Empty(page.Options("regionDropDownList"));
                page = user.Post(user.Pick(page, "impDropDownList", "IMP30"), ("BaseDropDownList", "B30"), ("DistDropDownList", "D301"), ("locationDropDownList", "BD"),
                    ("txtdistcode", code), ("txtrtlcode", code), ("txtdistname", "X"), ("txtrtlname", "X"), ("txtaddress1", "Road 1"), ("btnsave", "Save"));
                Assert.Equal("You have no permission to access this page", page.Text("lblmsg"));
                // Nothing was saved: an admin can still open the code.
                page = Open(path, ("DistDropDownList", "D301"), ("txtdistcode", code), ("txtrtlcode", code), ("txtdistname", "X"), ("txtrtlname", "X"));
                Assert.StartsWith("New ", page.Text("lblmsg"));
            }
        }
    }
}
