/*
 * Builds a stock report: once the session shows a signed-in user, it lists importers for the
 * session country, reloads the distributor list when the importer changes, and shows a stock grid
 * for either the chosen importer or the chosen distributor. BindGrid is the one query-and-bind
 * routine behind the Show button, grid paging and the Excel export, so all three read the current
 * dropdown selections and session values. The session key PRMS decides which importer query runs
 * and whether grid columns 5 and 6 are shown. The export rebinds with paging off and writes the
 * rendered grid as HTML with an Excel content type.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.IO;

public partial class Stock_Report : System.Web.UI.Page
{
    /// <summary>
    /// Every query below first assigns a new ClsPrgWeb("OleDb") to this field, so the instance
    /// created here is not the one that runs them.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session entry, the literal text "Null" and an empty string all count as signed
        // out.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            // Stops the session reads below from running for a user who is not signed in.
            return;
        }
        // Page_Load has no try block, so a missing COUNTRY_CODE entry throws here on every
        // request.
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = COUNTRY_CODE;
        // The lists load only on the first request; on postbacks the importer list and its
        // selection come back from view state.
        if (!Page.IsPostBack)
        {
            Loadimpname();
            // Export stays hidden until a grid is bound with at least one row.
            btnExport.Visible = false;
        }
    }

    /// <summary>
    /// Joins importers to I_TBL_LOCATION, matching the importer's COUNTRY_CODE to a LOCATIONCODE
    /// whose COUNTRYCODE is the session country. Each item shows "code--name" and carries the
    /// importer code as its value. A missing session key throws inside the try, and its message
    /// shows in lblError.
    /// </summary>
    private void Loadimpname()
    {
        try
        {
            string user_id = Session["USERID"].ToString();
            string ut = Session["USER_TYPE"].ToString();
            string prms = Session["PRMS"].ToString();
            string countryCode = Session["COUNTRY_CODE"].ToString();
            string sql = @"SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM 
RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + countryCode + "' ORDER BY IMPORTER_CODE ASC";
            DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
            results = clsWeb.DataSetOle(sql, "Cat");
            int count = results.Tables[0].Rows.Count;
            if (count > 0)
            {
                impDropDownList.DataSource = results.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                // The placeholder has an empty value, so an unselected importer gives
                // SelectedValue "", which BindGrid treats as no importer.
                ListItem lst = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, lst);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        { 
            lblError.Text = ex.Message;
        }
    }

    /// <summary>
    /// Hides export and clears messages because any grid already shown belongs to the previous
    /// importer.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            btnExport.Visible = false;
            lblmsg.Text = ""; lblmsg1.Text = "";
            string impcode = impDropDownList.SelectedValue;
            // Doubling single quotes keeps the code inside the SQL string literal.
            string sql = @"SELECT DIST_CODE||'--'|| DIST_NAME AS Name,DIST_CODE FROM RINDS.I_TBL_DIST WHERE IMPORTER_CODE='" + impcode.Replace("'", "''") + @"' ORDER BY DIST_CODE ASC";
            DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
            results = clsWeb.DataSetOle(sql, "Cat");
            int count = results.Tables[0].Rows.Count;
            if (count > 0)
            {
                distDropDownList.DataSource = results.Tables[0];
                distDropDownList.DataValueField = "DIST_CODE";
                distDropDownList.DataTextField = "Name";
                distDropDownList.DataBind();
                // This overload makes an item whose text and value are both "Select", which
                // BindGrid reads as a request for the importer-level report.
                distDropDownList.Items.Insert(0, "Select");
                GridView1.DataSource = null; GridView1.DataBind();
            }
            else
            {
                // With no distributors the list is emptied, so its SelectedValue becomes "" and
                // BindGrid maps it to "Select".
                distDropDownList.Items.Clear();
                GridView1.DataSource = null; GridView1.DataBind();
            }
        }
        catch (Exception ex)
        { lblmsg1.Text = ex.Message; }
    }

    /// <summary>
    /// A new distributor makes the shown grid stale, so the grid, messages and export are cleared
    /// until Show is pressed again.
    /// </summary>
    protected void distDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        btnExport.Visible = false;
        lblmsg.Text = ""; lblmsg1.Text = "";
        GridView1.DataSource = null; GridView1.DataBind();
    }

    protected void btnShow_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// Chooses the report scope from the dropdowns. With no importer it only prompts. With an
    /// importer and the distributor "Select" or empty, it queries V_IMP for that importer. With any
    /// other distributor it queries V_DIST for that distributor. Rows are bound only when the query
    /// returns some; otherwise the message goes to lblmsg1. Exceptions land in lblmsg1.
    /// </summary>
    private void BindGrid()
    {
        try
        {
            string prms = Session["PRMS"].ToString();
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
            if (prms == "Y")
            {
                string imp = impDropDownList.SelectedValue.Replace("'", "''");
                string dist = distDropDownList.SelectedValue.Replace("'", "''");
                btnExport.Visible = false;
                // An emptied distributor list gives "". Mapping it to "Select" sends it down the
                // importer branch. For example, an importer with no distributors gets its
                // importer-level stock.
                if (dist == "")
                {
                    dist = "Select";
                }

                // "" comes from the importer placeholder item.
                if (imp == "Select" || imp == "")
                {
                    lblmsg1.Text = "Plz Select Importer";
                }
                else if (imp != "" && dist == "Select")
                {
                    string impName = impDropDownList.SelectedItem.ToString();
                    // In this PRMS branch the item master is matched to the importer's own
                    // COUNTRY_CODE through I_TBL_IMPORTER, and the rate is rounded to 0 places.
                    // VALUE is divided by 1000 and rounded to 2, so 123456 becomes 123.46.
                    string sql = @"SELECT vi.company, vi.item_code, vi.item_name, vi.unit, vi.qty,
       ROUND (im.imp_land_price, 0) rate, ROUND (vi.VALUE/1000, 2) VALUE
  FROM rinds.v_imp vi, rinds.i_tbl_item_master im, rinds.I_TBL_IMPORTER ip
 WHERE vi.importer_code = '" + imp + @"'
   AND vi.item_code = im.item_code
   and vi.IMPORTER_CODE=ip.IMPORTER_CODE
   and im.COUNTRY_CODE=ip.COUNTRY_CODE";

                    DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
                    results = clsWeb.DataSetOle(sql, "Cat");
                    if (results.Tables[0].Rows.Count > 0)
                    {
                        GridView1.DataSource = results;
                        GridView1.DataBind();
                        lblmsg.Text = "Stocks for " + impName + "";
                        btnExport.Visible = true;
                    }
                    else
                    {
                        lblmsg1.Text = "Stocks is Empty for " + impName + "";
                    }
                }
                else if ((imp != "" && dist != ""))
                {
                    // The distributor query filters the item master by the session country and
                    // rounds the rate to 2 places. It is the same in both PRMS branches.
                    string distName = distDropDownList.SelectedItem.ToString();
                    string sql = @"SELECT vt.COMPANY,vt.ITEM_CODE,vt.ITEM_NAME,vt.UNIT,vt.QTY,round(im.IMP_LAND_PRICE,2) Rate,  round(vt.VALUE/1000,2) VALUE  FROM RINDS.V_DIST vt,RINDS.I_TBL_ITEM_MASTER im  WHERE vt.DIST_CODE='" + dist + @"'  and vt.ITEM_CODE=im.ITEM_CODE  and im.COUNTRY_CODE='" + COUNTRY_CODE + "'";
                    DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
                    results = clsWeb.DataSetOle(sql, "Cat");
                    if (results.Tables[0].Rows.Count > 0)
                    {
                        GridView1.DataSource = results;
                        GridView1.DataBind();
                        lblmsg.Text = "Stocks for " + distName + "";
                        btnExport.Visible = true;
                    }
                    else
                    {
                        lblmsg1.Text = "Stocks is Empty for " + distName + "";
                    }
                }
                else
                {
                    lblmsg.Text = "";
                }
                // Columns are addressed by index in GridView1's column collection, so reordering
                // the markup columns changes what these lines show. They run even when no importer
                // was chosen.
                GridView1.Columns[5].Visible = true;
                GridView1.Columns[6].Visible = true;
            }
            else
            {
                string imp = impDropDownList.SelectedValue.Replace("'", "''");
                string dist = distDropDownList.SelectedValue.Replace("'", "''");
                btnExport.Visible = false;
                if (dist == "")
                {
                    dist = "Select";
                }

                if (imp == "Select" || imp == "")
                {
                    lblmsg1.Text = "Plz Select Importer";
                }
                else if (imp != "" && dist == "Select")
                {
                    string impName = impDropDownList.SelectedItem.ToString();
                    // Unlike the PRMS importer query, this one filters the item master by the
                    // session country and rounds the rate to 2 places.
                    string sql = @"SELECT vi.COMPANY,vi.ITEM_CODE,vi.ITEM_NAME,vi.UNIT,vi.QTY,round(im.IMP_LAND_PRICE,2) Rate,  round(vi.VALUE/1000,2) VALUE  FROM RINDS.V_IMP vi,RINDS.I_TBL_ITEM_MASTER im  WHERE vi.IMPORTER_CODE='" + imp + @"'  and vi.ITEM_CODE=im.ITEM_CODE  and im.COUNTRY_CODE='" + COUNTRY_CODE + "'";
                    DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
                    results = clsWeb.DataSetOle(sql, "Cat");
                    if (results.Tables[0].Rows.Count > 0)
                    {
                        GridView1.DataSource = results;
                        GridView1.DataBind();
                        lblmsg.Text = "Stocks for " + impName + "";
                        btnExport.Visible = true;
                    }
                    else
                    {
                        lblmsg1.Text = "Stocks is Empty for " + impName + "";
                    }
                }
                else if ((imp != "" && dist != ""))
                {
                    string distName = distDropDownList.SelectedItem.ToString();
                    string sql = @"SELECT vt.COMPANY,vt.ITEM_CODE,vt.ITEM_NAME,vt.UNIT,vt.QTY,round(im.IMP_LAND_PRICE,2) Rate,  round(vt.VALUE/1000,2) VALUE  FROM RINDS.V_DIST vt,RINDS.I_TBL_ITEM_MASTER im  WHERE vt.DIST_CODE='" + dist + @"'  and vt.ITEM_CODE=im.ITEM_CODE  and im.COUNTRY_CODE='" + COUNTRY_CODE + "'";
                    DataSet results = new DataSet(); clsWeb = new ClsPrgWeb("OleDb");
                    results = clsWeb.DataSetOle(sql, "Cat");
                    if (results.Tables[0].Rows.Count > 0)
                    {
                        GridView1.DataSource = results;
                        GridView1.DataBind();
                        lblmsg.Text = "Stocks for " + distName + "";
                        btnExport.Visible = true;
                    }
                    else
                    {
                        lblmsg1.Text = "Stocks is Empty for " + distName + "";
                    }
                }
                else
                {
                    lblmsg.Text = "";
                }
                // Users without PRMS "Y" never see columns 5 and 6, including in the export, which
                // rebinds through this method.
                GridView1.Columns[5].Visible = false;
                GridView1.Columns[6].Visible = false;
            }
        }
        catch (Exception ex)
        { lblmsg1.Text = ex.Message; }
    }

    /// <summary>
    /// The filename embeds DateTime.Now in its default string form, so its text depends on the
    /// server culture.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=\"stockrpt" + DateTime.Now + ".xls\"");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            //To Export all pages
            GridView1.AllowPaging = false;
            // Rebinding with paging off loads every row into GridView1.Rows, and the styling loop
            // below relies on that.
            this.BindGrid();

            GridView1.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView1.HeaderRow.Cells)
            {
                // Colours are set on each cell because the exported HTML keeps only inline styles,
                // not the grid's style classes.
                cell.BackColor = GridView1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView1.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    // Odd RowIndex values (1, 3, 5…) take the alternating colour and even ones
                    // take the normal row colour, copying the on-screen striping.
                    if (row.RowIndex % 2 != 0)
                    {
                        cell.BackColor = GridView1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView1.RowStyle.BackColor;
                    }
                    // Ties every cell to the textmode class in the style block written just below.
                    cell.CssClass = "textmode";
                }
            }

            // Rendering a grid outside the page's form only works because
            // VerifyRenderingInServerForm is overridden below.
            GridView1.RenderControl(hw);
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // Ending the response keeps the rest of the page's markup out of the downloaded file.
            Response.End();
        }
    }

    protected void OnPageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The new index must be set before rebinding so that DataBind shows the requested page.
        GridView1.PageIndex = e.NewPageIndex;
        this.BindGrid();
    }

    /// <summary>
    /// The empty override skips the check that controls render inside a server form, which the
    /// export's RenderControl call would otherwise fail.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
}
