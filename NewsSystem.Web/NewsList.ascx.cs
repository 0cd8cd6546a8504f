/*
 * Lists the news of one big class, chosen by the ID query value, in a DataList. It binds only on
 * the first load.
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
    public partial class NewsList : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int id;//新闻ID
                if (Request.QueryString["ID"] != null)
                {
                    // TryParse leaves id at 0 for a non-numeric value, so ID=abc lists class 0.
                    int.TryParse(Request.QueryString["ID"], out id);
                }
                else
                {
                    // Without an ID the list defaults to class 1.
                    id = 1;
                }
                Bind_News(id);

                
            }
        }

        protected void Bind_News(int id)
        {
            News n = new News();
            dl_newslist.DataSource = n.GetNewsByBigClass(id);
            dl_newslist.DataBind();
        }
    }
}
