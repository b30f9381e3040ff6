/*
 * Builds a sales-representative report: after the session login check, it lists importers for the
 * session country, fills a base filter with that importer's distinct rep base names, then sums
 * quantity and value per base, group and rep over a date range into repeater rpt2. Clicking a
 * rep's command button reruns the query for that one rep, split by item, into GridView2 with its
 * own totals. Both report handlers read the same date boxes and importer selection. They total the
 * returned rows in a loop, and their total controls stay hidden until a query returns rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;

public partial class srwiserpt : System.Web.UI.Page
{
    /// <summary>
    /// Each query assigns a new ClsPrgWeb("OleDb") to this field before it runs.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        // Page_Load has no try block, so a missing COUNTRY_CODE entry throws here.
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        if (!Page.IsPostBack)
        {
            LoadImp();
            // Both sets of total controls start hidden and are shown only after a query returns
            // rows.
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
            txtDtotalqty.Visible = false;
            lblDtotalqty.Visible = false;
            txtDtotalvalue.Visible = false;
            lblDtotalvalue.Visible = false;
        }
    }

    /// <summary>
    /// Runs the same country-filtered importer query as the stock report, with a "Select"
    /// placeholder whose value is empty.
    /// </summary>
    private void LoadImp()
    {
        try
        {
            string user_id = Session["USERID"].ToString();
            string ut = Session["USER_TYPE"].ToString();
            string prms = Session["PRMS"].ToString();
            string countryCode = Session["COUNTRY_CODE"].ToString();
            string sql = @"SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM 
RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + countryCode + "' ORDER BY IMPORTER_CODE ASC";
            DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
            results = clsWeb.DataSetOle(sql, "Cat");
            int count = results.Tables[0].Rows.Count;
            if (count > 0)
            {
                impDropDownList.DataSource = results.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                ListItem lst = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, lst);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }
    }

    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = impDropDownList.SelectedValue;
            // The base list holds the distinct BASE_NAME values of this importer's reps in
            // I_TBL_SR.
            string sql = "select DISTINCT(BASE_NAME) BN from RINDS.I_TBL_SR where IMP_CODE='" + impcode.Replace("'", "''") + "' ORDER BY BASE_NAME";
            DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
            results = clsWeb.DataSetOle(sql, "Cat");
            int count = results.Tables[0].Rows.Count;
            if (count > 0)
            {
                baseDropDownList.DataSource = results.Tables[0];
                baseDropDownList.DataValueField = "BN";
                baseDropDownList.DataTextField = "BN";
                baseDropDownList.DataBind();
                // "All" has an empty value, so btnShow_Click adds no base condition when it is
                // chosen.
                ListItem lst = new ListItem("All", "");
                baseDropDownList.Items.Insert(0, lst);
            }
            else
            {
                // Clearing the list leaves SelectedValue "", which also means no base filter.
                baseDropDownList.Items.Clear();
                lblError.Text= "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }
    }

    protected void btnShow_Click(object sender, EventArgs e)
    {
        lblError.Text = "";
        // The dates are passed as text to Oracle TO_DATE with the DD/MM/YYYY mask, so text in
        // another layout makes the query fail.
        string fdt = txtfromdate.Text.Replace("'", "''"); string tdt = txttodate.Text.Replace("'", "''");
        string imp = impDropDownList.SelectedValue.Replace("'", "''");
        if (imp == "Select" || imp == "")
        {
            lblError.Text = "Plz Select Importer";
            return;
        }
        if ((fdt == "") || (tdt == ""))
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        string strWhere = "";
        // The checks above guarantee a non-empty importer, so this condition is always present and
        // the fixed "and" clauses that follow "where" always have something before them.
        strWhere += (string.IsNullOrEmpty(impDropDownList.SelectedValue)) ? "" : @" dt.ADDR2 in (select DISTINCT(BASE_NAME) BN from RINDS.I_TBL_SR  where IMP_CODE='" + impDropDownList.SelectedValue.Replace("'", "''") + "')";
        // SelectedItem.Text is used, but it equals the value because the list binds BN to both.
        strWhere += (string.IsNullOrEmpty(baseDropDownList.SelectedValue)) ? "" : " AND dt.ADDR2='" + baseDropDownList.SelectedItem.Text.Replace("'", "''") + "'";

        // io.udt is read with the DD/MM/YY mask. Value is sum(QTY*LANDING_COST)/1000 rounded to 2,
        // so 10 units at 250 give 2.5. The date range is inclusive at both ends.
        string sql = @"SELECT dt.ADDR2, io.GROUP_NAME,sr.SR_NAME,sr.SR_ID,sum(io.QTY) qty, round((sum(io.QTY*io.LANDING_COST)/1000),2) value
FROM RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_DIST dt, RINDS.I_TBL_SR sr
where " + strWhere + @"
and dt.ADDR2=sr.BASE_NAME
and io.IMPOUTCODEDI=dt.DIST_CODE
and io.GROUP_NAME=sr.GROUP_NAME
and io.IMPCODE=sr.IMP_CODE
and io.IMPCODE='" + imp + @"'
and io.STATUS='Y'
AND TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fdt + @"','DD/MM/YYYY')
                                          AND TO_DATE ('" + tdt + @"','DD/MM/YYYY')
group by io.GROUP_NAME,sr.SR_NAME,dt.ADDR2,sr.SR_ID
order by dt.ADDR2,io.GROUP_NAME";

        DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
        results = clsWeb.DataSetOle(sql, "Cat");
        if (results.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = results;
            rpt2.DataBind();
            // Totals add the already-rounded row values, so the value total can differ slightly
            // from rounding the grand sum once.
            decimal value = 0; decimal tqty = 0;
            int ListCount = results.Tables[0].Rows.Count;
            for (int j = 0; j < ListCount; j++)
            {
                decimal qty = Convert.ToDecimal(results.Tables[0].Rows[j]["qty"].ToString());
                tqty = tqty + qty;
                decimal vl = Convert.ToDecimal(results.Tables[0].Rows[j]["value"].ToString());
                value = value + vl;
            }
            // "#0.00" always shows two decimals, so 0.5 prints as "0.50".
            lbltotalqty.Text = tqty.ToString("#0.00");
            lbltotalvalue.Text = value.ToString("#0.00");
            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            txttotalvalue.Visible = true;
            lbltotalvalue.Visible = true;
            lblError.Text = "";
        }
        else
        {
            // An empty string yields no items, so binding it clears the repeater.
            rpt2.DataSource = "";
            rpt2.DataBind();
            lblError.Text = "No data found";
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
        }
    }

    /// <summary>
    /// CommandArgument carries the SR_ID of the clicked repeater row. The detail query ignores the
    /// base filter and narrows by rep ID and importer instead, grouping down to item. It reuses the
    /// current date boxes, so changing them before clicking changes the detail range.
    /// </summary>
    protected void btnSelect_Command(object sender, CommandEventArgs e)
    {
        string fdt = txtfromdate.Text.Replace("'", "''"); string tdt = txttodate.Text.Replace("'", "''");
        lblmsg.Text = "";
        string srId = e.CommandArgument.ToString();
        // Keeps the clicked rep's ID in the session under "oid".
        Session["oid"] = srId;
        try
        {
            string impcode = impDropDownList.SelectedValue;
            string sql = @"SELECT dt.ADDR2, io.GROUP_NAME,sr.SR_NAME,io.ITEM_ID,io.ITEM_NAME, sr.SR_ID,sum(io.QTY) qty, round((sum(io.QTY*io.LANDING_COST)/1000),2) value
FROM RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_DIST dt, RINDS.I_TBL_SR sr
where dt.ADDR2=sr.BASE_NAME
and sr.SR_ID='" + srId.Replace("'", "''") + @"'
and sr.IMP_CODE='" + impcode.Replace("'", "''") + @"'
and io.IMPOUTCODEDI=dt.DIST_CODE
and io.GROUP_NAME=sr.GROUP_NAME
and io.IMPCODE=sr.IMP_CODE
and io.STATUS='Y'
AND TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fdt + @"','DD/MM/YYYY')
                                          AND TO_DATE ('" + tdt + @"','DD/MM/YYYY')
group by io.ITEM_ID,io.ITEM_NAME,io.GROUP_NAME,sr.SR_ID,sr.SR_NAME,dt.ADDR2
order by dt.ADDR2,io.GROUP_NAME";

            DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
            results = clsWeb.DataSetOle(sql, "Cat");

            if (results.Tables[0].Rows.Count > 0)
            {
                GridView2.DataSource = results;
                GridView2.DataBind();
                decimal value = 0; decimal tqty = 0;
                int ListCount = results.Tables[0].Rows.Count;
                for (int j = 0; j < ListCount; j++)
                {
                    decimal qty = Convert.ToDecimal(results.Tables[0].Rows[j]["qty"].ToString());
                    tqty = tqty + qty;
                    decimal vl = Convert.ToDecimal(results.Tables[0].Rows[j]["value"].ToString());
                    value = value + vl;
                }
                // Detail totals use the same per-row summing and "#0.00" format as the summary
                // totals.
                lblDtotalqty.Text = tqty.ToString("#0.00");
                lblDtotalvalue.Text = value.ToString("#0.00");
                txtDtotalqty.Visible = true;
                lblDtotalqty.Visible = true;
                txtDtotalvalue.Visible = true;
                lblDtotalvalue.Visible = true;
            }
            else
            {
                txtDtotalqty.Visible = false;
                lblDtotalqty.Visible = false;
                txtDtotalvalue.Visible = false;
                lblDtotalvalue.Visible = false;
            }
        }
        catch (Exception ex)
        {
            // Detail errors show in lblmsg, separate from the summary's lblError.
            lblmsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// The empty override skips the check that controls render inside a server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
}
