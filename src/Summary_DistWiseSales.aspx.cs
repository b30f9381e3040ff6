/*
 * Lists the importers for the session's country in a drop-down and, when the button is clicked,
 * shows the rows of V_DISTWISESALES for the chosen importer in a repeater. Page_Load sends a
 * request whose session has no usable username to signin.aspx, and it fills the list only on the
 * first request. The button handler reads the selected importer code, runs the query and either
 * binds the repeater or shows a message.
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

public partial class Summary_DistWiseSales : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    /// <summary>
    /// The username check runs on every request, postbacks included, so a lapsed session is
    /// redirected before any handler runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }


        string cnt = Session["COUNTRY_CODE"].ToString();
        // The list is bound only on the first request, so the user's selection survives the
        // postback of the button click. Rebinding here would reset it to "Select".
        if (!Page.IsPostBack)
        {

            LoadImp();
     
        }
    }

    private void LoadImp()
    {
        try
        {
            string login = Session["USERID"].ToString();
            string user_type = Session["USER_TYPE"].ToString();

            string prms = Session["PRMS"].ToString();
            string cont = Session["COUNTRY_CODE"].ToString();

            // Each list entry joins code and name, so code "I01" with name "North" shows as
            // "I01--North". Single quotes in the country code are doubled so the value stays
            // inside the SQL string literal.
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
                // The placeholder has an empty value. If it is left selected, btnShowMonth_Click
                // compares IC with an empty string.
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }

        }
        catch (Exception ex)
        {
            // A missing session key or a failed query ends up here, and its message is shown in
            // place of the list.
            lblError.Text = ex.Message;

        }
    }
    /// <summary>
    /// There is no try block here, so a query failure is not caught by this method.
    /// </summary>
    protected void btnShowMonth_Click(object sender, EventArgs e)
    {
        string  cont = Session["COUNTRY_CODE"].ToString();
        string imp = impDropDownList.SelectedValue;


        string sel = "SELECT vi.* FROM rinds.V_DISTWISESALES vi\r\n" +
                    "where vi.IC='" + imp.Replace("'", "''") + "' order by vi.DISTRIBUTOR_NAME";

        DataSet ds1 = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds1 = clsWeb.DataSetOle(sel, "Cat");


        if (ds1.Tables[0].Rows.Count > 0)
        {
            // A DataSet with no DataMember binds its first table to the repeater.
            rpt2.DataSource = ds1;
            rpt2.DataBind();
            lblError.Text = "";

        }
        else
        {

            // Binding an empty source clears the rows of an earlier search so they are not
            // shown with this message.
            rpt2.DataSource = "";
            rpt2.DataBind();
            lblError.Text = "No data found";

        }



    }
}
