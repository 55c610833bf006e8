namespace MaskAsk
{
    public partial class register
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox register_fname;

        protected global::System.Web.UI.WebControls.TextBox register_lname;

        protected global::System.Web.UI.WebControls.TextBox register_username;

        protected global::System.Web.UI.WebControls.TextBox register_password;

        protected global::System.Web.UI.WebControls.TextBox register_confirm;

        protected global::System.Web.UI.WebControls.Label label_valid;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.TextBox login_username;

        protected global::System.Web.UI.WebControls.TextBox login_password;

        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
