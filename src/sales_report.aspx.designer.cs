public partial class sales_report {

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;

    protected global::System.Web.UI.WebControls.Button btnShow;

    protected global::System.Web.UI.WebControls.Button btnExport;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Label txttotalqty;

    protected global::System.Web.UI.WebControls.Label lbltotalqty;

    protected global::System.Web.UI.WebControls.Label Label9;

    protected global::System.Web.UI.WebControls.Label txttotalvalue;

    protected global::System.Web.UI.WebControls.Label lbltotalvalue;

    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.UpdatePanel Upnl;
}
