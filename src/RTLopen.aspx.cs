/*
 * Lets an admin open a new retailer. On the first request it fills the region, importer and
 * location lists, each filtered by a session value. Choosing a region loads its zones, and
 * choosing an importer loads its bases and active distributors. The save button checks the form,
 * rejects a retailer code that already exists and inserts one I_TBL_RETL row. Queries are built as
 * text with values passed through SqlText. Reads go through a ClsPrgWeb made with "OleDb" and the
 * insert through one made with "OraDb", and the clsWeb field is replaced by a new instance before
 * each query.
 */
using System;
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
using System.Drawing;
using System.Web.Services;
using NpgsqlTypes;

public partial class RTLopen : System.Web.UI.Page
{
    #region Class

    ClsPrgWeb clsWeb = new ClsPrgWeb();
    #endregion Class
    /// <summary>
    /// Makes a value fit inside a single-quoted SQL literal by doubling each apostrophe, so it's
    /// becomes it''s. A null becomes an empty literal rather than throwing.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session entry, an empty name and the literal text "Null" all count as signed
        // out.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            // The return keeps the list loaders, which read other session keys, from running for a
            // signed-out request.
            return;
        }
        // Lists are bound only on the first request. Rebinding on a postback would replace the
        // items and lose the user's choices before the change and click handlers read them.
        if (!Page.IsPostBack)
        {
            LoadAllRegion();
            Loadimpname();
            LoadAllLocation();
      
        }
    }
    private void LoadAllLocation()
    {
        // Session COUNTRY_CODE must be set, because ToString on a missing entry throws. This
        // loader has no try/catch, so such a failure escapes from Page_Load.
        string country = Session["COUNTRY_CODE"].ToString(); 
        // Joins importers to locations on the importer's COUNTRY_CODE and keeps rows whose
        // location has the session country. Loadimpname uses the same join and filter, so both
        // lists cover the same importers.
        string cmd = "SELECT  im.COUNTRY_CODE,im.IMPORTER_NAME FROM RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc \r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + SqlText(country) + "' ORDER BY IMPORTER_CODE ASC";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(cmd, "Cat");
        int nrows = ds.Tables[0].Rows.Count;
        if (nrows > 0)
        {

            locationDropDownList.DataSource = ds.Tables[0];
            // Each item's value is the importer's COUNTRY_CODE and its text is the importer name.
            // btnsave_Click stores that value as the retailer's COUNTRY_CODE.
            locationDropDownList.DataValueField = "COUNTRY_CODE";
            locationDropDownList.DataTextField = "IMPORTER_NAME";
            locationDropDownList.DataBind();
            // Insert(0, string) gives the placeholder "Select" as both text and value, which is
            // what btnsave_Click checks for.
            locationDropDownList.Items.Insert(0, "Select");
        }
        else
        {
            lblmsg.Text = "No Data Available";
        }
    }
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

        try
        {


            string importer = impDropDownList.SelectedValue;


            // Loads the bases of the chosen importer. The selected base's text, not its BASE_ID,
            // later becomes the retailer's ADDR2.
            string cmd = "select b.BASE_ID,b.BASE_NAME from rinds.I_TBL_BASE b where b.IMP_CODE='" + SqlText(importer) + "' order by b.BASE_NAME";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmd, "Cat");
            int nrows = ds.Tables[0].Rows.Count;
            if (nrows > 0)
            {
                BaseDropDownList.DataSource = ds.Tables[0];
                BaseDropDownList.DataValueField = "BASE_ID";
                BaseDropDownList.DataTextField = "BASE_NAME";
                BaseDropDownList.DataBind();
                BaseDropDownList.Items.Insert(0, "Select");

            }
            else
            {
                // Binding the empty table clears bases left from an importer chosen earlier. No
                // placeholder is added here, so an empty list gives an empty ADDR2, which
                // btnsave_Click rejects.
                BaseDropDownList.DataSource = ds.Tables[0];
                BaseDropDownList.DataBind();
                lblmsg.Text = "No Data Available";

            }

            // Only distributors flagged ACTIVE='Y' are offered.
            string cmd2 = "select DIST_CODE,DIST_NAME from rinds.I_TBL_DIST where IMPORTER_CODE='" + SqlText(importer) + "' and ACTIVE='Y'";
            DataSet ds2 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds2 = clsWeb.DataSetOle(cmd2, "Cat");
            int nrows2 = ds2.Tables[0].Rows.Count;
            if (nrows2 > 0)
            {
                DistDropDownList.DataSource = ds2.Tables[0];
                DistDropDownList.DataValueField = "DIST_CODE";
                DistDropDownList.DataTextField = "DIST_NAME";
                DistDropDownList.DataBind();
                DistDropDownList.Items.Insert(0, "Select");

            }
            else
            {
                // Binding the empty table clears distributors left from the previous importer,
                // again without a placeholder.
                DistDropDownList.DataSource = ds2.Tables[0];
                DistDropDownList.DataBind();
                lblmsg.Text = "No Data Available";

            }
        }
        catch (Exception ex)
        {
            // A failure is shown in lblmsg instead of breaking the postback. A list that was
            // rebound before the failure keeps its new items.
            lblmsg.Text = ex.Message;
        }
    }
    private void LoadAllRegion()
    {
        try
        {



            string userid = Session["USERID"].ToString();
            string u_type = Session["USER_TYPE"].ToString();
            string countryid = Session["COUNTRYID"].ToString();
            // Only the exact lowercase type "admin" gets regions. Other users see a permission
            // message and the region list is not bound.
            if (u_type == "admin")
            {

                // Regions are filtered by session COUNTRYID, a different key from the COUNTRY_CODE
                // used by the importer and location lists.
                string cmd = "select REGION_CODE,REGION_NAME from RINDS.I_TBL_RGNMASTER where COUNTRYID='" + SqlText(countryid) + "' order by REGION_CODE";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(cmd, "Cat");
                int nrows = ds.Tables[0].Rows.Count;
                if (nrows > 0)
                {

                    regionDropDownList.DataSource = ds.Tables[0];
                    regionDropDownList.DataValueField = "REGION_CODE";
                    regionDropDownList.DataTextField = "REGION_NAME";
                    regionDropDownList.DataBind();
                    regionDropDownList.Items.Insert(0, "Select");

                }
                else
                {
                    lblmsg.Text = "No Data Available";
                }
            }
            else
            {
                lblmsg.Text = "You have no permission to access this page";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }
    protected void regionDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string region_code = regionDropDownList.SelectedValue;
            string cmd = "select ZONE_CODE,ZONE_NAME from RINDS.I_TBL_ZONEMASTER where REGION_CODE='" + SqlText(region_code) + "' order by ZONE_NAME";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmd, "Cat");
            int nrows = ds.Tables[0].Rows.Count;
            if (nrows > 0)
            {

                zoneDropDownList.DataSource = ds.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();
                zoneDropDownList.Items.Insert(0, "Select");
                // Clears an earlier "No Zone Available" or error message once zones load.
                lblmsg.Text = "";
            }
            else
            {
                // An empty string enumerates no items, so DataBind drops the previous region's
                // zones. Only the Select placeholder is left, which btnsave_Click rejects.
                zoneDropDownList.DataSource = "";
                zoneDropDownList.DataValueField = "";
                zoneDropDownList.DataTextField = "";
                zoneDropDownList.DataBind();
                zoneDropDownList.Items.Insert(0, "Select");
                lblmsg.Text = "No Zone Available";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }
    private void Loadimpname()
    {
       
        try
        {
            string userid = Session["USERID"].ToString();
            string u_type = Session["USER_TYPE"].ToString();
            string prms = Session["PRMS"].ToString();
            string country = Session["COUNTRY_CODE"].ToString(); 
            // || joins text in SQL, so importer I01 named North is shown as "I01--North". The item
            // value stays the plain IMPORTER_CODE.
            string cmd = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\nRINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + SqlText(country) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmd, "Cat");
            int nrows = ds.Tables[0].Rows.Count;
            if (nrows > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                // This placeholder has the text Select but an empty value, unlike the placeholders
                // of the other lists.
                ListItem itlst = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, itlst);
            }
            else
            {
                lblmsg.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }

  
    protected void btnsave_Click(object sender, EventArgs e)
    {
        lblmsg.Text = "";
        lblmsg.Visible = false;
        // Saving repeats the admin check, so a non-admin postback returns here before any query.
        if (Session["USER_TYPE"].ToString() != "admin")
        {
            lblmsg.Text = "You have no permission to access this page";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        Retailer retailer = new Retailer();
        retailer.rtlcode = txtrtlcode.Text;
        retailer.rtlname = txtrtlname.Text;
        retailer.addrs1 = txtaddress1.Text;
        // Convert.ToString of the selected ListItem gives its text, the base name. With no
        // selected item it gives an empty string, which the check below catches.
        retailer.addrs2 = Convert.ToString(BaseDropDownList.SelectedItem);
        retailer.addrs3 = txtaddress3.Text;
        retailer.contactperson = txtcontactperson.Text;
        retailer.email = txtemail.Text;
        retailer.regioncode = regionDropDownList.SelectedValue;
        retailer.zonecode = zoneDropDownList.SelectedValue;
        retailer.importer = impDropDownList.SelectedValue;
        retailer.distributor = DistDropDownList.SelectedValue;
        string location = locationDropDownList.SelectedValue;
        string countryid = Session["COUNTRYID"].ToString();

        retailer.PanCard = txtPanCard.Text;
        if (retailer.rtlcode == "" || retailer.rtlname == "" || retailer.addrs1 == "" || retailer.addrs2=="" || retailer.addrs2 == "Select")
        {
            lblmsg.Text = "Please input Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        // Each list is rejected while it still holds the "Select" placeholder value, and location
        // is also rejected when empty.
        if (retailer.regioncode == "Select" || retailer.zonecode == "Select" || retailer.importer == "Select" || retailer.distributor == "Select" || location=="" || location == "Select")
        {
            lblmsg.Text = "Please Select Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        // Retailer codes must be unique, so an existing row with the same RETL_CODE stops the save
        // before the insert.
        string cmst = "select RETL_CODE from RINDS.I_TBL_RETL where RETL_CODE='" + SqlText(retailer.rtlcode) + "'";
        DataSet dsx = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        dsx = clsWeb.DataSetOle(cmst, "Cat");
        int nrows = dsx.Tables[0].Rows.Count;
        if (nrows > 0)
        {
            lblmsg.Text = "This Retailer Code Already Exist";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }


        ArrayList priminsert = new ArrayList();

        // Values follow the column list. The location value fills COUNTRY_CODE and session
        // COUNTRYID fills COUNTRYID. The name is escaped inline the same way SqlText does it.
        string Query = "INSERT INTO RINDS.I_TBL_RETL(RETL_CODE,RETL_NAME,ADDR1,ADDR2,ADDR3,CONTACT_PERSON,EMAIL,REGION_CODE,ZONE_CODE,IMPORTER_CODE,DIST_CODE,COUNTRY_CODE,COUNTRYID,PAN_CARD_NO)\r\n" +
       "VALUES('" + SqlText(retailer.rtlcode) + "','" + retailer.rtlname.Replace("'", "''") + "','" + SqlText(retailer.addrs1) + "', '" + SqlText(retailer.addrs2) + "',  '" + SqlText(retailer.addrs3) + "'  ,'" + SqlText(retailer.contactperson) + "','" + SqlText(retailer.email) + "','" + SqlText(retailer.regioncode) + "','" + SqlText(retailer.zonecode) + "','" + SqlText(retailer.importer) + "','" + SqlText(retailer.distributor) + "', '" + SqlText(location) + "','" + SqlText(countryid) + "','" + SqlText(retailer.PanCard) + "')";

        priminsert.Add(Query);

        if (priminsert.Count > 0)
        {
            clsWeb = new ClsPrgWeb("OraDb");
            // This handler has no catch, so the success message and clearall run only if
            // ExecuteCmdList returns without throwing.
            clsWeb.ExecuteCmdList(priminsert);
            lblmsg.Text = "New Retailer Open Successfully";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Green;
            clearall();
        }
        
    }
    /// <summary>
    /// Resets the text boxes and rebinds the region and importer lists so their placeholders show
    /// again. The location, zone, base and distributor lists keep their current items.
    /// </summary>
    private void clearall()
    {
        txtrtlcode.Text = "";
        txtrtlname.Text = "";
        txtaddress1.Text = "";
        txtaddress3.Text = "";
        txtPanCard.Text = "";
        txtcontactperson.Text = "";
        txtemail.Text = "";
        LoadAllRegion();
        Loadimpname();
    }
}
