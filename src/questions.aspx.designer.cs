namespace MaskAsk
{
    public partial class questions
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label label_no_questions;
    }
}
