/*
 * Lists every importer of the session's country, with region and zone names, on the first request
 * of a signed-in user. LoadAllImporter binds the result to rpt2 inside Panel1 and shows the panel
 * only when rows exist. Empty results and errors are reported through lblMessage.
 */
using System;
using System.Data;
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


public partial class importer_list : System.Web.UI.Page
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
            Panel1.Visible = false;
            LoadAllImporter();
        }
    }
    private static string SqlText(string value)
    {
        // Doubles single quotes so the country id stays inside its quoted SQL literal.
        return value == null ? null : value.Replace("'", "''");
    }
    private void LoadAllImporter()
    {
        try
        {
            string countryID = Session["COUNTRYID"].ToString();
            // Region and zone names come from master tables joined on both the country and the
            // code, so an importer whose region or zone has no master row for that country is left
            // out.
            String SQLString = "select im.IMPORTER_CODE impcode, im.IMPORTER_NAME impname, im.ADDR1 addr1, im.ADDR2 addr2, im.ADDR3 addr3,\r\nim.CONTACT_PERSON contact_person,im.CONTACT_NUMBER contact_number, im.EMAIL email, rm.REGION_NAME regn_name, zm.ZONE_NAME zone_name\r\nfrom RINDS.I_TBL_IMPORTER im, RINDS.I_TBL_RGNMASTER rm, RINDS.I_TBL_ZONEMASTER zm\r\nwhere im.COUNTRYID='" + SqlText(countryID) + "'\r\nand im.COUNTRYID=rm.COUNTRYID\r\nand im.REGION_CODE=rm.REGION_CODE\r\nand im.COUNTRYID=zm.COUNTRYID\r\nand im.ZONE_CODE=zm.ZONE_CODE \r\norder by im.IMPORTER_CODE asc";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(SQLString, "Cat");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Panel1.Visible = true;
                rpt2.DataSource = ds;
                rpt2.DataBind();
            }
            else
            {
                // The empty result is still bound, which leaves rpt2 with no rows.
                Panel1.Visible = false;
                rpt2.DataSource = ds;
                rpt2.DataBind();
                lblMessage.Text = "No Data Found";
            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
}
