public partial class Contribution {

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.Label TxtUserName;

    protected global::System.Web.UI.WebControls.Label txtImporterCode;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;

    protected global::System.Web.UI.WebControls.Button btnShow;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.DataVisualization.Charting.Chart crtClassWise;
}
