/*
 * Shows one news item by its id. It raises the item's read count before loading the item.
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
    public partial class ReadNews : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int id;
            // A missing or non-numeric id becomes 0.
            int.TryParse(Request.QueryString["id"], out id);
            // Because the count rises first, the count displayed includes the current view.
            UpdateReadCishu(id);
            Read_News(id);
        }
        private void Read_News(int newsID)
        {
            News ns = new News();
            NewsInfo news = ns.GetNews(newsID);


            lbl_content.Text = news.Content;
            lbl_title.Text = news.Title;
            // This builds one line with the author, the add time and the read count.
            lbl_info.Text = "作者："+news.Author+"时间：" + news.AddTime.ToString() +"阅读："+ news.ReadCishu.ToString()+"次";
        }
        private void UpdateReadCishu(int newsID)
        {
            News n = new News();
            n.UpdateNewsReadCishu(newsID);
        }
    }
}
