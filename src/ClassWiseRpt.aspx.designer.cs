public partial class ClassWiseRpt {

    protected global::System.Web.UI.WebControls.DropDownList zoneDownList;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;

    protected global::System.Web.UI.WebControls.Button btnShow;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label txttotalqty;

    protected global::System.Web.UI.WebControls.Label lbltotalqty;

    protected global::System.Web.UI.WebControls.Label txttotalvalue;

    protected global::System.Web.UI.WebControls.Label lbltotalvalue;

    protected global::System.Web.UI.WebControls.Repeater rpt2;
}
