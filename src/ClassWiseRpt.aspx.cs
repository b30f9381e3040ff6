/*
 * Builds a report of import quantity and value per item class for the signed-in user's country. On
 * the first request the zone list is filled for the session's COUNTRYID. Picking a zone refills
 * the importer list for the session's COUNTRY_CODE. The Show button turns the chosen zone and
 * importer into optional SQL filters and runs one aggregate query over dated outbound
 * transactions. It then binds the rows to the rpt2 repeater and sums their quantity and value into
 * the total labels. Every query builds a new ClsPrgWeb on "OleDb" and reads table 0 of the DataSet
 * it returns.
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
using System.Xml.Linq;
using System.Data.SqlClient;

public partial class ClassWiseRpt : System.Web.UI.Page
{
    
    /// <summary>
    /// Each query method replaces this with a new "OleDb" instance before using it.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The text "Null" is treated the same as a missing or empty user name.
        if (Session["username"] == null || (Session["username"].ToString() == "Null") || (Session["username"].ToString() == ""))
        {
            Response.Redirect("signin.aspx");
            // Stops the handler so nothing below runs for a user who is not signed in.
            return;
        }
        string countryCode = Session["COUNTRY_CODE"].ToString();
       
        // The zone list is loaded only on the first request, so a postback does not rebind it and
        // lose the user's selection.
        if (!this.Page.IsPostBack)
        {
            LoadAllZone();
            // The total boxes and labels stay hidden until btnShow_Click finds rows.
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
        }
    }

    private void LoadAllZone()
    {
        try
        {
            string userCode = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string prmsFlag = (Session["PRMS"].ToString());
            string countryCode = Session["COUNTRY_CODE"].ToString();
            string sessionCountryId = Session["COUNTRYID"].ToString();

            // Zones are limited to the session's COUNTRYID and sorted by name.
            String sql1 = "select ZONE_CODE,ZONE_NAME from rinds.I_TBL_ZONEMASTER where COUNTRYID='"+sessionCountryId+"' order by ZONE_NAME asc";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql1, "Cat");
            int rows = ds.Tables[0].Rows.Count;
            if (rows > 0)
            {
                zoneDownList.DataSource = ds.Tables[0];
                zoneDownList.DataValueField = "ZONE_CODE";
                zoneDownList.DataTextField = "ZONE_NAME";
                zoneDownList.DataBind();
                // Inserted after DataBind so the bind does not remove it. Its empty value tells
                // both later handlers to skip the zone filter.
                ListItem li = new ListItem("All", "");
                zoneDownList.Items.Insert(0, li);
            }
            else
            {
                // With no zones the list keeps whatever items it already had, and only the message
                // is set.
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }
    protected void zoneDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string userCode = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string prmsFlag = (Session["PRMS"].ToString());
            string countryCode = Session["COUNTRY_CODE"].ToString();
            string zoneCode = zoneDownList.SelectedValue;
                // Joining to I_TBL_LOCATION limits importers to the session country. The zone
                // clause is added only for a real zone, so "All" lists every importer in the
                // country. For example, zone Z1 appends " and im.ZONE_CODE='Z1'".
                String sql1 = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\nRINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + countryCode + "'" + (string.IsNullOrEmpty(zoneCode) ? "" : " and im.ZONE_CODE='" + zoneCode.Replace("'", "''") + "'") + " ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sql1, "Cat");
                int rows = ds.Tables[0].Rows.Count;
                if (rows > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    // The empty value for "All" means btnShow_Click adds no importer filter.
                    ListItem item = new ListItem("All", "");
                    impDropDownList.Items.Insert(0, item);
                }
                else
                {
                    // Cleared so importers from the previously chosen zone do not stay selectable.
                    impDropDownList.Items.Clear();
                    lblError.Text = "You have no assign any Importer";
                }
          
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }
   
    protected void btnShow_Click(object sender, EventArgs e)
    {
        lblError.Text = "";
        string fromdate = txtfromdate.Text;
        string todate = txttodate.Text;
        string sessionCountryId = Session["COUNTRYID"].ToString();
        // Both dates are required; nothing is queried without them.
        if (fromdate == "" || todate == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        // Each clause starts with "AND" and adds no space after it. Zone Z1 with importer I9 gives
        // "AND ZONE_CODE='Z1'AND IMPORTER_CODE='I9'", and "All" in both lists gives "".
        string filter = "";
        filter += string.IsNullOrEmpty(zoneDownList.SelectedValue) ? "" : "AND ZONE_CODE='" + zoneDownList.SelectedValue.Replace("'", "''") + "'";
        filter += string.IsNullOrEmpty(impDropDownList.SelectedValue) ? "" : "AND IMPORTER_CODE='" + impDropDownList.SelectedValue.Replace("'", "''") + "'";

        // The filter is spliced into both importer subqueries. Only STATUS 'Y' rows count, with
        // Value summed as QTY times LANDING_COST per item class. Both udt and the entered dates
        // are parsed as DD/MM/YY, so a date such as 05/03/24 must be typed in that form. The outer
        // query joins class names and sorts by name.
        String sql = @"select ic.CLASS_NAME ClassName,X.ITEM_CLASS_CODE ClassCode,X.qt Qty,X.va Value
from
(
select A.ITEM_CLASS_CODE,sum(A.QTY) qt,sum(A.Value) va
from
(
SELECT im.ITEM_CLASS_CODE,sum(io.QTY) QTY,sum(io.QTY*io.LANDING_COST) Value
FROM RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_ITEM_MASTER im
where io.IMPCODE in (select IMPORTER_CODE from rinds.I_TBL_IMPORTER where COUNTRYID='" + sessionCountryId + @"' " + filter + @")
and im.COUNTRY_CODE in (select COUNTRY_CODE from rinds.I_TBL_IMPORTER where IMPORTER_CODE in (select IMPORTER_CODE from rinds.I_TBL_IMPORTER where COUNTRYID='" + sessionCountryId + @"' " + filter + @" ))
and io.ITEM_ID=im.ITEM_CODE
and io.STATUS='Y'
and TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdate.Replace("'", "''") + @"','DD/MM/YY') 
AND TO_DATE ('" + todate.Replace("'", "''") + @"','DD/MM/YY')
group by im.ITEM_CLASS_CODE
) A 
group by A.ITEM_CLASS_CODE
) X, rinds.I_ITEM_CLASS ic
where X.ITEM_CLASS_CODE=ic.CLASS_CODE 
group by ic.CLASS_NAME,X.ITEM_CLASS_CODE,X.qt,X.va
order by ic.CLASS_NAME asc";


        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql, "Cat");
        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = ds;
            rpt2.DataBind();
            decimal totalValue = 0;
            decimal totalQty = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The columns are aliased Qty and Value. DataRow lookup by name falls back to a
                // case-insensitive match, so "qty" and "value" find them.
                decimal qty = Convert.ToDecimal(ds.Tables[0].Rows[i]["qty"].ToString());
                totalQty += qty;
                decimal value = Convert.ToDecimal(ds.Tables[0].Rows[i]["value"].ToString());
                totalValue += value;
            }
            // "#0.00" always shows two decimals; a total of 1234.5 displays as "1234.50".
            lbltotalqty.Text = totalQty.ToString("#0.00");
            lbltotalvalue.Text = totalValue.ToString("#0.00");
            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            txttotalvalue.Visible = true;
            lbltotalvalue.Visible = true;
            // The dates are cleared only after a successful report. When no data is found they
            // stay for the user to adjust.
            txtfromdate.Text = "";
            txttodate.Text = "";
            lblError.Text = "";
        }
        else
        {
            // An empty string enumerates no items, so binding it empties the repeater.
            rpt2.DataSource = "";
            rpt2.DataBind();
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
            lblError.Text = "No data found";
        }

    }
 }
