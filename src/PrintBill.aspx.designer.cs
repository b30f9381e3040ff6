public partial class PrintBill {

    protected global::System.Web.UI.WebControls.Label lblImporterName;

    protected global::System.Web.UI.WebControls.Label lblImpAddrs1;

    protected global::System.Web.UI.WebControls.Label lblImpAddrs2;

    protected global::System.Web.UI.WebControls.Label lblImpAddrs3;

    protected global::System.Web.UI.WebControls.Label lblImpPhone;

    protected global::System.Web.UI.WebControls.Label lblImpEmail;

    protected global::System.Web.UI.WebControls.Label lblImpTax;

    protected global::System.Web.UI.WebControls.Label lblInvoiceDate;

    protected global::System.Web.UI.WebControls.Label lblInvoiceNo;

    protected global::System.Web.UI.WebControls.Label lblPartyName;

    protected global::System.Web.UI.WebControls.Label lblPartyPhone;

    protected global::System.Web.UI.WebControls.Label lblPartyAddrs;

    protected global::System.Web.UI.WebControls.Label lblSubTotal;

    protected global::System.Web.UI.WebControls.Label lblTotal;

    protected global::System.Web.UI.WebControls.Label lblTakaInword;

    protected global::System.Web.UI.WebControls.Repeater rptItems;
}
