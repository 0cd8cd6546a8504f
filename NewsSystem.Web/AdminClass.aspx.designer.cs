namespace NewsSystem.Web
{
    public partial class AdminClass
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbx_class;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv_class;
        protected global::System.Web.UI.WebControls.Button btn_value;
        protected global::System.Web.UI.WebControls.Label LblBigClassID;
        protected global::System.Web.UI.WebControls.Label message;
        protected global::System.Web.UI.WebControls.GridView gv_class;
    }
}
