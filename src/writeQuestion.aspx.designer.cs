namespace MaskAsk
{
    public partial class writeQuestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

        protected global::System.Web.UI.WebControls.TextBox text_question;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.LinkButton link_send_ques;

        protected global::System.Web.UI.WebControls.Label label_cookie;
    }
}
