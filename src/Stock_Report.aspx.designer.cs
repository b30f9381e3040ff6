public partial class Stock_Report {

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Label lblmsg1;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList distDropDownList;

    protected global::System.Web.UI.WebControls.Button btnShow;

    protected global::System.Web.UI.WebControls.Button btnExport;

    protected global::System.Web.UI.WebControls.GridView GridView1;
}
