/*
 * An ASP.NET page that records outgoing stock lines from a distributor to a retailer against a
 * per-distributor stock balance. Page_Load turns away users with no session sign-in and fills the
 * importer list. Importer, distributor and retailer lists then cascade through postback handlers,
 * each running a SQL query through ClsPrgWeb. Static page methods serve client script for item
 * lookup, item details with stock, quantity checks, and listing, saving, confirming and deleting
 * pending lines. Saving and deleting send the line change and the matching stock change to
 * ExecuteCmdList as one command list.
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
using System.Web.UI.DataVisualization;
using System.Web.UI.DataVisualization.Charting;
using System.Data.OleDb;
using System.Web.Profile;
using System.Web.Services;

public partial class DistTO : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
   
    /// <summary>
    /// Page_Load copies this value into the SR_ID of a local Zone.
    /// </summary>
    public string sr { get; set; }

    /// <summary>
    /// Each instance handler replaces this with a new ClsPrgWeb("OleDb") before querying. The
    /// static page methods cannot reach it and create their own local instance.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    /// <summary>
    /// Hides the base Profile and casts the context profile to DefaultProfile, so an incompatible
    /// configured profile type throws InvalidCastException when this is read.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
    /// becomes O''Neil. A null result concatenates as empty text, giving ''. Percent and underscore
    /// pass through and still act as LIKE wildcards.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    // Page methods skip Page_Load, so each one that reads or writes data checks the sign-in itself.
    private static void CheckSignIn()
    {
        // Session is null when the request runs without session state. That is why the page
        // methods that call this declare EnableSession = true.
        System.Web.SessionState.HttpSessionState session = HttpContext.Current.Session;
        // Uses the same three signed-out cases as Page_Load: key missing, the literal text "Null",
        // or empty.
        if (session == null || session["username"] == null || session["username"].ToString() == "Null" || session["username"].ToString() == "")
        {
            // Every caller invokes this before its try block, so the exception is not turned into
            // a message string and reaches the client as a failed call.
            throw new UnauthorizedAccessException("Please sign in");
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            // Response.Redirect ends the response by default, so the else branch never runs for a
            // signed-out user.
            Response.Redirect("signin.aspx");
        }
        else
        {
            Zone s = new Zone();
            s.SR_ID = sr;
            // COUNTRY_CODE must be in session, because ToString on a missing key throws. The text
            // box is refreshed with it on every load, including postbacks.
            String areacode = Session["COUNTRY_CODE"].ToString();
            txtAreaCode.Text = areacode;
            // Binding only on the first request keeps the posted importer selection. Rebinding
            // here would reset it before impDropDownList_SelectedIndexChanged runs.
            if (!this.Page.IsPostBack)
            {
                this.Loadimpname();
            }
        }
    }

    /// <summary>
    /// Lists importers whose COUNTRY_CODE matches a location in the session's country. Any missing
    /// session key throws inside the try, and the message lands in lblError.
    /// </summary>
    private void Loadimpname()
    {
        try
        {
            String imp_code = Session["USERID"].ToString();
            String USERTYPE = Session["USER_TYPE"].ToString();
            String PRMS = Session["PRMS"].ToString();
            String areacode = Session["COUNTRY_CODE"].ToString();

            // Name is built as code, "--", name, so importer A1 named Alpha shows as "A1--Alpha"
            // while the value stays "A1".
            var cmdtext = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
                          "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
                          "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                          "and lc.COUNTRYCODE='" + SqlText(areacode) + "' ORDER BY IMPORTER_CODE ASC";

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmdtext, "Cat");

            int tot = ds.Tables[0].Rows.Count;
            // With zero rows the list is left as it was and only the error label is set.
            if (tot > 0)
            {
                this.impDropDownList.DataSource = ds.Tables[0];
                this.impDropDownList.DataValueField = "IMPORTER_CODE";
                this.impDropDownList.DataTextField = "Name";
                this.impDropDownList.DataBind();
                // DataBind replaces all items, so the placeholder is inserted afterwards. Its
                // empty value marks "no importer chosen".
                ListItem li = new ListItem("Select", "");
                this.impDropDownList.Items.Insert(0, li);
            }
            else
            {
                this.lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            this.lblError.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the active distributors for the chosen importer in the session country. It reads
    /// USERID and USER_TYPE first, so a missing key fails before the query and shows in lblError.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            String p_corcode = Session["USERID"].ToString();
            String USERTYPE = Session["USER_TYPE"].ToString();

            String impcode = this.impDropDownList.SelectedValue;
            String areacode = Session["COUNTRY_CODE"].ToString();
            var cmdtext = "select DIST_CODE||'--'||DIST_NAME as Name,DIST_CODE from RINDS.I_TBL_DIST " +
                "WHERE IMPORTER_CODE='" + SqlText(impcode) + "' and COUNTRY_CODE='" + SqlText(areacode) + "'" +
                " AND ACTIVE='Y' ORDER BY DIST_NAME ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmdtext, "Cat");
            int div_tot = ds.Tables[0].Rows.Count;
            if (div_tot > 0)
            {
                this.distDropDownList.DataSource = ds.Tables[0];
                this.distDropDownList.DataValueField = "DIST_CODE";
                this.distDropDownList.DataTextField = "Name";
                this.distDropDownList.DataBind();
                // Items.Insert with a string uses "Select" as both text and value, unlike the
                // empty-valued importer placeholder.
                this.distDropDownList.Items.Insert(0, "Select");
            }
            else
            {
                // Only the distributor list is cleared here; the retailer list keeps its items.
                this.distDropDownList.Items.Clear();
                this.lblError.Text = "You have no assign any Secondary Stockist";
            }
        }
        catch (Exception ex)
        {
            this.lblError.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the active retailers for the selected importer, country and distributor. There is no
    /// row-count check, so an empty result leaves only the "Select" placeholder.
    /// </summary>
    protected void distDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        String impcode = this.impDropDownList.SelectedValue;
        String distcode = this.distDropDownList.SelectedValue;
        String areacode = Session["COUNTRY_CODE"].ToString();

        try
        {
            var RetailCommand = "SELECT RETL_CODE||'--'||RETL_NAME AS Name,RETL_CODE FROM Rinds.I_TBL_RETL " +
            "where IMPORTER_CODE='" + SqlText(impcode) + "' and ACTIVE='Y' and COUNTRY_CODE='" + SqlText(areacode) + "' and DIST_CODE='" + SqlText(distcode) + "'  order by RETL_NAME ASC";

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(RetailCommand, "Cat");
            this.retailDropDownList.DataSource = ds.Tables[0];
            this.retailDropDownList.DataValueField = "RETL_CODE";
            this.retailDropDownList.DataTextField = "Name";
            this.retailDropDownList.DataBind();
            this.retailDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ex)
        {
            this.lblError.Text = ex.Message;
        }
    }

    /// <summary>
    /// Choosing a retailer triggers no server-side work on postback.
    /// </summary>
    protected void retailDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The prefix is an int, so it goes straight into the LIKE pattern without escaping. For
    /// example, 12 yields like '12%', which matches codes 12, 120 and 1234.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItems(int prefix,string areacode)
    {
        CheckSignIn();
        ClsPrgWeb _clsWeb = new ClsPrgWeb();

        // The country code comes from the caller, not from session, so results follow whatever
        // areacode the client sends.
        var cmdtext = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER " +
                          "WHERE item_code like '" + prefix + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";
        DataSet ds = new DataSet();
        _clsWeb = new ClsPrgWeb("OleDb");
        ds = _clsWeb.DataSetOle(cmdtext, "Cat");
        List<string> items = new List<string>();
        DataTable dt = ds.Tables[0];

        foreach (DataRow dr in dt.Rows)
        {
            // Each entry has the form "display#code", e.g. "A1--Alpha#A1".
            items.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return items.ToArray();
    }

    /// <summary>
    /// Matches item names case-insensitively by uppercasing both the column and the prefix. A null
    /// prefix throws NullReferenceException before any query runs.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItemsName(string prefix, string areacode)
    {
        CheckSignIn();
        ClsPrgWeb _clsWeb = new ClsPrgWeb();

        var cmdtext = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER " +
                          "WHERE UPPER(ITEM_NAME) like '" + SqlText(prefix.ToUpper()) + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";
        DataSet ds = new DataSet();
        _clsWeb = new ClsPrgWeb("OleDb");
        ds = _clsWeb.DataSetOle(cmdtext, "Cat");

        List<string> items = new List<string>();
        DataTable dt = ds.Tables[0];

        foreach (DataRow dr in dt.Rows)
        {
            items.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return items.ToArray();
    }

    /// <summary>
    /// Returns either a message or nine comma-joined fields: code, name, "F: factor", landing
    /// price, "Stock :", stock, class, sub-class and group. For example: "A1,Alpha,F: 12,25.5,Stock
    /// :,40,C,S,G". Any comma inside a name shifts the later fields.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckItem(string itemid, string distcode, string areacode)
    {
        CheckSignIn();
        string msg = "";
        try
        {
            // Only the empty string is rejected; a null distcode goes on to the query.
            if (distcode == "")
            {
                msg = "PLz select Dist-Code-Name";
            }
            else
            {
                ClsPrgWeb _clsWeb = new ClsPrgWeb();

                var itemcommand = "SELECT im.item_code, im.item_name, im.factor, im.RTL_LAND_PRICE, ic.class_name, im.sub_class_name, im.group_name " +
                                  "FROM rinds.i_tbl_item_master im, rinds.i_item_class ic " +
                                  "WHERE im.item_code = '" + SqlText(itemid) + "' AND im.country_code = '" + SqlText(areacode) + "' AND im.item_class_code = ic.class_code";
                DataSet ds = new DataSet();
                _clsWeb = new ClsPrgWeb("OleDb");
                ds = _clsWeb.DataSetOle(itemcommand, "Cat");
                int tot = ds.Tables[0].Rows.Count;
                if (tot > 0)
                {
                    var itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                    var itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                    var ITEM_FACTOR = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                    var landingcost = Convert.ToDouble(ds.Tables[0].Rows[0]["RTL_LAND_PRICE"].ToString());
                    var itemclass = ds.Tables[0].Rows[0]["class_name"].ToString();
                    var itemsubclass = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    var itemgroup = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    // The stock balance is keyed by TRNTYPE 'NR', the distributor code stored in
                    // IMPCODE, and the item. Only the first matching row is read.
                    var stockcmd = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                    DataSet ds1 = new DataSet();
                    _clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = _clsWeb.DataSetOle(stockcmd, "Cat");

                    int tot1 = ds1.Tables[0].Rows.Count;

                    if (tot1 > 0)
                    {
                        var caption = "Stock :";
                        var stock = ds1.Tables[0].Rows[0]["QTY"].ToString();
                        msg = itemcode + "," + itemname + ",F: " + ITEM_FACTOR + "," + landingcost + "," +
                        caption + "," + stock
                            + "," + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                    else
                    {
                        var caption = "Stock :";
                        // With no stock row, the item is reported with stock 0 rather than as an
                        // error.
                        var stock = "0";
                        msg = itemcode + "," + itemname + ",F: " + ITEM_FACTOR + "," + landingcost + "," +
                        caption + "," + stock
                            + "," + itemclass + "," + itemsubclass + "," + itemgroup;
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
            msg = ex.Message;
        }
        return msg;
    }

    /// <summary>
    /// Needs no session and no sign-in. It returns "" when qty fits the stock and "Stock Exist"
    /// otherwise: qty 5 with stock 8 gives "", qty 9 with stock 8 gives "Stock Exist". Non-numeric
    /// input returns the FormatException text.
    /// </summary>
    [WebMethod]
    public static string CheckQty(string itemstk, string itemqty)
    {
        string msg = "";
        try
        {
            int qty = Convert.ToInt32(itemqty.ToString());

            int stk = Convert.ToInt32(itemstk.ToString());

            if (qty <= stk)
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


    /// <summary>
    /// Adds one pending 'IO' line for a distributor, retailer and item, and moves the NR stock
    /// balance down by quantity plus sample quantity. Both commands go in one ExecuteCmdList call.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveImpTO(string distcode, string rtlcode, string itemid, string itemname,
    string qty, string sam_qty, string landingprice, string itemclass, string itemsubclass, string trndate, string itemgroup)
    {
        CheckSignIn();
        string msg = "";
        try
        {
            // Compares against the "Invalid ID!" text that CheckItem returns, so a failed lookup
            // echoed back as the name blocks the save.
            if (itemname == "Invalid ID!")
            {
                msg = "Input Valid Item ID!";
            }
            else
            {
                // An empty sample quantity becomes "0", which is used both in the insert and in
                // the stock arithmetic.
                if (sam_qty == "")
                {
                    sam_qty = "0";
                }

                // Random.Next excludes its upper bound, so the number runs from 100001 to 999998.
                // The OID is those six digits followed by the year and the unpadded month, day,
                // hour, minute and second.
                Random random = new Random();
                int _min = 100001;
                int _max = 999999;
                var no = random.Next(_min, _max).ToString();
                var day = DateTime.Now.Day.ToString();
                var month = DateTime.Now.Month.ToString();
                var year = DateTime.Now.Year.ToString();
                var hour = DateTime.Now.Hour.ToString();
                var min = DateTime.Now.Minute.ToString();
                var sec = DateTime.Now.Second.ToString();
                var id = no + year + month + day + hour + min + sec;

                var trnType = "IO";

                ClsPrgWeb _clsWeb = new ClsPrgWeb();
                ArrayList cmd = new ArrayList();
                string exto;
                // With an empty trndate the UDT column is left out of the insert. Otherwise it is
                // parsed day first as DD/MM/YYYY.
                if (trndate == "")
                {
                    exto = "INSERT INTO RINDS.I_TBL_DIST_OUT(DISTCODE,RTLCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST,OID,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n" 
                    + "                               VALUES('" + SqlText(distcode) + "','" + SqlText(rtlcode) + "','" + SqlText(itemid) + "','" + SqlText(qty) + "','" + SqlText(sam_qty) + "','" + SqlText(landingprice) + "','" + id + "'," +
                    "'"+ SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + trnType + "','" + SqlText(itemgroup) + "')";
                    cmd.Add(exto);
                }
                else
                {

                    exto = "INSERT INTO RINDS.I_TBL_DIST_OUT(DISTCODE,RTLCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST,OID,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME,UDT)\r\n" 
                    + "                               VALUES('" + SqlText(distcode) + "','" + SqlText(rtlcode) + "','" + SqlText(itemid) + "','" + SqlText(qty) + "','" + SqlText(sam_qty) + "','" + SqlText(landingprice) + "','" + id + "'," +
                    "'"+ SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + trnType + "','" + SqlText(itemgroup) + "',TO_DATE('" + SqlText(trndate) + "','DD/MM/YYYY'))";
                    cmd.Add(exto);
                }
                // Both branches above add the insert, so this count is always 1 and the stock step
                // always runs.
                if (cmd.Count > 0)
                {
                    //Deduct Stock, in one transaction with the line
                    var stockcmd = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                    DataSet ds1 = new DataSet();
                    _clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = _clsWeb.DataSetOle(stockcmd, "Cat");

                    // Whether a NR row already exists decides between updating the balance and
                    // creating it.
                    int tot1 = ds1.Tables[0].Rows.Count;

                    if (tot1 > 0)
                    {
                        // Quantity 10 with sample 2 gives IssueQty 12 and QTY=QTY-12. Non-integer
                        // quantities or a non-decimal price throw here, before ExecuteCmdList, so
                        // nothing is written.
                        var IssueQty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        var landcost = Convert.ToDecimal(landingprice);
                        string upstk = "update RINDS.I_TBL_STK set QTY=QTY-" + IssueQty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distcode) + "' AND ITEM_ID='" +
                                       SqlText(itemid) + "'";
                        cmd.Add(upstk);
                        if (cmd.Count > 0)
                        {
                            // The insert is first in the list and the stock update second.
                            _clsWeb = new ClsPrgWeb("OraDb");
                            _clsWeb.ExecuteCmdList(cmd);
                        }
                    }
                    else
                    {

                        var IssueQty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        // A missing balance starts negative: issuing 12 inserts QTY '-12'.
                        var insqty = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(distcode) + "','" +
                                     SqlText(itemid) + "','" + -IssueQty + "')";
                        cmd.Add(insqty);
                        if (cmd.Count > 0)
                        {
                            _clsWeb = new ClsPrgWeb("OraDb");
                            _clsWeb.ExecuteCmdList(cmd);
                        }
                    }


                    // Success is reported whenever ExecuteCmdList returns without throwing.
                    msg = "Add Successful!";
                }
                else
                {
                    msg = "Error!";
                }
            }
        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }
        return msg;
    }

    /// <summary>
    /// Returns the pending lines (TRNTYPE 'IO', STATUS 'N') for one distributor and retailer,
    /// newest edate first, with every value as a string. The impcode argument is matched against
    /// the item master's COUNTRY_CODE. With no rows it returns an empty list, and errors are
    /// rethrown to the caller.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string distcode, string rtlcode, string status, string impcode)
    {
        CheckSignIn();
        List<Zone> rows = new List<Zone>();
        Zone dr = null;
        try
        {
            ClsPrgWeb _clsWeb = new ClsPrgWeb();
            DataSet ds = new DataSet();
            var commd = "SELECT   io.OID, io.item_id, im.item_name, io.qty, io.sample_qty, io.landing_cost FROM rinds.i_tbl_dist_out io,I_TBL_ITEM_MASTER im\r\n" +
            "WHERE io.trntype = 'IO' and io.ITEM_ID=im.ITEM_CODE and im.COUNTRY_CODE='" + SqlText(impcode) + "' AND io.distcode = '" + SqlText(distcode) + "' AND io.rtlcode = '" + SqlText(rtlcode) + "' AND io.status = 'N' ORDER BY io.edate DESC";
            _clsWeb = new ClsPrgWeb("OleDb");
            ds = _clsWeb.DataSetOle(commd, "Cat");
            int tot = ds.Tables[0].Rows.Count;
            if (tot > 0)
            {
                for (int i = 0; i < tot; i++)
                {
                    dr = new Zone();
                    dr.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    dr.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    dr.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    dr.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    dr.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    dr.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();

                    rows.Add(dr);
                }
            }
        }
        catch (Exception)
        {
            throw;
        }

        return rows.ToList();
    }

    /// <summary>
    /// Marks every pending 'IO' line for the distributor and retailer as 'Y', giving all of them
    /// one TRNNO built like the OID in SaveImpTO and the caller's RefNo.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string distcode, string rtlcode, string RefNo)
    {
        CheckSignIn();
        string msg = "";
        try
        {
            Random random = new Random();
            int _min = 100001;
            int _max = 999999;
            var no = random.Next(_min, _max).ToString();
            var day = DateTime.Now.Day.ToString();
            var month = DateTime.Now.Month.ToString();
            var year = DateTime.Now.Year.ToString();
            var hour = DateTime.Now.Hour.ToString();
            var min = DateTime.Now.Minute.ToString();
            var sec = DateTime.Now.Second.ToString();
            var id = no + year + month + day + hour + min + sec;

            ClsPrgWeb _clsWeb = new ClsPrgWeb();
            ArrayList cmd = new ArrayList();
            string exto = "update RINDS.I_TBL_DIST_OUT set STATUS='Y',TRNNO='" + id + "',REF_NO='" + SqlText(RefNo) + "' WHERE TRNTYPE='IO' AND STATUS='N' AND DISTCODE='" +
                             SqlText(distcode) + "' AND RTLCODE='" + SqlText(rtlcode) + "'";
            cmd.Add(exto);

            if (cmd.Count > 0)
            {
                _clsWeb = new ClsPrgWeb("OraDb");
                _clsWeb.ExecuteCmdList(cmd);
                // This message is returned even if the update matched no rows, since
                // ExecuteCmdList's result is not checked.
                msg = " Save All Successful! TRN-OUT-NO is " + id;
            }

        }
        catch (Exception ex)
        {
            msg = ex.Message;
        }
        return msg;
    }

    /// <summary>
    /// Looks up a line by OID, adds its quantity plus sample quantity back to the NR balance, and
    /// deletes the line. If the line or its stock row is missing, nothing is run and an empty
    /// message is returned.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string deleteTran(string tran)
    {
        CheckSignIn();
        string msg = "";
        try
        {
            ClsPrgWeb _clsWeb = new ClsPrgWeb();
            var commd = "SELECT DISTCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_DIST_OUT WHERE OID='" + SqlText(tran) + "'";
            DataSet ds = new DataSet();
            _clsWeb = new ClsPrgWeb("OleDb");
            ds = _clsWeb.DataSetOle(commd, "Cat");

            int tot = ds.Tables[0].Rows.Count;
            if (tot > 0)
            {
                // A null QTY or SAMPLE_QTY becomes "" and throws FormatException, which is
                // returned as the message. For example, 10 plus 2 restores 12 units.
                int qty = Convert.ToInt32(ds.Tables[0].Rows[0]["QTY"].ToString());
                int sampleQty = Convert.ToInt32(ds.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                int totalQty = qty + sampleQty;
                var distcode = ds.Tables[0].Rows[0]["DISTCODE"].ToString();
                var itemid = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                // The landing cost must parse as a decimal, or the method stops here before
                // writing anything.
                var landingcost = Convert.ToDecimal(ds.Tables[0].Rows[0]["LANDING_COST"].ToString());


                var stockcmd = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                DataSet ds1 = new DataSet();
                _clsWeb = new ClsPrgWeb("OleDb");
                ds1 = _clsWeb.DataSetOle(stockcmd, "Cat");

                int tot1 = ds1.Tables[0].Rows.Count;
                if (tot1 > 0)
                {
                    ArrayList stock = new ArrayList();
                    string upstk = "update RINDS.I_TBL_STK set QTY=QTY+" + totalQty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(distcode) + "' AND ITEM_ID='" +
                                      SqlText(itemid) + "'";
                    stock.Add(upstk);
                    if (stock.Count > 0)
                    {
                        // The stock change and the delete run in one transaction.
                        string exto = "DELETE from RINDS.I_TBL_DIST_OUT where OID='" + SqlText(tran) + "'";
                        // The stock restore comes first in the list and the delete second, both
                        // sent in one ExecuteCmdList call.
                        stock.Add(exto);
                        if (stock.Count > 0)
                        {
                            _clsWeb = new ClsPrgWeb("OraDb");
                            _clsWeb.ExecuteCmdList(stock);
                            stock = new ArrayList();
                            msg = "Delete Successfull!";
                        }
                        else
                        {
                            msg = "Error!";
                        }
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
