namespace NewsSystem.Web
{
    public partial class AdminLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbx_name;
        protected global::System.Web.UI.WebControls.TextBox tbx_pwd;
        protected global::System.Web.UI.WebControls.Label Message;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
