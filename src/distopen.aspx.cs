/*
 * Opens a new distributor record. On the first request it fills the region, importer and location
 * lists. Choosing a region refills the zone list, and choosing an importer refills the base list.
 * Save checks the admin type, required inputs and a duplicate code, then runs an INSERT through
 * ClsPrgWeb on "OraDb". Lookups use "OleDb". Regions are loaded only for the "admin" user type,
 * and saving is refused for any other type.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class distopen : System.Web.UI.Page
{
    /// <summary>
    /// Each method that queries or saves replaces this with a new instance on the connection it
    /// needs.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();





    protected void Page_Load(object sender, EventArgs e)
    {
        // The text "Null" counts the same as a missing or empty user name.
        if (Session["username"] == null || (Session["username"].ToString() == "Null") || (Session["username"].ToString() == ""))
        {
            Response.Redirect("signin.aspx");
            return;
        }      

        // The lists are filled only on the first request so postbacks keep the user's choices.
        if (!this.Page.IsPostBack)
        {
            LoadAllRegion();
            Loadimpname();
            LoadAllLocation();
        }
    }

    /// <summary>
    /// The value of each entry is the importer's COUNTRY_CODE and its text is the importer name.
    /// btnsave_Click stores that value in the COUNTRY_CODE column.
    /// </summary>
    private void LoadAllLocation()
    {

        string COUNTRYCODE = Session["COUNTRY_CODE"].ToString();

        // Importers are restricted to the session country through I_TBL_LOCATION.
        String sql =@"SELECT  im.COUNTRY_CODE,im.IMPORTER_NAME FROM RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc 
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + COUNTRYCODE + "' ORDER BY IMPORTER_CODE ASC";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql, "Cat");
        int rows = ds.Tables[0].Rows.Count;
        if (rows > 0)
        {
            locationDropDownList.DataSource = ds.Tables[0];
            locationDropDownList.DataValueField = "COUNTRY_CODE";
            locationDropDownList.DataTextField = "IMPORTER_NAME";
            locationDropDownList.DataBind();
            // A string item gets "Select" as both text and value, which is why btnsave_Click
            // compares the location with "Select".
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
            string impcode = impDropDownList.SelectedValue;
            // Bases belonging to the chosen importer, sorted by name.
            String sql = "select b.BASE_ID,b.BASE_NAME from rinds.I_TBL_BASE b where b.IMP_CODE='" + impcode.Replace("'", "''") + "' order by b.BASE_NAME";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");
            int rows = ds.Tables[0].Rows.Count;
            if (rows > 0)
            {
                BaseDropDownList.DataSource = ds.Tables[0];
                BaseDropDownList.DataValueField = "BASE_ID";
                BaseDropDownList.DataTextField = "BASE_NAME";
                BaseDropDownList.DataBind();
                BaseDropDownList.Items.Insert(0, "Select");
            }
            else
            {
                // Binding the empty table removes bases of the previous importer. No "Select" item
                // is added here, so SelectedItem becomes null.
                BaseDropDownList.DataSource = ds.Tables[0];
                BaseDropDownList.DataBind();
                lblmsg.Text = "No Data Available";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }
    private void LoadAllRegion()
    {
        try
        {
            string userCode = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string countryId = Session["COUNTRYID"].ToString();

            // Only the exact user type "admin" gets the region list; other users see only the
            // permission message.
            if (usertype == "admin")
            {
              String sql1 = "select REGION_CODE,REGION_NAME from RINDS.I_TBL_RGNMASTER where COUNTRYID='" + countryId + "' order by REGION_CODE";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sql1, "Cat");
                int rows = ds.Tables[0].Rows.Count;
                if (rows > 0)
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
            string rgncode = regionDropDownList.SelectedValue;
            // Zones of the chosen region. Picking a region does not reset the base or location
            // lists.
            String sql = "select ZONE_CODE,ZONE_NAME from RINDS.I_TBL_ZONEMASTER where REGION_CODE='" + rgncode.Replace("'", "''") + "' order by ZONE_NAME";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");
            int rows = ds.Tables[0].Rows.Count;
            if (rows > 0)
            {
                zoneDropDownList.DataSource = ds.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();
                zoneDropDownList.Items.Insert(0, "Select");
                lblmsg.Text = "";
            }
            else
            {
                // The empty bind clears old zones, and the "Select" entry is put back so
                // btnsave_Click rejects a save without a zone.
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
            string userCode = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string prmsFlag = (Session["PRMS"].ToString());
            string countryCode = Session["COUNTRY_CODE"].ToString();

            // Same country-restricted join as LoadAllLocation, with importer code as the value.
            String sql = @"SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM 
RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + countryCode + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");
            int rows = ds.Tables[0].Rows.Count;
            if (rows > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                // This item has an empty value, unlike the other lists, so btnsave_Click checks
                // the importer for both "" and "Select".
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);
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
        // The label is hidden until a message is set; each message sets its own colours.
        lblmsg.Visible = false;
        // Save is refused for every user type except "admin", independent of which lists were
        // filled.
        if (Session["USER_TYPE"].ToString() != "admin")
        {
            lblmsg.Text = "You have no permission to access this page";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        distributor openDist = new distributor();
        openDist.distcode = txtdistcode.Text;
        openDist.distname = txtdistname.Text;
        openDist.addrs1 = txtaddress1.Text;
        // ADDR2 stores the chosen base's name, not an address box. Convert.ToString gives "" for a
        // null SelectedItem, so an empty base list fails the required check below.
        openDist.addrs2 = Convert.ToString(BaseDropDownList.SelectedItem);
        openDist.addrs3 = txtaddress3.Text;
        openDist.contactperson = txtcontactperson.Text;
        openDist.email = txtemail.Text;
        openDist.regioncode = regionDropDownList.SelectedValue;
        openDist.zonecode = zoneDropDownList.SelectedValue;
        openDist.importer = impDropDownList.SelectedValue;
        string locationCode = locationDropDownList.SelectedValue;
        string countryId = Session["COUNTRYID"].ToString();  
        openDist.PanCard = txtPanCard.Text;

        // The text fields and the base choice are checked before the selection lists.
        if (openDist.distcode == "" || openDist.distname == "" || openDist.addrs1 == "" || openDist.addrs2 == "" || openDist.addrs2 == "Select")
        {
            lblmsg.Text = "Please input Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        // Region and zone lists use "Select" as a value, the importer list uses "", and the
        // location list is checked for both.
        if (openDist.regioncode == "Select" || openDist.zonecode == "Select" || openDist.importer == "Select" || openDist.importer == "" || locationCode == "" || locationCode == "Select")
        {
            lblmsg.Text = "Please Select Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }
        // Rejects a code that already exists in I_TBL_DIST before any insert is tried.
        String sql1 = "select DIST_CODE from RINDS.I_TBL_DIST where DIST_CODE='" + openDist.distcode.Replace("'", "''") + "'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql1, "Cat");
        int rows = ds.Tables[0].Rows.Count;
        if (rows > 0)
        {
            lblmsg.Text = "This Distributor Code Already Exist";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Red;
            return;
        }

        // ExecuteCmdList takes a list of statements; here it holds only the single INSERT.
        ArrayList arlist1 = new ArrayList();

        // Every text value has its single quotes doubled. countryId comes from the session, and
        // COUNTRY_CODE takes the location list's value.
        String sql = "INSERT INTO RINDS.I_TBL_DIST(DIST_CODE,DIST_NAME,ADDR1,ADDR2,ADDR3,CONTACT_PERSON,EMAIL,REGION_CODE,ZONE_CODE,IMPORTER_CODE,COUNTRY_CODE,COUNTRYID,PAN_CARD_NO)\r\nVALUES('" + openDist.distcode.Replace("'", "''") + "','" + openDist.distname.Replace("'","''") + "','" + openDist.addrs1.Replace("'", "''") + "','" + openDist.addrs2.Replace("'", "''") + "','" + openDist.addrs3.Replace("'", "''") + "',  '" + openDist.contactperson.Replace("'", "''") + "','" + openDist.email.Replace("'", "''") + "','" + openDist.regioncode.Replace("'", "''") + "','" + openDist.zonecode.Replace("'", "''") + "','" + openDist.importer.Replace("'", "''") + "', '" + locationCode.Replace("'", "''") + "','" + countryId + "','"+openDist.PanCard.Replace("'", "''")+"')";
        arlist1.Add(sql);
        // Exactly one statement was added just above, so this branch always runs.
        if (arlist1.Count > 0)
        {
            // The insert uses the "OraDb" connection, while every lookup on this page uses
            // "OleDb".
            clsWeb = new ClsPrgWeb("OraDb");
            clsWeb.ExecuteCmdList(arlist1);
            lblmsg.Text = "New Distributor Open Successfully";
            lblmsg.Visible = true;
            lblmsg.ForeColor = System.Drawing.Color.White;
            lblmsg.BackColor = System.Drawing.Color.Green;
            clearall();
        }
    }

    /// <summary>
    /// Resets the text boxes and reloads the region and importer lists, which clears their
    /// selections. The zone, base and location lists are not reloaded.
    /// </summary>
    private void clearall()
    {
        txtdistcode.Text = "";
        txtdistname.Text = "";
        txtaddress1.Text = "";
        txtaddress3.Text = "";
        txtPanCard.Text = "";
        txtcontactperson.Text = "";
        txtemail.Text = "";
        LoadAllRegion();
        Loadimpname();
    }
}
