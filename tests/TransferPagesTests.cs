/*
 * Exercises the stock transfer pages: postbacks fill their lists, and each page's web methods are
 * called through SiteClient.Call with arguments built by Args and Line. Stock is read through
 * CheckItem before and after each change, so the tests check differences rather than absolute
 * amounts that other tests also move. AddListDeleteSave runs the same add, list, delete and save
 * sequence against both the SS and the distributor page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace RindsWeb.Tests
{
    /// <summary>The transfer pages SSTI, SSTO and DistTO: lists by postback, web methods called as the PageMethods proxy does.</summary>
    public class TransferPagesTests
    {
        /// <summary>
        /// Shared sender and receiver arguments; Line copies them, so no test alters these.
        /// </summary>
        private static readonly Dictionary<string, object> SsToD202 = Args("sscode", "SS02", "distid", "D202");
        private static readonly Dictionary<string, object> D202ToRt2021 = Args("distcode", "D202", "rtlcode", "RT2021");

        [Fact]
        public void SstiReceivesATransferIntoTheSsStock()
        {
            var c = SiteClient.SignIn();
            // Choosing SS02 posts back, which fills the transfer number list for that SS.
            Assert.Contains("T0006", Choose(c, "SSTI.aspx", ("ssDropDownList", "SS02")).Options("TrnNoDropDownList"));
            // The lines come back as dictionaries with string values, keyed by column names such
            // as ITEM_ID and QTY.
            var lines = Lines(c.Call("SSTI.aspx", "LoadDR", Args("sscode", "SS02", "trnno", "T0006")));
            Assert.NotEmpty(lines);
            // The SS stock before receiving, read item by item through SSTO's CheckItem.
            var before = lines.Select(l => Stock(c, "SSTO.aspx", "sscode", "SS02", (string)l["ITEM_ID"])).ToList();

            Assert.Equal("Add Successful!", c.Call("SSTI.aspx", "SaveY", Args("trnno", "T0006", "sscode", "SS02")));
            for (int i = 0; i < lines.Count; i++)
            {
                int received = int.Parse((string)lines[i]["QTY"]) + int.Parse((string)lines[i]["SAM_QTY"]);
                // Each line adds its quantity plus its sample quantity: with QTY "10", SAM_QTY "2"
                // and 50 before, the stock must read 62.
                Assert.Equal(before[i] + received, Stock(c, "SSTO.aspx", "sscode", "SS02", (string)lines[i]["ITEM_ID"]));
            }
            // Once received, the transfer must drop out of the list for that SS.
            Assert.DoesNotContain("T0006", Choose(c, "SSTI.aspx", ("ssDropDownList", "SS02")).Options("TrnNoDropDownList"));
            // A second sample user sees only SS01 after the placeholder, so the list depends on
            // who is signed in.
            Assert.Equal(new[] { "Select", "SS01" }, SiteClient.SignIn("user1", "user123").Get("SSTI.aspx").Options("ssDropDownList"));
        }

        [Fact]
        public void WebMethodsRefuseCallersWhoAreNotSignedIn()
        {
            var c = SiteClient.SignIn();
            int before = Stock(c, "SSTO.aspx", "sscode", "SS01", "1001"), distBefore = Stock(c, "DistTO.aspx", "distcode", "D101", "1001");
            foreach (var (page, method, args) in new[] { ("SSTI.aspx", "LoadDR", Args("sscode", "SS01", "trnno", "T0005")),
                ("SSTI.aspx", "SaveY", Args("trnno", "T0005", "sscode", "SS01")),
                ("SSTO.aspx", "SaveImpTO", Line(Args("sscode", "SS01", "distid", "D101"), "1001", "Amoxicillin 500", "1")),
                ("DistTO.aspx", "SaveImpTO", Line(Args("distcode", "D101", "rtlcode", "RT1011"), "1001", "Amoxicillin 500", "1")) })
            {
                // A fresh client has no session cookie, so each call must be refused with a status
                // other than 200 and a sign-in message.
                WebPage answer = new SiteClient().Answer(page, method, args);
                Assert.NotEqual(HttpStatusCode.OK, answer.Status);
                Assert.Contains("Please sign in", answer.Html);
            }
            // Unchanged stock shows that the refused saves wrote nothing.
            Assert.Equal(before, Stock(c, "SSTO.aspx", "sscode", "SS01", "1001"));
            Assert.Equal(distBefore, Stock(c, "DistTO.aspx", "distcode", "D101", "1001"));
        }

        [Fact]
        public void SstoAddsListsDeletesAndSavesAll()
        {
            var c = SiteClient.SignIn();
            WebPage page = Choose(c, "SSTO.aspx", ("impDropDownList", "IMP02"), ("ssDropDownList", "SS02"));
            Assert.Contains("D202", page.Options("distDropDownList"));
            // Picking the distributor posts back, and the answer must keep it selected.
            Assert.Equal("D202", c.Pick(page, "distDropDownList", "D202").Fields()["distDropDownList"]);
            // The fourth argument lists pending lines through LoadDR, and the fifth is what SaveY
            // receives.
            AddListDeleteSave(c, "SSTO.aspx", "sscode", SsToD202, Args("sscode", "SS02", "distcode", "D202", "status", "N"), Args("sscode", "SS02", "distcode", "D202"));
        }

        [Fact]
        public void DistToAddsListsDeletesAndSavesAll()
        {
            var c = SiteClient.SignIn();
            WebPage page = Choose(c, "DistTO.aspx", ("impDropDownList", "IMP02"), ("distDropDownList", "D202"));
            Assert.Contains("RT2021", page.Options("retailDropDownList"));
            Assert.Equal("RT2021", c.Pick(page, "retailDropDownList", "RT2021").Fields()["retailDropDownList"]);
            AddListDeleteSave(c, "DistTO.aspx", "distcode", D202ToRt2021, Args("distcode", "D202", "rtlcode", "RT2021", "status", "N", "impcode", "BD"),
                Args("distcode", "D202", "rtlcode", "RT2021", "RefNo", "REF-6"));
        }

        [Fact]
        public void SendingAnItemWithoutAStockRowTakesItOffTheSender()
        {
            var c = SiteClient.SignIn();
            // On the sample data SS01 and D101 hold no stock row of item 1004.
            foreach (var (page, ownerArg, who) in new[] { ("SSTO.aspx", "sscode", Args("sscode", "SS01", "distid", "D101")),
                ("DistTO.aspx", "distcode", Args("distcode", "D101", "rtlcode", "RT1011")) })
            {
                string owner = (string)who[ownerArg];
                // The expected stock is whatever CheckItem reports for the missing row, less the
                // one unit sent.
                int before = Stock(c, page, ownerArg, owner, "1004");
                Assert.Equal("Add Successful!", c.Call(page, "SaveImpTO", Line(who, "1004", "Vitamin C 250", "1")));
                Assert.Equal(before - 1, Stock(c, page, ownerArg, owner, "1004"));
            }
        }

        [Fact]
        public void UnknownItemOrQuantityIsRefusedAndNotAdded()
        {
            var c = SiteClient.SignIn();
            Assert.Equal("Invalid ID!", c.Call("SSTO.aspx", "CheckItem", Args("itemid", "9999", "sscode", "SS02", "areacode", "BD")));
            Assert.Equal("Invalid ID!", c.Call("DistTO.aspx", "CheckItem", Args("itemid", "9999", "distcode", "D202", "areacode", "BD")));
            var ssLines = Args("sscode", "SS02", "distcode", "D202", "status", "N");
            var distLines = Args("distcode", "D202", "rtlcode", "RT2021", "status", "N", "impcode", "BD");
            // Pending line counts are taken before the refused saves, so equal counts afterwards
            // show that nothing was added.
            int ssPending = Lines(c.Call("SSTO.aspx", "LoadDR", ssLines)).Count, distPending = Lines(c.Call("DistTO.aspx", "LoadDR", distLines)).Count;

            Assert.Equal("Input Valid Item ID!", c.Call("SSTO.aspx", "SaveImpTO", Line(SsToD202, "9999", "Invalid ID!", "1")));
            Assert.Equal("Input Valid Item ID!", c.Call("DistTO.aspx", "SaveImpTO", Line(D202ToRt2021, "9999", "Invalid ID!", "1")));
            // The non-numeric quantity must draw a message that is neither empty nor the success
            // text.
            Assert.DoesNotContain((string)c.Call("SSTO.aspx", "SaveImpTO", Line(SsToD202, "1002", "Paracetamol 500", "two")), new[] { "", "Add Successful!" });
            Assert.DoesNotContain((string)c.Call("DistTO.aspx", "SaveImpTO", Line(D202ToRt2021, "1002", "Paracetamol 500", "two")), new[] { "", "Add Successful!" });
            Assert.Equal(ssPending, Lines(c.Call("SSTO.aspx", "LoadDR", ssLines)).Count);
            Assert.Equal(distPending, Lines(c.Call("DistTO.aspx", "LoadDR", distLines)).Count);
        }

        [Fact]
        public void QuantityAboveTheStockWarns()
        {
            var c = SiteClient.SignIn();
            foreach (string page in new[] { "SSTO.aspx", "DistTO.aspx" })
            {
                // The warning is for a quantity above the stock: 81 over 80 warns, 80 against 80
                // gives "", and 40001 against 40000 checks the same rule on larger numbers.
                Assert.Equal("Stock Exist", c.Call(page, "CheckQty", Args("itemstk", "80", "itemqty", "81")));
                Assert.Equal("", c.Call(page, "CheckQty", Args("itemstk", "80", "itemqty", "80")));
                Assert.Equal("Stock Exist", c.Call(page, "CheckQty", Args("itemstk", "40000", "itemqty", "40001")));
                // A non-numeric quantity must not come back as the empty answer that means no
                // warning.
                Assert.NotEqual("", c.Call(page, "CheckQty", Args("itemstk", "80", "itemqty", "two")));
            }
        }

        [Fact]
        public void CheckItemWithoutSsOrDistributorAsksForOne()
        {
            var c = SiteClient.SignIn();
            // An empty SS or distributor code must draw a request to choose one, not an item
            // lookup.
            Assert.Equal("PLz select SS-Code-Name", c.Call("SSTO.aspx", "CheckItem", Args("itemid", "1002", "sscode", "", "areacode", "BD")));
            Assert.Equal("PLz select Dist-Code-Name", c.Call("DistTO.aspx", "CheckItem", Args("itemid", "1002", "distcode", "", "areacode", "BD")));
        }

        /// <summary>Adds a line of item 1002 (stock falls by quantity + sample), lists it, deletes it (stock restored), adds again and saves all.</summary>
        private static void AddListDeleteSave(SiteClient c, string page, string ownerArg, Dictionary<string, object> who, Dictionary<string, object> load, Dictionary<string, object> save)
        {
            string owner = (string)who[ownerArg];
            int before = Stock(c, page, ownerArg, owner, "1002");
            // OIDs of lines already pending before the test, so the added line can be told apart
            // from them.
            var pending = Lines(c.Call(page, "LoadDR", load)).Select(l => l["OID"]).ToList();

            Assert.Equal("Add Successful!", c.Call(page, "SaveImpTO", Line(who, "1002", "Paracetamol 500", "3", "2")));
            // Quantity 3 plus sample 2 takes 5 off the sender: from 100 the stock must read 95.
            Assert.Equal(before - 5, Stock(c, page, ownerArg, owner, "1002"));
            // Exactly one listed line must be new, and Assert.Single returns it.
            var line = Assert.Single(Lines(c.Call(page, "LoadDR", load)), l => !pending.Contains(l["OID"]));
            Assert.Equal(new object[] { "1002", "3", "2" }, new[] { line["ITEM_ID"], line["QTY"], line["SAM_QTY"] });

            Assert.Equal("Delete Successfull!", c.Call(page, "deleteTran", Args("tran", line["OID"])));
            // Deleting by OID must put the 5 units back and leave the pending list exactly as it
            // was, order included.
            Assert.Equal(before, Stock(c, page, ownerArg, owner, "1002"));
            Assert.Equal(pending, Lines(c.Call(page, "LoadDR", load)).Select(l => l["OID"]).ToList());

            Assert.Equal("Add Successful!", c.Call(page, "SaveImpTO", Line(who, "1002", "Paracetamol 500", "1")));
            Assert.Matches("^ Save All Successful! TRN-OUT-NO is \\d+$", (string)c.Call(page, "SaveY", save));
            // Saving all must leave no pending line for these parties, including the ones that
            // were there before the test.
            Assert.Empty(Lines(c.Call(page, "LoadDR", load)));
        }

        /// <summary>The stock CheckItem reports: the 6th field of its comma-separated answer.</summary>
        private static int Stock(SiteClient c, string page, string ownerArg, string owner, string item)
        {
            string answer = (string)c.Call(page, "CheckItem", Args("itemid", item, ownerArg, owner, "areacode", "BD"));
            // An answer with fewer than six fields, such as "Invalid ID!", makes the index throw,
            // so a failed lookup fails the test here.
            return int.Parse(answer.Split(',')[5]);
        }

        private static WebPage Choose(SiteClient c, string path, params (string list, string value)[] picks)
        {
            WebPage page = c.Get(path);
            // Each pick posts back the page returned by the one before it, so later lists reflect
            // earlier choices.
            foreach (var p in picks) page = c.Pick(page, p.list, p.value);
            return page;
        }

        private static Dictionary<string, object> Line(Dictionary<string, object> who, string item, string name, string qty, string sample = "")
        {
            // A copy, so the shared party dictionaries stay unchanged; price, class, group and
            // date are fixed, and the sample quantity defaults to "".
            var args = new Dictionary<string, object>(who);
            foreach (var a in Args("itemid", item, "itemname", name, "qty", qty, "sam_qty", sample, "landingprice", "22", "itemclass", "Analgesic",
                "itemsubclass", "Antipyretic", "trndate", "", "itemgroup", "G1")) args[a.Key] = a.Value;
            return args;
        }

        private static Dictionary<string, object> Args(params object[] pairs)
        {
            var args = new Dictionary<string, object>();
            // Arguments alternate key and value, and a repeated key keeps its last value; an odd
            // count throws at pairs[i + 1].
            for (int i = 0; i < pairs.Length; i += 2) args[(string)pairs[i]] = pairs[i + 1];
            return args;
        }

        private static List<Dictionary<string, object>> Lines(object d)
        {
            // The result must be the object[] of JSON objects that JavaScriptSerializer makes from
            // an array; any other shape throws on the cast.
            return ((object[])d).Cast<Dictionary<string, object>>().ToList();
        }
    }
}
