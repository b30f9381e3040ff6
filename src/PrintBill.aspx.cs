/*
 * Renders a printable bill for the transaction number passed in the query string. LoadMasterData
 * fills the item repeater, the totals and the amount in words, and LoadBill fills the importer and
 * party header from the first matching row. Nothing loads on a postback or when TrnNo is missing
 * or blank. NumberToText spells the whole amount in groups of three digits, using Thousand,
 * Million and Billion.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class PrintBill : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        // Query string keys are matched without regard to case, so "TRNno" below reads the same
        // value that is tested here as "TrnNo".
        if (!Page.IsPostBack && !string.IsNullOrWhiteSpace(Request.QueryString["TrnNo"]))
        {
            string TRNno = Request.QueryString["TRNno"];
            LoadMasterData(TRNno);
            LoadBill(TRNno);
        }


    }
    private static string SqlText(string value)
    {
        // Doubles single quotes so the value stays inside its quoted SQL literal.
        return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// Joins the transaction lines to the distributor through IMPOUTCODEDI and the importer code,
    /// and to the importer itself. DISTINCT merges repeated rows, only the first row is shown, and
    /// with no match the labels keep their markup values.
    /// </summary>
    private void LoadBill(string trnNo)
    {
        String SQLString = "SELECT distinct(im.IMPORTER_NAME) impName,im.ADDR1,im.ADDR2,im.ADDR3,im.CONTACT_NUMBER,im.EMAIL, DS.DIST_NAME,DS.ADDR2 daddr2,ds.ADDR3 daddr3,\r\nds.CONTACT_NUMBER dconno,TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,im.TAXNO,io.INVNO   \r\nFROM RINDS.I_TBL_IMPTRN_OUT io,RINDS.I_TBL_DIST ds,RINDS.I_TBL_IMPORTER im\r\nWHERE IO.TRNNO='" + SqlText(trnNo) + "'\r\nAND io.IMPOUTCODEDI= ds.DIST_CODE\r\nand io.IMPCODE=ds.IMPORTER_CODE\r\nand io.IMPCODE=im.IMPORTER_CODE";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(SQLString, "Cat");
        int cntRow = ds.Tables[0].Rows.Count;
        if (cntRow > 0)
        {
            lblImporterName.Text = ds.Tables[0].Rows[0]["impName"].ToString();
            lblImpAddrs1.Text = ds.Tables[0].Rows[0]["ADDR1"].ToString();
            lblImpAddrs2.Text = ds.Tables[0].Rows[0]["ADDR2"].ToString();
            lblImpAddrs3.Text = ds.Tables[0].Rows[0]["ADDR3"].ToString();
            lblImpPhone.Text = ds.Tables[0].Rows[0]["CONTACT_NUMBER"].ToString();
            lblImpEmail.Text = ds.Tables[0].Rows[0]["EMAIL"].ToString();
            lblImpTax.Text = ds.Tables[0].Rows[0]["TAXNO"].ToString();
            lblInvoiceDate.Text = ds.Tables[0].Rows[0]["UDT"].ToString();
            // The stored INVNO is shown with an "IVN" prefix, e.g. 57 becomes IVN57.
            lblInvoiceNo.Text = "IVN"+ds.Tables[0].Rows[0]["INVNO"].ToString();
            lblPartyName.Text=ds.Tables[0].Rows[0]["DIST_NAME"].ToString();
            lblPartyPhone.Text = ds.Tables[0].Rows[0]["dconno"].ToString();
            lblPartyAddrs.Text = ds.Tables[0].Rows[0]["daddr2"].ToString();
        }
    }
    /// <summary>
    /// Each item row gets a serial number in OID order, a fixed Disc of '0', and VALUE = QTY ×
    /// LANDING_COST, e.g. 4 at 12.50 gives 50.00.
    /// </summary>
    private void LoadMasterData(string trnNo)
    {
        String SQLString = "SELECT ROW_NUMBER() OVER (ORDER BY IO.OID) SL, IO.ITEM_ID,ITM.ITEM_NAME, IO.QTY,IO.LANDING_COST,'0' Disc, (IO.QTY*IO.LANDING_COST) VALUE\r\nFROM RINDS.I_TBL_IMPTRN_OUT io,I_TBL_ITEM_MASTER ITM,RINDS.I_TBL_IMPORTER im\r\nWHERE IO.TRNNO='"+SqlText(trnNo)+"'\r\nAND IO.IMPCODE=IM.IMPORTER_CODE\r\nAND IM.COUNTRY_CODE=ITM.COUNTRY_CODE\r\nAND IO.ITEM_ID=ITM.ITEM_CODE";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(SQLString, "Cat");
        rptItems.DataSource = ds;
        rptItems.DataBind();
        decimal sumtotal = 0;
        decimal value=0;
        for (int i = ds.Tables[0].Rows.Count, j = 0; i > j; ++j)
        {
            value=Convert.ToDecimal(ds.Tables[0].Rows[j]["VALUE"].ToString());
            sumtotal += value;
        }
        // Subtotal and total show the same sum, since no discount or tax is applied to it.
        lblSubTotal.Text=sumtotal.ToString("#0.00");
        lblTotal.Text = sumtotal.ToString("#0.00");
        // Convert.ToInt32 rounds the decimal total to the nearest whole number, sending halves to
        // the even neighbour (120.50 gives 120, 121.50 gives 122), so only whole units are spelled
        // out.
        int intAmt = string.IsNullOrEmpty(sumtotal.ToString()) ? 0 : Convert.ToInt32(sumtotal);
        lblTakaInword.Text=NumberToText(intAmt);
    }
    private string NumberToText(int number)
    {
        Boolean AndFlag = false;
        //Returns the number in words    
        if (number == 0)
            return "Zero";

        // AndFlag is fixed to false, so "and" is empty and no "and" word is inserted.
        string and = AndFlag ? "and " : ""; // deals with grammatical issues, i.e. should "one hundred and one" be "one hundred one" instead?
        int[] num = new int[4];
        int first = 0;
        int u, h, t;
        StringBuilder sb = new StringBuilder();
        // int.MinValue is answered with fixed text because negating it would overflow back to
        // itself.
        if (number == int.MinValue)
            return "Minus Two Billion One Hundred " + and + "Forty Seven Million Four Hundred " + and + "Eighty Three Thousand Six Hundred " + and + "Forty Eight";

        if (number < 0)
        {
            sb.Append("Minus ");
            number = -number;
        }

        string[] words0 = { "", "One ", "Two ", "Three ", "Four ", "Five ", "Six ", "Seven ", "Eight ", "Nine " };
        string[] words1 = { "Ten ", "Eleven ", "Twelve ", "Thirteen ", "Fourteen ", "Fifteen ", "Sixteen ", "Seventeen ", "Eighteen ", "Nineteen " };
        string[] words2 = { "Twenty ", "Thirty ", "Forty ", "Fifty ", "Sixty ", "Seventy ", "Eighty ", "Ninety " };
        string[] words3 = { "Thousand ", "Million ", "Billion " };

        // Splits the number into three-digit groups: for 1,234,567, num[0]=567,
        // num[1]=1234-1000=234, num[2]=1 and num[3]=0.
        num[0] = number % 1000;           // units
        num[1] = number / 1000;
        num[2] = number / 1000000;
        num[1] = num[1] - 1000 * num[2];  // thousands
        num[3] = number / 1000000000;     // billions
        num[2] = num[2] - 1000 * num[3];  // millions

        // Finds the highest non-zero group. first stays 0 when only the units group is used,
        // because the loop never tests num[0].
        for (int i = 3; i > 0; i--)
        {
            if (num[i] != 0)
            {
                first = i;
                break;
            }
        }
        // Each non-zero group is spelled as hundreds, then tens and ones, then its scale word. For
        // 1,234,567 this gives One Million Two Hundred Thirty Four Thousand Five Hundred Sixty
        // Seven.
        for (int i = first; i >= 0; i--)
        {
            if (num[i] == 0) continue;
            u = num[i] % 10;              // ones 
            t = num[i] / 10;
            h = num[i] / 100;             // hundreds
            t = t - 10 * h;               // tens
            if (h > 0) sb.Append(words0[h] + "Hundred ");
            if (u > 0 || t > 0)
            {
                if (h > 0 || i < first) sb.Append(and);
                // A tens digit of 1 picks the teen word by the ones digit, e.g. 15 gives Fifteen;
                // tens of 2 or more index words2 starting from Twenty.
                if (t == 0)
                    sb.Append(words0[u]);
                else if (t == 1)
                    sb.Append(words1[u]);
                else
                    sb.Append(words2[t - 2] + words0[u]);
            }
            if (i != 0) sb.Append(words3[i - 1]);
        }
        // Every word carries a trailing space, which TrimEnd removes from the end.
        return sb.ToString().TrimEnd();
    }

}
