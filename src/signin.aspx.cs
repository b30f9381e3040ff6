// Stand-in for the sign-in page: checks a user id and password against I_TBL_USER, fills the
// session keys that the other pages read and shows the menu of pages.
using System;
using System.Configuration;
using System.Data;
using Npgsql;

public partial class signin : System.Web.UI.Page
{
    /// <summary>
    /// Checks the typed user id and password with a parameterized query and takes only the first
    /// matching row. On a match it copies that row's user name, type, PRMS, country and manager
    /// into the session and switches the page from the sign-in panel to the menu. Page_Load does
    /// the same switch on a first GET when the session already holds a user name, so a signed-in
    /// user who comes back skips the form.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack && Session["username"] != null)
        {
            ShowMenu();
        }
    }

    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        string sql = "SELECT user_name, user_type, prms, country_code, countryid, manager_name FROM rinds.i_tbl_user WHERE userid = @userid AND password = @password";
        DataTable user = new DataTable();
        using (NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["OleDb"].ConnectionString))
        using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
        {
            cmd.Parameters.AddWithValue("userid", txtUserId.Text);
            cmd.Parameters.AddWithValue("password", txtPassword.Text);
            new NpgsqlDataAdapter(cmd).Fill(user);
        }
        // No match clears the whole session, so a failed attempt also signs out anyone signed in
        // earlier in it.
        if (user.Rows.Count == 0)
        {
            Session.Clear();
            lblMessage.Text = "Invalid user id or password";
            return;
        }
        DataRow row = user.Rows[0];
        Session["username"] = row["user_name"].ToString();
        // USERID is taken from the text box, since the query returns no userid column.
        Session["USERID"] = txtUserId.Text;
        Session["USER_TYPE"] = row["user_type"].ToString();
        Session["PRMS"] = row["prms"].ToString();
        Session["COUNTRY_CODE"] = row["country_code"].ToString();
        Session["COUNTRYID"] = row["countryid"].ToString();
        Session["MANAGER_NAME"] = row["manager_name"].ToString();
        ShowMenu();
    }

    private void ShowMenu()
    {
        pnlSignIn.Visible = false;
        pnlMenu.Visible = true;
        phPrintBill.Visible = true;
        // The user name is HTML-encoded before it goes into the label.
        lblUser.Text = Server.HtmlEncode(Session["username"].ToString());
    }
}
