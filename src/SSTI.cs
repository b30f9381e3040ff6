/*
 * Records stock received by a secondary stockist. On the first request Page_Load fills the
 * stockist list: every stockist for admins, and only those granted in I_TBL_PERMSN for other
 * users. Choosing a stockist lists its transaction numbers that still have lines with S_SS='N'.
 * The client then calls the page methods. LoadDR returns the open lines of one transaction. SaveY
 * copies each open line into I_TBL_SS_IN, adds its quantity plus sample quantity to the stockist's
 * NR stock row and sets the line's S_SS to 'Y'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Net.Mail;
using System.Web.Security;
using System.Web.UI.DataVisualization;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.HtmlControls;
using System.Web.Services;
public partial class SSTI : System.Web.UI.Page
{
    #region Class

    ClsPrgWeb clsWeb = new ClsPrgWeb();
    #endregion Class
    public string sr
    { get; set; }
    /// <summary>
    /// Doubles apostrophes so a value stays inside one single-quoted SQL literal, and turns null
    /// into an empty literal.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    // Page methods skip Page_Load, so each one checks the sign-in itself.
    private static void CheckSignIn()
    {
        // HttpContext.Current.Session is null unless the calling WebMethod enables session; both
        // page methods here do.
        HttpSessionState session = HttpContext.Current.Session;
        if (session == null || session["username"] == null || session["username"].ToString() == "Null" || session["username"].ToString() == "")
        {
            // The exception stops the page method before any query, and the client call receives
            // it as an error.
            throw new UnauthorizedAccessException("Please sign in");
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        Zone c = new Zone();
        c.SR_ID=sr;
        string userid = Session["USERID"].ToString();
        // The user ID is written into txtAreaCode on every request, postbacks included, so any
        // edit to that box is overwritten.
        txtAreaCode.Text = userid;
        if (!Page.IsPostBack)
        {
            // The stockist list is bound only on the first request, so the choice survives until
            // ssDropDownList_SelectedIndexChanged reads it.
            LoadSS();
        }

    }
    private void LoadTrnNo()
    {
    }
    private void LoadSS()
    {
     
        try
        {
            string userid = Session["USERID"].ToString();
            string u_type = Session["USER_TYPE"].ToString();
            // Any user type other than "admin" sees only stockists joined to its USERID in
            // I_TBL_PERMSN. A user with no grants gets no rows and the message below.
            if (u_type == "admin")
            {
                 // The text is code and name joined with '--', so S05 and East gives "S05--East".
                 // The value stays the bare SS_CODE.
                 string    cmd = "SELECT SS_CODE||'--'|| SS_NAME AS Name,SS_CODE FROM RINDS.I_TBL_SS ORDER BY SS_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(cmd, "Cat");
                int nrows = ds.Tables[0].Rows.Count;
                if (nrows > 0)
                {
               
                    ssDropDownList.DataSource = ds.Tables[0];
                    ssDropDownList.DataValueField = "SS_CODE";
                    ssDropDownList.DataTextField = "Name";
                    ssDropDownList.DataBind();
                    // The placeholder's value is "Select", which
                    // ssDropDownList_SelectedIndexChanged rejects.
                    ssDropDownList.Items.Insert(0, "Select");
                }
                else
                {
                    lblError.Text = "You have no assign any Secondary Stockist";
                }
            }
            else
            {
                string cmd = "SELECT ss.SS_CODE ||'--'|| ss.SS_NAME AS Name,ss.SS_CODE FROM RINDS.I_TBL_SS ss,RINDS.I_TBL_PERMSN p " +
                            " WHERE p.USERID='" + SqlText(userid) + "'" +
                            " AND ss.SS_CODE =p.SS " +
                            " ORDER BY SS_CODE ASC ";


                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(cmd, "Cat");
                int nrows = ds.Tables[0].Rows.Count;
                if (nrows > 0)
                {

                    ssDropDownList.DataSource = ds.Tables[0];
                    ssDropDownList.DataValueField = "SS_CODE";
                    ssDropDownList.DataTextField = "Name";
                    ssDropDownList.DataBind();
                    ssDropDownList.Items.Insert(0, "Select");

                }
                else
                {
                    lblError.Text = "You have no assign any Secondary Stockist";
                }
            }

        }
        catch (Exception ex)
        {
            // Missing session keys and query failures are shown in lblError instead of failing the
            // page.
            lblError.Text = ex.Message;
        }
    }
    protected void ssDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblError.Text = "";
        string sscode = ssDropDownList.SelectedValue;
        // Both the "Select" placeholder and an empty value stop here without a query.
        if (sscode == "Select" || sscode == "")
        {
            lblError.Text = "Please Select SS Code-Name";
            return;
        }
        // Lists each transaction number once, and only while at least one of its lines for this
        // stockist is still S_SS='N'. Once every line is received, the number drops out.
        string cmd = "select DISTINCT(TRNNO) from RINDS.I_TBL_IMPTRN_OUT "+
            "WHERE IMPOUTCODESS='" + SqlText(sscode) + "' AND S_SS='N'";


        // Unlike the loaders, this handler has no try/catch, so a query failure escapes to the
        // page.
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(cmd, "Cat");
        int nrows = ds.Tables[0].Rows.Count;
        if (nrows > 0)
        {

            TrnNoDropDownList.DataSource = ds.Tables[0];
            TrnNoDropDownList.DataValueField = "TRNNO";
            TrnNoDropDownList.DataTextField = "TRNNO";
            TrnNoDropDownList.DataBind();
            TrnNoDropDownList.Items.Insert(0, "Select");

        }
        else
        {
            // The empty source clears numbers left from the previous stockist. No placeholder is
            // added.
            TrnNoDropDownList.DataSource = "";
            TrnNoDropDownList.DataValueField = "";
            TrnNoDropDownList.DataTextField ="";
            TrnNoDropDownList.DataBind();
            
            lblError.Text = "There is no Transaction";
        }
    }
    /// <summary>
    /// EnableSession lets CheckSignIn see the session from this static method. Returns one Zone per
    /// open 'IO' line of the transaction, with each column as text, so a null column gives an empty
    /// string. No matching lines gives an empty list, and query errors are rethrown to the caller.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string sscode,string trnno)
    {
        CheckSignIn();
        List<Zone> details = new List<Zone>();
        Zone txn = null;
        try
        {
            ClsPrgWeb webObj = new ClsPrgWeb();
            DataSet ds = new DataSet();
            string sql;
            int nrows;


            // Uses the same filter as SaveY, so the lines returned are the ones SaveY would save
            // if the data doesn't change in between.
            sql = "SELECT TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO FROM RINDS.I_TBL_IMPTRN_OUT " +
              "WHERE TRNTYPE='IO' AND IMPOUTCODESS='" + SqlText(sscode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_SS='N'";
            webObj = new ClsPrgWeb("OleDb");
            ds = webObj.DataSetOle(sql, "Cat");
            nrows = ds.Tables[0].Rows.Count;
            if (nrows > 0)
            {
                for (int i = 0; i < nrows; i++)
                {
                    txn = new Zone();
                    txn.TRN_ID = ds.Tables[0].Rows[i]["TRNID"].ToString();
                    txn.impcode = ds.Tables[0].Rows[i]["IMPCODE"].ToString();
                    txn.impoutcodess = ds.Tables[0].Rows[i]["IMPOUTCODESS"].ToString();
                    txn.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    txn.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    txn.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    txn.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    txn.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    txn.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    txn.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();

                    details.Add(txn);

                }
            }


        }
        catch (Exception)
        {
            throw;
        }
        return details.ToList();
    }
    protected void TrnNoDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Saves every open line of the transaction and returns status text. The text is "Add
    /// Successful!", or "No Data" when nothing is open, or the exception message for any error
    /// after the sign-in check.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string trnno, string sscode )
    {
        CheckSignIn();
        List<Zone> details = new List<Zone>();
        Zone txn = null;
        string msg = "";
        try
        {

            ClsPrgWeb webObj = new ClsPrgWeb();
            DataSet ds = new DataSet();
            string sql;
            int nrows;
            sql = "SELECT TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO FROM RINDS.I_TBL_IMPTRN_OUT " +
                "WHERE TRNTYPE='IO' AND IMPOUTCODESS='" + SqlText(sscode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_SS='N'";
            webObj = new ClsPrgWeb("OleDb");
            ds = webObj.DataSetOle(sql, "Cat");
            nrows = ds.Tables[0].Rows.Count;
            if (nrows > 0)
            {
                for (int i = 0; i < nrows; i++)
                {
                    txn = new Zone();
                    txn.TRN_ID = ds.Tables[0].Rows[i]["TRNID"].ToString();
                    txn.impcode = ds.Tables[0].Rows[i]["IMPCODE"].ToString();
                    txn.impoutcodess = ds.Tables[0].Rows[i]["IMPOUTCODESS"].ToString();
                    txn.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    txn.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    txn.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    txn.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    txn.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    txn.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    txn.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();

                    details.Add(txn);
                    // Receipt rows are tagged 'IR' with STATUS 'Y'.
                    string TRNTYPE = "IR";
                    //insert
                    ArrayList insert_ir = new ArrayList();

                    string query = "insert into RINDS.I_TBL_SS_IN(TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO,TRNTYPE,STATUS) "
                                 + "values('" + SqlText(txn.TRN_ID) + "','" + SqlText(txn.impcode) + "','" + SqlText(txn.impoutcodess) + "','" + SqlText(txn.ITEM_ID) + "',  " +
                                     "'" + SqlText(txn.ITEM_NAME) + "','" + SqlText(txn.QTY) + "','" + SqlText(txn.LANDING_COST) + "','" + SqlText(txn.OID) + "','" + SqlText(txn.SAM_QTY) + "'," +
                                    "'" + SqlText(txn.TRN_NO) + "','" + TRNTYPE + "','Y')";
                    insert_ir.Add(query);
                    // The NR stock row is keyed by the stockist code, which is stored in IMPCODE,
                    // together with ITEM_ID.
                    if (insert_ir.Count > 0)
                    {
                        // The receipt, the stock change and the received mark of a line run in one transaction.
                        //Update Stock
                        string sql3 = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(txn.impoutcodess) + "' AND ITEM_ID='" + SqlText(txn.ITEM_ID) + "'";
                        DataSet ds3 = new DataSet();
                        webObj = new ClsPrgWeb("OleDb");
                        ds3 = webObj.DataSetOle(sql3, "Cat");
                        int nrow3 = ds3.Tables[0].Rows.Count;
                        // If the stock row exists, the amount is added in SQL. If it doesn't, a
                        // new row starts at the received amount.
                        if (nrow3 > 0)
                        {
                            // The received amount includes samples, so QTY "10" with SAMPLE_QTY
                            // "2" adds 12. Both values come from text, so an empty or non-integer
                            // value such as "2.5" throws FormatException. That ends the loop, and
                            // the exception message is returned.
                            int updtqty = Convert.ToInt32(txn.QTY) + Convert.ToInt32(txn.SAM_QTY);
                                decimal landingcost = Convert.ToDecimal(txn.LANDING_COST);
                            
                                // The int is written into the SQL as a number, so the example
                                // gives QTY=QTY+12.
                                string query3 = "update RINDS.I_TBL_STK set QTY=QTY+" + updtqty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(txn.impoutcodess) + "' AND ITEM_ID='" + SqlText(txn.ITEM_ID) + "'";
                                insert_ir.Add(query3);
                        }
                        else
                        {
                            int qty = Convert.ToInt32(txn.QTY) + Convert.ToInt32(txn.SAM_QTY);
                            string query3 = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) "
                                            + "values('NR','" + SqlText(txn.impoutcodess) + "','" + SqlText(txn.ITEM_ID) + "','" + qty + "')";
                            insert_ir.Add(query3);
                        }

                        // Marks every line of this transaction, stockist and item as received.
                        // Such lines then drop out of LoadDR, SaveY and the transaction list.
                        string query6 = "update RINDS.I_TBL_IMPTRN_OUT set  S_SS='Y' WHERE TRNTYPE='IO' AND IMPOUTCODESS='" + SqlText(txn.impoutcodess) + "'  AND TRNNO='" + SqlText(txn.TRN_NO) + "' AND ITEM_ID='" + SqlText(txn.ITEM_ID) + "'";
                        insert_ir.Add(query6);
                        if (insert_ir.Count > 0)
                        {
                            // Each line's statements are sent as a separate list. Lines sent
                            // before a later line fails stay saved, and the returned text then
                            // shows only the error.
                            webObj = new ClsPrgWeb("OraDb");
                            webObj.ExecuteCmdList(insert_ir);
                        }

                    }
                }
                // Set only after the loop has gone through every open line.
                msg = "Add Successful!";
            }
            else
            {
                msg="No Data";
            }


        }
        catch (Exception ex)
        {
            // Errors come back as the returned text, not as a failed call.
            msg = ex.Message;
        }
        return msg;
    }

}
