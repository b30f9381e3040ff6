/*
 * Shows a per-SR sales summary for the signed-in user's country. Visitors who are not signed in
 * are sent to the sign-in page. On the first request, rows from v_srwisesales whose location
 * belongs to the session country are bound to a repeater; if there are none, "No data found" is
 * shown instead.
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
using System.Web.UI.DataVisualization.Charting;
using System.Net.Mail;
using System.Net.Mime;
public partial class Summary_SRWiseSales : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        string areacode = Session["COUNTRY_CODE"].ToString();
        // The summary is loaded only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        { 
             LoadSRWiseSales();
        }
    }
    private void LoadSRWiseSales()
    {
        string cc = Session["COUNTRY_CODE"].ToString();
        // Joins the view's LC column to the location table, so only locations in the session
        // country appear. Single quotes in the country code are doubled inline.
        string SQL2 = "SELECT vi.*\r\nFROM rinds.v_srwisesales vi,RINDS.I_TBL_LOCATION lc\r\nwhere vi.LC=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + cc.Replace("'", "''") + "'\r\norder by ic asc";
        DataSet ds2 = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds2 = clsWeb.DataSetOle(SQL2, "Cat");
        if (ds2.Tables[0].Rows.Count > 0)
        {
            // Binds the whole DataSet, which the repeater reads from its first table.
            rpt2.DataSource = ds2;
            rpt2.DataBind();
        }
        else
        {
            lblError.Text = ("No data found");
        }
    }
}
