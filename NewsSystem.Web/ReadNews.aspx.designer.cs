namespace NewsSystem.Web
{
    public partial class ReadNews
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_class;
        protected global::System.Web.UI.WebControls.Label lbl_title;
        protected global::System.Web.UI.WebControls.Label lbl_info;
        protected global::System.Web.UI.WebControls.Label lbl_content;
    }
}
