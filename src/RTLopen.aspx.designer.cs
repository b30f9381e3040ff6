public partial class RTLopen {

    protected global::System.Web.UI.WebControls.DropDownList regionDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList zoneDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList BaseDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList DistDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList locationDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtrtlcode;

    protected global::System.Web.UI.WebControls.TextBox txtrtlname;

    protected global::System.Web.UI.WebControls.TextBox txtaddress1;

    protected global::System.Web.UI.WebControls.TextBox txtaddress3;

    protected global::System.Web.UI.WebControls.TextBox txtcontactperson;

    protected global::System.Web.UI.WebControls.TextBox txtemail;

    protected global::System.Web.UI.WebControls.TextBox txtPanCard;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Button btnsave;
}
