public partial class signin {

    protected global::System.Web.UI.WebControls.Panel pnlSignIn;

    protected global::System.Web.UI.WebControls.TextBox txtUserId;

    protected global::System.Web.UI.WebControls.TextBox txtPassword;

    protected global::System.Web.UI.WebControls.Button btnSignIn;

    protected global::System.Web.UI.WebControls.Label lblMessage;

    protected global::System.Web.UI.WebControls.Panel pnlMenu;

    protected global::System.Web.UI.WebControls.Label lblUser;

    protected global::System.Web.UI.WebControls.PlaceHolder phPrintBill;
}
