/*
 * Drives three cascading filters. The first request fills the importer list for the session's
 * COUNTRY_CODE. Choosing an importer loads its distributors for the session's COUNTRYID. The
 * search lists active retailers joined with their region, zone and distributor. In both lists the
 * leading "All" entry has an empty value, and an empty value adds no filter to the search. Panel1
 * is shown only while the last search returned rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI.Adapters;

public partial class rtl_list : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        if (!Page.IsPostBack)
        {
            // The result panel stays hidden until a search finds rows.
            Panel1.Visible = false;

            ImpLoad();
        }
    }

    private void ImpLoad()
    {
        try
        {
            string  login=    Session["USERID"].ToString();
            string  user_type=Session["USER_TYPE"].ToString();

            string  prms     = Session["PRMS"].ToString();
            string cont     = Session["COUNTRY_CODE"].ToString();

            // The list is built from importers whose COUNTRY_CODE matches a location with the
            // session's COUNTRYCODE. Single quotes are doubled so the value stays inside the
            // literal.
            string sel = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
                        "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
                        "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                        "and lc.COUNTRYCODE='" + cont.Replace("'", "''") + "' ORDER BY IMPORTER_CODE ASC";

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sel, "Cat");
            int dcnt = ds.Tables[0].Rows.Count;
            if (dcnt > 0)
            {

                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";

                impDropDownList.DataBind();


                // "All" has an empty value, so btnSearch_Click adds no importer condition when it
                // is selected.
                ListItem item = new ListItem("All", "");
                impDropDownList.Items.Insert(0, item);



            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }

        }
        catch (Exception ex)
        {


        }
    }
    /// <summary>
    /// The distributor list depends on the importer just chosen. Choosing "All" passes an empty
    /// code to the query.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {


            string Imp = impDropDownList.SelectedValue;
            string cont = Session["COUNTRY_CODE"].ToString();
            string countID = Session["COUNTRYID"].ToString();

            // Distributors are matched on both the importer code and the session's COUNTRYID.
            string sel = "select DIST_CODE,DIST_NAME from rinds.I_TBL_DIST where IMPORTER_CODE='" + Imp.Replace("'", "''") + "' and COUNTRYID='" + countID.Replace("'", "''") + "' order by DIST_NAME asc";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sel, "Cat");
            int dcnt = ds.Tables[0].Rows.Count;
            if (dcnt > 0)
            {

                DistDropDownList.DataSource = ds.Tables[0];
                DistDropDownList.DataValueField = "DIST_CODE";
                DistDropDownList.DataTextField = "DIST_NAME";

                DistDropDownList.DataBind();


                // The empty-valued "All" entry lets the search run for every distributor of the
                // importer.
                ListItem item = new ListItem("All", "");
                DistDropDownList.Items.Insert(0, item);

            }
            else
            {
                // When no distributors are found the list is emptied, so a search does not keep a
                // distributor of the previous importer.
                DistDropDownList.Items.Clear();
                lblError.Text = "You have no assign any Importer";
            }

        }
        catch (Exception ex)
        {


        }
    }


    protected void btnSearch_Click(object sender, EventArgs e)

    {
        try
        {
            lblError.Text = "";
            // Retailers are filtered by COUNTRYID from the session, not by the COUNTRY_CODE that
            // was used for the importer list.
            string cnt = Session["COUNTRYID"].ToString();


            string imp = impDropDownList.SelectedValue;
            // Each filter adds its own clause only when its selection is non-empty. Importer "I01"
            // with distributor "All" gives cond "AND rt.IMPORTER_CODE='I01'". With both set to
            // "All", cond stays empty and only the country and active filters apply. A distributor
            // list that was never filled also has an empty SelectedValue.
            string cond = "";
            cond += string.IsNullOrEmpty(impDropDownList.SelectedValue) ? "" : "AND rt.IMPORTER_CODE='" + impDropDownList.SelectedValue.Replace("'", "''") + "'";
            cond += string.IsNullOrEmpty(DistDropDownList.SelectedValue) ? "" : "AND rt.DIST_CODE='" + DistDropDownList.SelectedValue.Replace("'", "''") + "'";


            // These are inner joins. A retailer appears only if its region, its zone (matched on
            // country, zone and region) and its distributor rows all exist, and only if ACTIVE is
            // 'Y'.
            string sel = "select rt.RETL_CODE retl_code,dt.DIST_NAME, rt.RETL_NAME retl_name,rt.ADDR1 addr1, rt.ADDR2 addr2, rt.ADDR3 addr3,rt.CONTACT_PERSON contact_person, rt.CONTACT_NUMBER contact_number, rt.EMAIL email,\r\n" +
                        "RG.REGION_NAME rgn_name, ZN.ZONE_NAME zone_name \r\n" +
                        "from rinds.I_TBL_RETL rt, rinds.I_TBL_RGNMASTER RG, rinds.I_TBL_ZONEMASTER ZN,rinds.I_TBL_DIST DT\r\n" +
                        "where rt.COUNTRYID='" + cnt.Replace("'", "''") + "' " + cond + "\r\n" +
                        "AND rt.COUNTRYID=RG.COUNTRYID\r\n" +
                        "AND rt.REGION_CODE=RG.REGION_CODE\r\n" +
                        "AND rt.COUNTRYID=ZN.COUNTRYID\r\n" +
                        "AND rt.ZONE_CODE=ZN.ZONE_CODE\r\n" +
                        "AND RG.REGION_CODE=ZN.REGION_CODE\r\n" +
                        "and rt.ACTIVE='Y'\r\n" +
                        "AND rt.DIST_CODE=dt.DIST_CODE\r\n" +
                        "order by rt.RETL_CODE asc";

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sel, "Cat");

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The panel is shown and the repeater bound together, so the results appear only
                // with data.
                Panel1.Visible = true;
                rpt1.DataSource = ds;
                rpt1.DataBind();
                lblError.Text = "";

            }
            else
            {
                // Hiding the panel and binding an empty source clears the rows of an earlier
                // search.
                Panel1.Visible = false;
                rpt1.DataSource ="";
                rpt1.DataBind();
                lblError.Text = "No Data Available";
            }




        }
        catch (Exception ex)
        {
            // Any failure in building or running the search is reported through the error label.
            lblError.Text = ex.Message;

        }
    }
}
