namespace NewsSystem.Web
{
    public partial class AddNews
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbx_title;
        protected global::System.Web.UI.WebControls.TextBox tbx_author;
        protected global::System.Web.UI.WebControls.DropDownList ddl_class;
        protected global::System.Web.UI.WebControls.Label lbl_addtime;
        protected global::System.Web.UI.WebControls.TextBox tbx_content;
        protected global::System.Web.UI.WebControls.Label lblID;
        protected global::System.Web.UI.WebControls.Button btn_value;
        protected global::System.Web.UI.WebControls.Label message;
        protected global::System.Web.UI.WebControls.DataList dl_class;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
