/*
 * Charts an importer's sales value per item class over a date range. Page_Load checks sign-in and
 * shows the user id and manager name from Session on every request. On the first request it fills
 * the importer list, with every importer when the PRMS flag is "Y" and otherwise only those whose
 * COUNTRY_CODE matches the session. Picking an importer copies its code to a text box and clears
 * messages. The Show button sums QTY*LANDING_COST per ITEM_CLASS for that importer and binds the
 * result to Series1 of crtClassWise, labelling each slice with its share and class.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.DataVisualization.Charting;

public partial class Contribution : System.Web.UI.Page
{
    
    /// <summary>
    /// Replaced with a new "OleDb" instance by each method that queries.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || (Session["username"].ToString() == "Null") || (Session["username"].ToString() == ""))
        {
            Response.Redirect("signin.aspx");
            return;
        }
        String code = Session["USERID"].ToString();
        String name = Session["MANAGER_NAME"].ToString();
        // Set on every request, including postbacks, from the session values.
        txtAreaCode.Text = code;
        TxtUserName.Text = name;
       
        if (!this.Page.IsPostBack)
        {
            // Panel1 holds the chart and stays hidden until a query returns rows.
            Panel1.Visible = false;
            Loadimpname();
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
            // "Y" lists importers from every country; any other flag restricts the list to the
            // session's COUNTRY_CODE.
            if (prmsFlag == "Y")
            {
                String sql1 = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";                
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sql1, "Cat");
                int rows = ds.Tables[0].Rows.Count;
                if (rows > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    // Its empty value is what impDropDownList.SelectedValue returns until a real
                    // importer is chosen.
                    ListItem item = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, item);
                }
                else
                {
                    lblError.Text = "You have no assign any Importer";
                }
            }
            else
            {
                String sql1 = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER where COUNTRY_CODE='" + countryCode + "' ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sql1, "Cat");
                int rows = ds.Tables[0].Rows.Count;
                if (rows > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    ListItem item = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, item);
                }
                else
                {
                    lblError.Text = "You have no assign any Importer";
                }
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }


    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        
        // Only mirrors the code into a text box; the report itself reads the list directly.
        txtImporterCode.Text = impDropDownList.SelectedValue;
        lblError.Text = "";
        lblmsg.Text = "";
    }
    
    protected void btnShow_Click(object sender, EventArgs e)
    {
        try
        {
            string importerCode = impDropDownList.SelectedValue;
            // If the list was never filled, SelectedItem is null and this throws; the catch below
            // then shows the message.
            string importerName = impDropDownList.SelectedItem.ToString();  
            string fromdate = txtfromdate.Text;
            string todate = txttodate.Text;

            
            // Both dates are required; the chart is hidden otherwise.
            if (fromdate == "" || todate == "")
            {
                lblError.Text = "Please Select Date";
                Panel1.Visible = false;
            }
            else
            {
				
                // Dates are parsed as DD/MM/YY on both sides. The Class and VALUE aliases are the
                // names the chart series binds to below.
                string sql = "select ITEM_CLASS Class,SUM(QTY*LANDING_COST) VALUE from RINDS.I_TBL_IMPTRN_OUT WHERE IMPCODE='" + importerCode.Replace("'", "''") + "' and TO_DATE(UDT,'DD/MM/YY') BETWEEN TO_DATE ('" + fromdate.Replace("'", "''") + "','DD/MM/YY') AND TO_DATE('" + todate.Replace("'", "''") + "','DD/MM/YY') GROUP by ITEM_CLASS";

                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sql, "Cat");
                int numrows = ds.Tables[0].Rows.Count;
                
                if (numrows > 0)
                {
                    Panel1.Visible = true;
                    DataTable aTable = ds.Tables[0];
                    crtClassWise.DataSource = aTable;
                    // Class names become the X values and summed values the Y values.
                    crtClassWise.Series["Series1"].XValueMember = "Class";
                    crtClassWise.Series["Series1"].YValueMembers = "VALUE";
                    crtClassWise.DataBind();
                    

                    // "#PERCENT" shows each point's share of the series total and "#VALX" its
                    // class name. For example, values 30 and 70 label as 30% and 70%. The message
                    // and clearing inside the loop give the same result on every pass.
                    foreach (DataPoint point in crtClassWise.Series["Series1"].Points)
                    {
                        point.Label= "#PERCENT\n"+ "#VALX";
                        lblmsg.Text = "Sales Report for" + importerName + " From " + fromdate + " To " + todate;
                        txtfromdate.Text = "";
                        txttodate.Text = "";
                        lblError.Text = "";
                    }
                }
                else
                {
                    // The panel is hidden so an earlier chart is not left showing beside this
                    // message.
                    lblError.Text = "No data between this date";
                    Panel1.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }

    }
}
