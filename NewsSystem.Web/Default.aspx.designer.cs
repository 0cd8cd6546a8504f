namespace NewsSystem.Web
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::NewsSystem.Web.left_nav left_nav1;
        protected global::NewsSystem.Web.NewsList NewsList1;
        protected global::NewsSystem.Web.bottom Bottom1;
    }
}
