public partial class Summary_DistWiseSales {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.Button btnShowMonth;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Repeater rpt2;

    protected global::System.Web.UI.UpdatePanel Upnl;
}
