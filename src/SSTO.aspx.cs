/*
 * Runs a page for recording stock sent from a secondary stockist to a distributor, scoped to the
 * country code in the session. On first load it fills an importer list. Picking an importer fills
 * the stockist list, and picking a stockist fills the distributor list. The static page methods
 * serve item lookup, stock checks, saving lines and confirming or deleting them. Most of them
 * first call CheckSignIn, because page methods do not pass through Page_Load. Saved lines go into
 * I_TBL_SS_OUT with TRNTYPE 'IO', and each one moves the stockist's 'NR' row in I_TBL_STK:
 * SaveImpTO subtracts the quantity and deleteTran adds it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Web.UI.DataVisualization.Charting;
using System.Net.Mail;
using System.Net.Mime;
public partial class SSTO : System.Web.UI.Page
{
    /// <summary>
    /// Each loader replaces this instance with an "OleDb" one before querying, so the initial value
    /// is never used for data.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    public string sr { get; set; }

    /// <summary>
    /// Doubles every single quote so the value fits inside a '...' SQL literal, for example O'Neil
    /// becomes O''Neil. Null is returned as null, which string concatenation then writes as
    /// nothing.
    /// </summary>
    private static string Esc(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    // Page methods skip Page_Load, so each one that reads or writes data checks the sign-in itself.
    private static void CheckSignIn()
    {
        // Session is null when the call runs without session state, so the EnableSession attribute
        // on the page methods is needed for this check to pass.
        System.Web.SessionState.HttpSessionState session = HttpContext.Current.Session;
        // Treats the same three cases as Page_Load as signed out: a missing key, the literal text
        // "Null", or an empty string.
        if (session == null || session["username"] == null || session["username"].ToString() == "Null" || session["username"].ToString() == "")
        {
            // Throwing ends the page method before any query is built, so a caller that is not
            // signed in gets an error rather than data.
            throw new UnauthorizedAccessException("Please sign in");
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing username, the text "Null" or an empty string all count as not signed in.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || (Session["username"].ToString() == ""))
        {
            Response.Redirect("signin.aspx");
            // Stops here so nothing below reads session values for a visitor who is not signed in.
            return;
        }
        Zone zn = new Zone();
        zn.SR_ID = sr;

        // Runs on every request, postbacks included, so the text box always shows the current
        // session country.
        string areacode = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = areacode;

        // The importer list is bound only on the first request. Rebinding on a postback would
        // reset the user's selection before the SelectedIndexChanged handlers read it.
        if (!Page.IsPostBack)
        {
            Loadimpname();
        }
    }
    private void Loadimpname()
    {
        try
        {
            string userid = Session["USERID"].ToString();
            string accounttype = Session["USER_TYPE"].ToString();
            string status = Session["PRMS"].ToString();

            string areacode = Session["COUNTRY_CODE"].ToString();

            // Oracle's || builds the display text "CODE--NAME". The importer's COUNTRY_CODE is
            // matched against a location code, and that location's COUNTRYCODE must equal the
            // session country.
            string SQL = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\nRINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + Esc(areacode) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQL, "Cat");
            int count = ds.Tables[0].Rows.Count;
            // When nothing matches, the list is left unbound and only the error label is set.
            if (count > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                // The placeholder is inserted after DataBind, because binding replaces all items.
                // Its empty value means "no importer chosen".
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }
    }
    /// <summary>
    /// Second step of the cascade: it lists the stockists that belong to the chosen importer and
    /// the session country.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string userid = Session["USERID"].ToString();
            string accounttype = Session["USER_TYPE"].ToString();
            string importer = impDropDownList.SelectedValue;

            string areacode = Session["COUNTRY_CODE"].ToString();
            // When the placeholder is chosen, the importer value is empty. Oracle treats '' as
            // NULL, so no row matches and the else branch runs.
            string SQL = "SELECT SS_CODE||'--'|| SS_NAME AS Name,SS_CODE FROM RINDS.I_TBL_SS where IMPORTER_CODE='" + Esc(importer) + "' and COUNTRY_CODE='" + Esc(areacode) + "' ORDER BY SS_NAME ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQL, "Cat");
            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
                ssDropDownList.DataSource = ds.Tables[0];
                ssDropDownList.DataValueField = "SS_CODE";
                ssDropDownList.DataTextField = "Name";
                ssDropDownList.DataBind();
                // This placeholder's value is the text "Select", unlike the importer placeholder,
                // which has an empty value.
                ssDropDownList.Items.Insert(0, "Select");
            }
            else
            {
                // Clears the list so stockists from an earlier importer are not left selectable.
                ssDropDownList.Items.Clear();
                lblError.Text = "You have no assign any Secondary Stockist";
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Third step of the cascade. Distributors are filtered by the selected importer, ACTIVE='Y'
    /// and the session country, not by the selected stockist.
    /// </summary>
    protected void ssDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        string importer = impDropDownList.SelectedValue;
        string ssid = ssDropDownList.SelectedValue;
        string areacode = Session["COUNTRY_CODE"].ToString();
        try
        {
            string SQL = "SELECT DIST_CODE||'--'||DIST_NAME AS Name,DIST_CODE FROM Rinds.I_TBL_DIST where IMPORTER_CODE='" + Esc(importer) + "' and ACTIVE='Y' and COUNTRY_CODE='" + Esc(areacode) + "'  order by DIST_NAME ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQL, "Cat");

            // Binds even when there are no rows, so the list then holds only the "Select" entry.
            distDropDownList.DataSource = ds.Tables[0];
            distDropDownList.DataValueField = "DIST_CODE";
            distDropDownList.DataTextField = "Name";
            distDropDownList.DataBind();
            distDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }
    }

    protected void distDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Looks up items whose code starts with the digits of prefix in the given country. Because
    /// prefix is an int, it is written into the LIKE pattern as plain digits, for example 12 gives
    /// '12%'.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static string[] GetItems(int prefix, string areacode)
    {
        CheckSignIn();
        ClsPrgWeb ClsWeb = new ClsPrgWeb();
        string SQL = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE item_code like '" + prefix + "%' and COUNTRY_CODE='" + Esc(areacode) + "'";
        DataSet ds = new DataSet();
        ClsWeb = new ClsPrgWeb("OleDb");
        ds = ClsWeb.DataSetOle(SQL, "Cat");
        List<string> itemCode = new List<string>();
        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            // Each entry is "display#code", for example "1001--Soap#1001", so the caller can split
            // on '#' to get the text and the code.
            itemCode.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return itemCode.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public static string[] GetItemsName(string prefix, string areacode)
    {
        CheckSignIn();
        ClsPrgWeb ClsWeb = new ClsPrgWeb();
        // Both sides are upper-cased, so the name match ignores case. "so" and "SO" both become
        // 'SO%'.
        string SQL = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE UPPER(ITEM_NAME) like '" + Esc(prefix.ToUpper()) + "%' and COUNTRY_CODE='" + Esc(areacode) + "'";
        DataSet ds = new DataSet();
        ClsWeb = new ClsPrgWeb("OleDb");
        ds = ClsWeb.DataSetOle(SQL, "Cat");
        List<string> itemCode = new List<string>();
        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            itemCode.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return itemCode.ToArray();
    }



    [System.Web.Services.WebMethod(EnableSession = true)]

    public static string CheckItem(string itemid, string sscode, string areacode)
    {
        CheckSignIn();
        string msg = "";
        try
        {

            // An empty stockist code returns a prompt without querying, because the stock lookup
            // below needs it.
            if (sscode == "")
            {
                msg = "PLz select SS-Code-Name";
            }
            else
            {
                ClsPrgWeb ClsWeb = new ClsPrgWeb();
                // Joins the item to its class through item_class_code. Only the first returned row
                // is used.
                string SQL = "SELECT im.item_code, im.item_name, im.factor, im.dist_land_price, ic.class_name, im.sub_class_name, im.group_name FROM rinds.i_tbl_item_master im, rinds.i_item_class ic WHERE im.item_code = '" + Esc(itemid) + "' AND im.country_code = '" + Esc(areacode) + "' AND im.item_class_code = ic.class_code";
                DataSet ds = new DataSet();
                ClsWeb = new ClsPrgWeb("OleDb");
                ds = ClsWeb.DataSetOle(SQL, "Cat");

                int count = ds.Tables[0].Rows.Count;
                if (count > 0)
                {
                    string id = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                    string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                    string factor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                    double unitprice = Convert.ToDouble(ds.Tables[0].Rows[0]["DIST_LAND_PRICE"].ToString());

                    string itemclas = ds.Tables[0].Rows[0]["class_name"].ToString();
                    string itemsubclas = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string itemgrp = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();


                    // This is the same 'NR' stock row, keyed by IMPCODE = stockist code and
                    // ITEM_ID, that SaveImpTO decrements and deleteTran restores.
                    string SQLstk = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + Esc(sscode) + "' AND ITEM_ID='" + Esc(itemid) + "'";
                    DataSet dsstk = new DataSet();
                    ClsWeb = new ClsPrgWeb("OleDb");
                    dsstk = ClsWeb.DataSetOle(SQLstk, "Cat");
                    int countstk = dsstk.Tables[0].Rows.Count;
                    if (countstk > 0)
                    {
                        string message2 = "Stock :";
                        string itemstk = dsstk.Tables[0].Rows[0]["QTY"].ToString();
                        // For example, stock 30 gives "1001,Soap,F: 12,45.5,Stock
                        // :,30,Cls,Sub,Grp".
                        msg = id + "," + itemname + ",F: " + factor + "," + unitprice + "," + message2 + "," + itemstk + "," + itemclas + "," + itemsubclas + "," + itemgrp;
                    }
                    else
                    {
                        string message2 = "Stock :";
                        // With no stock row, the stock is reported as 0 in the same field layout.
                        int itemstk = 0;
                        msg = id + "," + itemname + ",F: " + factor + "," + unitprice + "," + message2 + "," + itemstk + "," + itemclas + "," + itemsubclas + "," + itemgrp;
                    }
                }
                else
                {
                    msg = "Invalid ID!";
                }
            }

        }
        catch (Exception ex)
        {
            // Errors come back as the message text in place of the data string.
            msg = ex.Message;
        }

        return msg;
    }



    /// <summary>
    /// Reads no session or database data. It returns an empty string when the quantity fits the
    /// stock and "Stock Exist" when it does not. With stock 30, a quantity of 30 gives "" and 31
    /// gives "Stock Exist". Non-numeric input returns the conversion error text.
    /// </summary>
    [System.Web.Services.WebMethod()]

    public static string CheckQty(string itemstk, string itemqty)
    {
        string msg = "";
        try
        {
            int qty = Convert.ToInt32(itemqty.ToString());
            int stock = Convert.ToInt32(itemstk.ToString());
            if (qty <= stock)
            {
                msg = "";
            }
            else
            {
                msg = "Stock Exist";
            }
        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }

        return msg;
    }



    [System.Web.Services.WebMethod(EnableSession = true)]

    public static string SaveImpTO(string sscode, string distid, string itemid, string itemname, string qty, string sam_qty, string landingprice, string itemclass, string itemsubclass, string trndate, string itemgroup)
    {
        CheckSignIn();


        string msg = "";
        try
        {
            // "Invalid ID!" is the text CheckItem returns for an unknown item. If it comes back as
            // the name, nothing is written.
            if (itemname == "Invalid ID!")
            {
                msg = "Input Valid Item ID!";
            }
            else
            {
                if (sam_qty == "")
                {
                    // An empty sample quantity becomes "0", so the SAMPLE_QTY column and the
                    // Convert.ToInt32 sum below both get a number.
                    sam_qty = "0";
                }

                // Random.Next excludes its upper bound, so the key ranges from 100001 to 999998.
                Random random1 = new Random(); int Key1 = random1.Next(100001, 999999); string k1 = Key1.ToString();
                string day = DateTime.Now.Day.ToString(); string mon = DateTime.Now.Month.ToString(); string yr = DateTime.Now.Year.ToString(); string hr = DateTime.Now.Hour.ToString(); string mint = DateTime.Now.Minute.ToString(); string sec = DateTime.Now.Second.ToString();
                // The OID is the six-digit key followed by year, month, day, hour, minute and
                // second. None of these parts is zero-padded, so OIDs vary in length.
                string oid = k1 + yr + mon + day + hr + mint + sec;
                // 'IO' is the type that LoadDR and SaveY filter on.
                string trntype = "IO";
                ClsPrgWeb Db = new ClsPrgWeb();
                ArrayList msgcollection = new ArrayList();



                // With no transaction date, UDT is left out of the insert. Otherwise Oracle parses
                // the date as DD/MM/YYYY, with the day first.
                if (trndate == "")
                {
                    string SQLinsert4 = "INSERT INTO RINDS.I_TBL_SS_OUT(SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n" +
                                   "VALUES('" + Esc(sscode) + "','" + Esc(distid) + "','" + Esc(itemid) + "','" + Esc(itemname) + "','" + Esc(qty) + "','" + Esc(sam_qty) + "','" + Esc(landingprice) + "','" + oid + "','" + Esc(itemclass) + "','" + Esc(itemsubclass) + "','" + trntype + "','" + Esc(itemgroup) + "')";
                    msgcollection.Add(SQLinsert4);
                }
                else
                {
                    string SQLinsert4 = "INSERT INTO RINDS.I_TBL_SS_OUT(SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME,UDT)\r\n" +
                                   "VALUES('" + Esc(sscode) + "','" + Esc(distid) + "','" + Esc(itemid) + "','" + Esc(itemname) + "','" + Esc(qty) + "','" + Esc(sam_qty) + "','" + Esc(landingprice) + "','" + oid + "','" + Esc(itemclass) + "','" + Esc(itemsubclass) + "','" + trntype + "','" + Esc(itemgroup) + "',TO_DATE('" + Esc(trndate) + "','DD/MM/YYYY'))";
                    msgcollection.Add(SQLinsert4);
                }

                if (msgcollection.Count > 0)
                {
                    // The line and its stock change are written in one transaction below.
                    string SQLexstk = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + Esc(sscode) + "' AND ITEM_ID='" + Esc(itemid) + "'";
                    DataSet dsstk = new DataSet();
                    Db = new ClsPrgWeb("OleDb");
                    dsstk = Db.DataSetOle(SQLexstk, "Cat");
                    // If the stockist already has a stock row for the item, it is decremented.
                    // Otherwise a new row is inserted holding the negative amount.
                    int countstk = dsstk.Tables[0].Rows.Count;
                    if (countstk > 0)
                    {
                        // Quantity 10 with 2 samples gives 12, so the update below runs
                        // QTY=QTY-12.
                        int newqty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);

                        decimal avgrate = Convert.ToDecimal(landingprice);



                        // The subtraction is done in SQL against the stored value, not against the
                        // quantity read above.
                        string qry2 = "update RINDS.I_TBL_STK set QTY=QTY-" + newqty + " WHERE TRNTYPE='NR' AND IMPCODE='" + Esc(sscode) + "' AND ITEM_ID='" + Esc(itemid) + "'";
                        msgcollection.Add(qry2);

                        if (msgcollection.Count > 0)
                        {
                            // The list holds the line insert first and then the stock change, and
                            // both go to the "OraDb" instance together.
                            Db = new ClsPrgWeb("OraDb");
                            Db.ExecuteCmdList(msgcollection);
                        }
                    }
                    else
                    {
                        // Quantity 10 with 2 samples inserts QTY -12, which a later deleteTran of
                        // that line brings back to 0.
                        int mqty = -(Convert.ToInt32(qty) + Convert.ToInt32(sam_qty));

                        string qry1 = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + Esc(sscode) + "','" + Esc(itemid) + "','" + mqty + "')";
                        msgcollection.Add(qry1);

                        if (msgcollection.Count > 0)
                        {
                            Db = new ClsPrgWeb("OraDb");
                            Db.ExecuteCmdList(msgcollection);
                        }
                    }
                    // The success text is set only after ExecuteCmdList returns. An exception
                    // skips it and its message is returned instead.
                    msg = "Add Successful!";
                }
                else { msg = "Error!"; }
            }
        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }

        return msg;
    }



    [System.Web.Services.WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string sscode, string distcode, string status)
    {
        CheckSignIn();
        List<Zone> details = new List<Zone>();
        Zone txn = null;
        try
        {
            ClsPrgWeb Db = new ClsPrgWeb();
            DataSet ds = new DataSet();
            string SQL = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_SS_OUT WHERE TRNTYPE='IO' AND SSCODE='" + Esc(sscode) + "' AND DISTCODE='" + Esc(distcode) + "' AND STATUS='" + Esc(status) + "' ORDER BY EDATE DESC";
            Db = new ClsPrgWeb("OleDb");
            ds = Db.DataSetOle(SQL, "Cat");
            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    txn = new Zone();
                    txn.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    txn.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    txn.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    txn.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    txn.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    txn.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    details.Add(txn);
                }
            }

        }
        catch (Exception)
        { throw; }
        return details.ToList();
    }


    [System.Web.Services.WebMethod(EnableSession = true)]

    public static string SaveY(string sscode, string distcode)
    {
        CheckSignIn();

        string msg = "";
        try
        { 
            Random random1 = new Random(); int Key1 = random1.Next(100001, 999999); string k1 = Key1.ToString();
            string day = DateTime.Now.Day.ToString(); string mon = DateTime.Now.Month.ToString(); string yr = DateTime.Now.Year.ToString(); string hr = DateTime.Now.Hour.ToString(); string mint = DateTime.Now.Minute.ToString(); string sec = DateTime.Now.Second.ToString();
            string oid = k1 + yr + mon + day + hr + mint + sec;
            ClsPrgWeb Db = new ClsPrgWeb();
            ArrayList msgcollection = new ArrayList();
            string SQLupdate = "update RINDS.I_TBL_SS_OUT set STATUS='Y',TRNNO='" + oid + "' WHERE TRNTYPE='IO' AND STATUS='N' AND SSCODE='" + Esc(sscode) + "' AND DISTCODE='" + Esc(distcode) + "'";
            msgcollection.Add(SQLupdate);



            if (msgcollection.Count > 0)
            {
                Db = new ClsPrgWeb("OraDb");
                Db.ExecuteCmdList(msgcollection);



                msg = " Save All Successful! TRN-OUT-NO is " + oid;
            }

        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }

        return msg;
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public static string deleteTran(string tran)
    {
        CheckSignIn();

        string msg = "";
        try
        {
            ClsPrgWeb Db = new ClsPrgWeb();
            string SQLqty = "SELECT SSCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_SS_OUT WHERE OID='" + Esc(tran) + "'";
            DataSet dsqty = new DataSet();
            Db = new ClsPrgWeb("OleDb");
            dsqty = Db.DataSetOle(SQLqty, "Cat");
            int countqty = dsqty.Tables[0].Rows.Count;
            if (countqty > 0)
            {

                int qty = Convert.ToInt32(dsqty.Tables[0].Rows[0]["QTY"].ToString());
                int sampleQty = Convert.ToInt32(dsqty.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                // Quantity 10 with 2 samples gives 12. The update below runs QTY=QTY+12, which
                // reverses SaveImpTO.
                int totalQty = qty + sampleQty;





                string sscode = dsqty.Tables[0].Rows[0]["SSCODE"].ToString();
                string itmid = dsqty.Tables[0].Rows[0]["ITEM_ID"].ToString();
                decimal rate = Convert.ToDecimal(dsqty.Tables[0].Rows[0]["LANDING_COST"].ToString());

                string SQLexstk = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + Esc(sscode) + "' AND ITEM_ID='" + Esc(itmid) + "'";
                DataSet dsstk = new DataSet();
                Db = new ClsPrgWeb("OleDb");
                dsstk = Db.DataSetOle(SQLexstk, "Cat");
                int countstk = dsstk.Tables[0].Rows.Count;
                if (countstk > 0)
                {
                    ArrayList msgcollection = new ArrayList();

                    // The stock restore and the delete go into the same list, so they are sent
                    // together in one call.
                    string qry2 = "update RINDS.I_TBL_STK set QTY=QTY+" + totalQty + " WHERE TRNTYPE='NR' AND IMPCODE='" + Esc(sscode) + "' AND ITEM_ID='" + Esc(itmid) + "'";
                    msgcollection.Add(qry2);

                    if (msgcollection.Count > 0)
                    {
                        // The stock change and the delete run in one transaction.
                        string SQLdelete = "DELETE from RINDS.I_TBL_SS_OUT where OID='" + Esc(tran) + "'";
                        msgcollection.Add(SQLdelete);

                        if (msgcollection.Count > 0)
                        {
                            Db = new ClsPrgWeb("OraDb");
                            Db.ExecuteCmdList(msgcollection);

                            msgcollection = new ArrayList();


                            msg = "Delete Successfull!";
                        }
                        else { msg = "Error!"; }
                    }
                }

            }

        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }

        return msg;
    }
}
