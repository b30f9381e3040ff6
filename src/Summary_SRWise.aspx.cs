/*
 * Lists rows of the rinds.V_SRWISESUMMARY view for the signed-in user's country. After the sign-in
 * check, the first request keeps view rows whose LC is a location in the session country. It binds
 * them, ordered by ic, to rpt2, or shows "No data found" when none match.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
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
using System.Net.Mail;

public partial class Summary_SRWise : System.Web.UI.Page
{
    #region Class
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    #endregion Class
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        string country_code = Session["COUNTRY_CODE"].ToString();
        if (!Page.IsPostBack)
        {
            LoadSRWiseSales();

        }
    }
    private void LoadSRWiseSales()
    {
        // Session COUNTRY_CODE must be set, because ToString on a missing entry throws. Doubling
        // apostrophes keeps the code one SQL literal.
        string cc = Session["COUNTRY_CODE"].ToString();
        string strSql1 = "SELECT vi.*\r\n" +
"FROM rinds.V_SRWISESUMMARY vi,RINDS.I_TBL_LOCATION lc\r\n" +
"where vi.LC=lc.LOCATIONCODE\r\n" +
"and lc.COUNTRYCODE='" + cc.Replace("'", "''") + "'\r\n" +
"order by ic asc";

        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(strSql1, "Cat");
        // Binding happens only when rows exist; otherwise rpt2 is left unbound and lblError
        // explains why.
        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = ds;
            rpt2.DataBind();
        }
        else
        {
            lblError.Text = "No data found";
        }
    }
}
