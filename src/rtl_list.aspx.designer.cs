public partial class rtl_list {

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.Label Label11;

    protected global::System.Web.UI.WebControls.DropDownList DistDropDownList;

    protected global::System.Web.UI.WebControls.Button btnSearch;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Repeater rpt1;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.UpdatePanel Upnl;
}
