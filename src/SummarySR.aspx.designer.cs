public partial class Summary_SRWiseSales {

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Repeater rpt2;
}
