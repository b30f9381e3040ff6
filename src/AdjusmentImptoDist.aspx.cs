/*
 * Lets a signed-in user look up the lines of one importer-to-distributor transaction, then delete
 * or edit them while adjusting the matching stock rows. Page_Load fills the importer list once.
 * btnSearch_Click reads the lines for the chosen importer and transaction number and stores that
 * number in ViewState["TrnNo"]; the delete, edit and LoadGrid paths all read it from there, so a
 * search must come first. btnEdit_Command copies one line into Panel1, and btnEdit_Click writes
 * the changed quantity and cost back. Reads use a ClsPrgWeb built with "OleDb", while the queued
 * writes run as one list through a ClsPrgWeb built with "OraDb".
 */
using System;
using System.Collections;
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

public partial class AdjusmentImptoDist : System.Web.UI.Page
{
    /// <summary>
    /// Every method assigns a new instance before it queries, so this initial value is replaced
    /// before it is used.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {

        // A request with no usable username in session goes to the sign-in page, including one
        // whose username is the literal text "Null". The return stops the rest of Page_Load.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        // On the first request only, the importer list is filled and the total and both panels are
        // hidden until a search or edit shows them.
        if (!Page.IsPostBack)
        {
            LoadImp();
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            Panel1.Visible = false;
            Panel2.Visible = false;
        }
    }
    /// <summary>
    /// Doubles every single quote so the value stays inside the quoted SQL literal it is joined
    /// into, e.g. O'Neil becomes O''Neil; null is returned as null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// Fills impDropDownList with importers whose location belongs to the session country. Each
    /// item shows "code--name" and posts the code, and an empty-valued "Select" item is put first
    /// so nothing is chosen by default.
    /// </summary>
    private void LoadImp()
    {
        try
        {
            string uid = Session["USERID"].ToString();
            string utype = Session["USER_TYPE"].ToString();
            string prms = Session["PRMS"].ToString();
            string countryID = Session["COUNTRY_CODE"].ToString();
            // Importers are tied to the country through I_TBL_LOCATION: the importer's
            // COUNTRY_CODE holds a location code, and that location's COUNTRYCODE is compared with
            // the session value.
            string SQLString = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\nRINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + SqlText(countryID) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQLString, "Cat");
            int cntRow = ds.Tables[0].Rows.Count;
            if (cntRow > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);
            }
            else
            {
                // With no rows the list stays unbound, so btnSearch_Click stops at its importer
                // check.
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a missing session key, is shown in lblError rather than
            // raised.
            lblError.Text = ex.Message;
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {

        string trno = txtTransactionNo.Text;
        string impcode = impDropDownList.SelectedValue;
        // Both inputs are required. The "Select" comparisons also catch the placeholder text,
        // although the placeholder posts an empty value.
        if (impcode == "Select" || impcode == "")
        {
            lblError.Text = "Plz Select Importer Code";
            return;
        }
        if (trno == "Select" || trno == "")
        {
            lblError.Text = "Plz input Transaction No";
            return;
        }
        // Lines are filtered by both importer and transaction number, unlike LoadGrid, which
        // filters by transaction number only.
        string SQLString = "SELECT ITEM_ID,ITEM_NAME,QTY,LANDING_COST,TO_CHAR(UDT,'DD/MM/YYYY') UDT,GROUP_NAME,OID FROM RINDS.I_TBL_IMPTRN_OUT WHERE IMPCODE='" + SqlText(impcode) + "' and TRNNO='" + SqlText(trno) + "'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(SQLString, "Cat");
        if (ds.Tables[0].Rows.Count > 0)
        {
            // The number is kept in view state because the text box is cleared below, and the
            // delete and edit handlers and LoadGrid read it from here.
            ViewState["TrnNo"] = trno;
            rpt.DataSource = ds;
            rpt.DataBind();

            decimal sum = 0;
            // Adds QTY over every row: quantities 5 and 2.5 show as 7.50, since the format keeps
            // at least one integer digit and two decimals.
            for (int i = ds.Tables[0].Rows.Count, j = 0; i > j; ++j)
            {
                decimal qty = Convert.ToDecimal(ds.Tables[0].Rows[j]["QTY"].ToString());
                sum += qty;
            }
            lbltotalqty.Text = sum.ToString("#0.00");
            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            lblError.Text = "";
            txtTransactionNo.Text = "";
        }
        else
        {
            // Binding the empty result clears rows left from an earlier search.
            rpt.DataSource = ds;
            rpt.DataBind();
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            lblError.Text = "No data Found";
        }
    }
    /// <summary>
    /// Removes one item line of the remembered transaction, chosen by the command argument, and
    /// reverses its stock effect. The importer's NR stock gets back QTY plus SAMPLE_QTY, and if a
    /// matching distributor-in line exists, the distributor's NR stock loses its QTY plus
    /// SAMPLE_QTY. Statements are only queued in deleteList and run together near the end.
    /// </summary>
    protected void btnDelete_Command(object sender, CommandEventArgs e)
    {
        try
        {
            string itemid = e.CommandArgument.ToString();
            // This throws if no search has stored TrnNo yet; the catch below turns that into a
            // message.
            string TRNno = ViewState["TrnNo"].ToString();
            string impcode = impDropDownList.SelectedValue;
            // Both sides of the line are deleted in one transaction, the distributor side only with
            // the importer side.
            ArrayList deleteList = new ArrayList();
            //Delete for Importer Transaction
            string SQLString = "SELECT IMPCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST,TRNNO FROM RINDS.I_TBL_IMPTRN_OUT WHERE ITEM_ID='" + SqlText(itemid) + "' and TRNNO='" + SqlText(TRNno) + "'";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQLString, "Cat");
            int cntRow = ds.Tables[0].Rows.Count;
            if (cntRow > 0)
            {
                // Quantities are read as Int32; QTY 10 with SAMPLE_QTY 2 gives a totalQty of 12 to
                // return to stock.
                int imptotalQty = Convert.ToInt32(ds.Tables[0].Rows[0]["QTY"].ToString());
                int sampleQty = Convert.ToInt32(ds.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                int totalQty = imptotalQty + sampleQty;
                string impCode = ds.Tables[0].Rows[0]["IMPCODE"].ToString();
                string itemId = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                decimal lndCost = Convert.ToDecimal(ds.Tables[0].Rows[0]["LANDING_COST"].ToString());
                // Puts the transaction number back into the text box; LoadGrid at the end clears
                // it again.
                txtTransactionNo.Text = ds.Tables[0].Rows[0]["TRNNO"].ToString();
                string SQLCheckStk = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(impCode) + "' AND ITEM_ID='" + SqlText(itemId) + "'";
                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(SQLCheckStk, "Cat");
                int cntds1row = ds1.Tables[0].Rows.Count;
                // Without an NR stock row for this importer and item nothing is queued, so the
                // line stays and the distributor side below is skipped as well.
                if (cntds1row > 0)
                {
                    // Adds the full returned amount to stock; with the 12 computed above, QTY
                    // becomes QTY+12.
                    String SQLStkStmnt = "update RINDS.I_TBL_STK set QTY=QTY+" + totalQty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(impCode) + "' AND ITEM_ID='" + SqlText(itemId) + "'";
                    deleteList.Add(SQLStkStmnt);
                    if (deleteList.Count > 0)
                    {
                        String delTransStmt = "DELETE from RINDS.I_TBL_IMPTRN_OUT where ITEM_ID='" + SqlText(itemid) + "' and TRNNO='" + SqlText(TRNno) + "'";
                        deleteList.Add(delTransStmt);
                        if (deleteList.Count > 0)
                        {
                            lblError.Text = "Delete Successfull!";
                        }
                        else
                        {
                            lblError.Text = "Error!";
                        }
                    }
                }
            }
            //Delete for Distributor Transaction
            string distItemID = e.CommandArgument.ToString();
            string SQLString1 = "SELECT DISTCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_DIST_IN WHERE ITEM_ID='" + SqlText(distItemID) + "' and TRNNO='" + SqlText(TRNno) + "'";
            DataSet ds2 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds2 = clsWeb.DataSetOle(SQLString1, "Cat");
            int cntRow1 = ds2.Tables[0].Rows.Count;
            // The deleteList check ties this side to the importer side: the distributor line is
            // only touched when the importer statements were queued.
            if (cntRow1 > 0 && deleteList.Count > 0)
            {
                int distQty = Convert.ToInt32(ds2.Tables[0].Rows[0]["QTY"].ToString());
                int sampleQty1 = Convert.ToInt32(ds2.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                int stkDistQty = distQty + sampleQty1;
                // DISTCODE is matched against IMPCODE of the stock row, so distributor stock sits
                // in the same I_TBL_STK table, keyed by that code.
                string distImpCode1 = ds2.Tables[0].Rows[0]["DISTCODE"].ToString();
                string distItemId1 = ds2.Tables[0].Rows[0]["ITEM_ID"].ToString();
                decimal lndCost1 = Convert.ToDecimal(ds2.Tables[0].Rows[0]["LANDING_COST"].ToString());

                string SQLCheckStk1 = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distImpCode1) + "' AND ITEM_ID='" + SqlText(distItemId1) + "'";
                DataSet ds3 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds3 = clsWeb.DataSetOle(SQLCheckStk1, "Cat");
                int cntds3row = ds3.Tables[0].Rows.Count;
                if (cntds3row > 0)
                {
                    // Mirrors the importer update in the other direction: a distributor line of 8
                    // with 0 samples takes 8 off the distributor's stock.
                    String SQLStkStmnt1 = "update RINDS.I_TBL_STK set QTY=QTY-" + stkDistQty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distImpCode1) + "' AND ITEM_ID='" + SqlText(distItemId1) + "'";
                    deleteList.Add(SQLStkStmnt1);
                    if (deleteList.Count > 0)
                    {
                        String delTransStmt1 = "DELETE from RINDS.I_TBL_DIST_IN where ITEM_ID='" + SqlText(distItemID) + "' and TRNNO='" + SqlText(TRNno) + "'";
                        deleteList.Add(delTransStmt1);
                        if (deleteList.Count > 0)
                        {
                            lblError.Text = "Delete Successfull!";
                        }
                        else
                        {
                            lblError.Text = "Error!";
                        }
                    }
                }
            }
            // Nothing is written until here. With an empty list no statement runs, but the grid is
            // still reloaded.
            if (deleteList.Count > 0)
            {
                clsWeb = new ClsPrgWeb("OraDb");
                clsWeb.ExecuteCmdList(deleteList);
            }
            // Refreshes the repeater and the total from the database after the deletes.
            LoadGrid();
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }
    /// <summary>
    /// Re-reads every line of the remembered transaction, whatever the importer, rebinds the
    /// repeater and recomputes the total the same way btnSearch_Click does. The transaction text
    /// box is cleared on both paths.
    /// </summary>
    private void LoadGrid()
    {
        string trno = ViewState["TrnNo"].ToString();
        string SQLString = "SELECT ITEM_ID,ITEM_NAME,QTY,LANDING_COST,TO_CHAR(UDT,'DD/MM/YYYY') UDT,GROUP_NAME,OID FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNNO='" + SqlText(trno) + "'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(SQLString, "Cat");
        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt.DataSource = ds;
            rpt.DataBind();
            decimal sum = 0;
            for (int i = ds.Tables[0].Rows.Count, j = 0; i > j; ++j)
            {
                decimal qty = Convert.ToDecimal(ds.Tables[0].Rows[j]["QTY"].ToString());
                sum += qty;
            }
            lbltotalqty.Text = sum.ToString("#0.00");
            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            txtTransactionNo.Text = "";
            lblError.Text = "";
        }
        else
        {
            // With no lines left, the empty result is bound so the deleted rows disappear and the
            // total is hidden.
            rpt.DataSource = ds;
            rpt.DataBind();
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txtTransactionNo.Text = "";
        }
    }
    /// <summary>
    /// Loads one line of the remembered transaction into the Panel1 edit fields. chkQty keeps the
    /// quantity as read and ChkImpCode keeps the importer code, so btnEdit_Click can work out how
    /// far the quantity moved and which stock row to adjust.
    /// </summary>
    protected void btnEdit_Command(object sender, CommandEventArgs e)
    {

        try
        {
            string itemId = e.CommandArgument.ToString();
            string TRNno = ViewState["TrnNo"].ToString();
            string impcode = impDropDownList.SelectedValue;
            string SQLString = "SELECT ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,IMPCODE FROM RINDS.I_TBL_IMPTRN_OUT where ITEM_ID='" + SqlText(itemId) + "' AND TRNNO='" + SqlText(TRNno) + "'";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQLString, "Cat");
            int cntRow = ds.Tables[0].Rows.Count;
            if (cntRow > 0)
            {
                Panel1.Visible = true;
                txtItemId.Text = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                txtItemName.Text = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                txtQty.Text = ds.Tables[0].Rows[0]["QTY"].ToString();
                txtLandingCost.Text = ds.Tables[0].Rows[0]["LANDING_COST"].ToString();
                chkQty.Text = ds.Tables[0].Rows[0]["QTY"].ToString();
                ChkImpCode.Text = ds.Tables[0].Rows[0]["IMPCODE"].ToString();
                // Stores the item id, not the OID column, under the "OID" key.
                ViewState["OID"] = itemId;
                btnEdit.Visible = true;
            }
            else
            {
                Panel1.Visible = false;
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }
    /// <summary>
    /// Saves the edited quantity and landing cost for the item shown in Panel1 and moves stock by
    /// the change. All statements are queued in updtList and run together.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        string Qty = txtQty.Text;
        string LandCost = txtLandingCost.Text;
        int newQty;
        // The quantity must parse as a whole number, because the stock arithmetic below works in
        // Int32; newQty also feeds the distributor update.
        if (Qty == "" || !int.TryParse(Qty, out newQty))
        {
            lblError.Text = "Please input Qty.";
            return;
        }
        // The landing cost is only checked for being empty.
        if (LandCost == "")
        {
            lblError.Text = "Please input Landing Cost";
            return;
        }
        string TRNno = ViewState["TrnNo"].ToString();
        string OId = ViewState["OID"].ToString();
        ArrayList updtList = new ArrayList();
        // Quantity and cost go into the statement as quoted text, leaving the conversion to the
        // database.
        String updtSQL = "update RINDS.I_TBL_IMPTRN_OUT set QTY='" + SqlText(Qty) + "',LANDING_COST='" + SqlText(LandCost) + "'  where  TRNNO='" + SqlText(TRNno) + "' and ITEM_ID='" + SqlText(txtItemId.Text) + "'";
        updtList.Add(updtSQL);
        // The line, the importer stock and the distributor's side are updated in one transaction below.
        string SQLString2 = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(ChkImpCode.Text) + "' AND ITEM_ID='" + SqlText(txtItemId.Text) + "'";
        DataSet ds1 = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds1 = clsWeb.DataSetOle(SQLString2, "Cat");
        int cntds1row = ds1.Tables[0].Rows.Count;
        if (cntds1row > 0)
        {
            // chkQty holds the quantity loaded by btnEdit_Command, so the difference is old minus
            // new. Lowering 10 to 7 gives 3, which goes back to the importer's stock; raising 10
            // to 12 gives -2, which takes 2 more out.
            int qtyDiff = Convert.ToInt32(chkQty.Text) - Convert.ToInt32(txtQty.Text);
            String SQLStkStmnt = "update RINDS.I_TBL_STK set QTY=QTY+" + qtyDiff + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(ChkImpCode.Text) + "' AND ITEM_ID='" + SqlText(txtItemId.Text) + "'";
            updtList.Add(SQLStkStmnt);
        }
        //Edit for Distributor Transaction, as the delete does
        DataSet ds2 = clsWeb.DataSetOle("SELECT DISTCODE,QTY FROM RINDS.I_TBL_DIST_IN WHERE ITEM_ID=@p0 and TRNNO=@p1", "Cat", txtItemId.Text, TRNno);
        if (ds2.Tables[0].Rows.Count > 0)
        {
            // The new quantity is compared with the distributor line's current QTY: 10 there and a
            // new 7 gives 3, which the stock update subtracts from the distributor's NR row.
            int distQtyDiff = Convert.ToInt32(ds2.Tables[0].Rows[0]["QTY"].ToString()) - newQty;
            // These entries are object arrays holding a statement followed by its parameter
            // values, queued in the same list as the plain SQL strings.
            updtList.Add(new object[] { "update RINDS.I_TBL_DIST_IN set QTY=@p0,LANDING_COST=@p1 WHERE ITEM_ID=@p2 and TRNNO=@p3", newQty, Convert.ToDecimal(LandCost), txtItemId.Text, TRNno });
            updtList.Add(new object[] { "update RINDS.I_TBL_STK set QTY=QTY-@p0 WHERE TRNTYPE='NR' AND IMPCODE=@p1 AND ITEM_ID=@p2", distQtyDiff, ds2.Tables[0].Rows[0]["DISTCODE"].ToString(), txtItemId.Text });
        }
        if (updtList.Count > 0)
        {
            clsWeb = new ClsPrgWeb("OraDb");
            clsWeb.ExecuteCmdList(updtList);
            updtList = new ArrayList();
        }
        // Clearing the fields, including the hidden original quantity and importer code, leaves
        // nothing of this line for a later save. "Edit Done" is set after LoadGrid because
        // LoadGrid blanks lblError when rows remain.
        txtItemId.Text = "";
        txtItemName.Text = "";
        txtQty.Text = "";
        txtLandingCost.Text = "";
        chkQty.Text = "";
        ChkImpCode.Text = "";
        Panel1.Visible = false;
        LoadGrid();
        lblError.Text = "Edit Done";
    }
}
