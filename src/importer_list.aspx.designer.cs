public partial class importer_list {

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Label lblMessage;

    protected global::System.Web.UI.WebControls.Repeater rpt2;
}
