/*
 * The side navigation control. On the first load it lists every big class from
 * BigClass.GetBigClasses in dl_class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NewsSystem.BLL;
using NewsSystem.Model;

namespace NewsSystem.Web
{
    public partial class left_nav : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind_Class();
            }
        }
        protected void Bind_Class()
        {
            BigClass bigclass=new BigClass();
            dl_class.DataSource = bigclass.GetBigClasses();
            dl_class.DataBind();
        }
    }
}
