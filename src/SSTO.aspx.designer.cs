public partial class SSTO {

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList ssDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList distDropDownList;
}
