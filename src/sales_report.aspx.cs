/*
 * Shows, for one importer and a date range, the quantity and value per item from i_tbl_imptrn_out
 * in a grid, with totals below it, and exports that grid as an Excel download. Page_Load checks
 * the session, writes the country code into txtAreaCode on every request, and on the first request
 * loads the importer list and hides the export button and total fields. BindGrid runs the grouped
 * query, binds GridView1, sums the rows into the total labels and then shows the export button.
 * btnExport_Click renders whatever GridView1 holds into the response. It relies on the
 * VerifyRenderingInServerForm override to allow rendering outside the form.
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
using System.IO;
using System.Drawing;

public partial class sales_report : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }

  string cnt = Session["COUNTRY_CODE"].ToString();
        // This runs on postbacks too, so the label always shows the current session country.
        txtAreaCode.Text = cnt;
  
// The export button and the totals stay hidden until a search returns rows.
if (!Page.IsPostBack)
        {
            Loadimpname();
            btnExport.Visible = false;
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;

            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
        }
    }

    private void Loadimpname()
    {
        try
        {
            string  login=    Session["USERID"].ToString();
            string  user_type=Session["USER_TYPE"].ToString();

            string  prms     = Session["PRMS"].ToString();
            string cont     = Session["COUNTRY_CODE"].ToString();

            // This is the same importer list as the other pages, with "Select" as an empty-valued
            // first entry.
            string sel = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM \r\n" +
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


        }
    }
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
       
    }
   
    protected void btnShow_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// The export button is hidden first. It becomes visible again only on the success branch, so
    /// an export always follows a search that found rows.
    /// </summary>
    private void BindGrid()
    {
        try
        {
            btnExport.Visible = false;
            string from = txtfromdate.Text;
            string to = txttodate.Text;
            string imp=impDropDownList.SelectedValue;
            
            // An empty value means the "Select" placeholder is still chosen.
            if (imp != "")
            {
                 string imp_nm=impDropDownList.SelectedItem.ToString();
                // Both udt and the user's input are parsed as DD/MM/YY, and BETWEEN includes both
                // end dates. Value is sum(QTY) times LANDING_COST divided by 1000: 200 and 300
                // units at cost 50 give (500*50)/1000 = 25. Sample quantities are not included in
                // it. Grouping by LANDING_COST gives one row for each distinct cost of an item.
                string sel = "select io.ITEM_ID,io.ITEM_NAME,sum(io.QTY) qty,sum(io.SAMPLE_QTY) sample_qty,((sum(io.QTY)*io.LANDING_COST)/1000) Value  FROM rinds.i_tbl_imptrn_out io " +
                             " WHERE TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + from.Replace("'", "''") + "','DD/MM/YY') " +
                                     " AND TO_DATE ('" + to.Replace("'", "''") + "','DD/MM/YY')  AND io.impcode = '" + imp.Replace("'", "''") + "' " +
                              " GROUP BY io.ITEM_ID,io.ITEM_NAME,io.LANDING_COST";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(sel, "Cat");
                int dcnt = ds.Tables[0].Rows.Count;
                if (dcnt > 0)
                {

                    Panel1.Visible = true;
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
             
            decimal finalvalue = 0m;
                    decimal finalqty = 0m;
                    // The quantity total includes sample quantities, but the value total does not.
                    // For rows (qty 500, sample 20, value 25) and (100, 0, 8), the totals are 620
                    // and 33. A null sum converts to an empty string, which Convert.ToDecimal
                    // rejects, so the catch below shows that message.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        decimal  qty1 = Convert.ToDecimal(ds.Tables[0].Rows[i]["qty"].ToString());
                        decimal samqty1 = Convert.ToDecimal(ds.Tables[0].Rows[i]["sample_qty"].ToString());

                        finalqty = finalqty + qty1 + samqty1;

                        decimal value = Convert.ToDecimal(ds.Tables[0].Rows[i]["value"].ToString());
                        
                        finalvalue += value;

                    }
                    // Quantities are shown with two decimals and values with four, so 33 becomes
                    // "33.0000".
                    lbltotalqty.Text = finalqty.ToString("#0.00");
                    lbltotalvalue.Text = finalvalue.ToString("#0.0000");
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;

                    txttotalvalue.Visible = true;
                    lbltotalvalue.Visible = true;
                    // The date boxes are cleared after a hit. The range stays visible in lblmsg,
                    // which is HTML-encoded because Label text is written out as raw markup.
                    txtfromdate.Text = "";
                    txttodate.Text = "";
                    lblError.Text = "";
                    lblmsg.Text = "Sales for " + HttpUtility.HtmlEncode(imp_nm) + " From " + HttpUtility.HtmlEncode(from) + " To " + HttpUtility.HtmlEncode(to);
                    btnExport.Visible = true;

                }
                else
                {
                    // Panel1 is not hidden on this branch. Only the grid rows and the totals are
                    // cleared.
                    GridView1.DataSource = "";
                    GridView1.DataBind();
                    lblError.Text = "No sales between this date";
                    lblmsg.Text = "";
                    txttotalqty.Visible = false;
                    lbltotalqty.Visible = false;

                    txttotalvalue.Visible = false;
                    lbltotalvalue.Visible = false;

                }
               

            }
            else
            {
                lblError.Text = "Plz Select Importer";
            }

        }
        catch (Exception ex)
        {
            // A date the database cannot parse as DD/MM/YY fails the query and ends up here.
            lblError.Text = ex.Message;

        }
    }
    /// <summary>
    /// btnExport_Click renders GridView1 outside the page form. Leaving this override empty skips
    /// the base check, which would otherwise throw for a control rendered outside a form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

        /* Confirms that an HtmlForm control is rendered for the specified ASP.NET

           server control at run time. */

    }
    /// <summary>
    /// The buffered response is emptied and replaced with the grid's HTML, sent as an attachment
    /// with an Excel content type. The file name includes the current date and time text.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        Response.Clear();
        Response.Buffer = true;
        Response.ClearContent();
        Response.ClearHeaders();
        Response.Charset = "";
        string FileName = "sales_rpt" + DateTime.Now + ".xls";
        StringWriter strwriter = new StringWriter();
        HtmlTextWriter htmltextwriter = new HtmlTextWriter(strwriter);
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("Content-Disposition", "attachment;filename=\"" + FileName + "\"");
        // Grid lines and a bold header are set just before rendering, so the exported sheet shows
        // borders.
        GridView1.GridLines = GridLines.Both;
        GridView1.HeaderStyle.Font.Bold = true;
        // BindGrid is not called here. The output contains the rows the grid still holds from the
        // last Show.
        GridView1.RenderControl(htmltextwriter);
         
        Response.Write(strwriter.ToString());
        // Ending the response stops the rest of the page from being appended to the file.
        Response.End();
    }
}
