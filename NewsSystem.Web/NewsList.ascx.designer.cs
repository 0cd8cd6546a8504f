namespace NewsSystem.Web
{
    public partial class NewsList
    {
        protected global::System.Web.UI.WebControls.DataList dl_newslist;
    }
}
