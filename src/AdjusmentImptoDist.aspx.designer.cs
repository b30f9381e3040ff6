public partial class AdjusmentImptoDist {

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtTransactionNo;

    protected global::System.Web.UI.WebControls.TextBox txtItemId;

    protected global::System.Web.UI.WebControls.TextBox txtItemName;

    protected global::System.Web.UI.WebControls.TextBox txtQty;

    protected global::System.Web.UI.WebControls.TextBox txtLandingCost;

    protected global::System.Web.UI.WebControls.Button btnSearch;

    protected global::System.Web.UI.WebControls.Button btnEdit;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label txttotalqty;

    protected global::System.Web.UI.WebControls.Label lbltotalqty;

    protected global::System.Web.UI.WebControls.Label chkQty;

    protected global::System.Web.UI.WebControls.Label ChkImpCode;

    protected global::System.Web.UI.WebControls.Repeater rpt;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;
}
