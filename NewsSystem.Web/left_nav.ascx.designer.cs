namespace NewsSystem.Web
{
    public partial class left_nav
    {
        protected global::System.Web.UI.WebControls.DataList dl_class;
    }
}
