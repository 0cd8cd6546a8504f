/*
 * Runs the admin page that adds, edits, deletes and lists news items. Page_Load turns away any
 * session whose AdminLevel is not "1". On the first load it fills the class dropdown and the news
 * grid, then reads the Action query value to choose add, edit or logout. Edit mode fills the form
 * from the stored item. On postback btn_value_Click reads Action from the URL again, so the query
 * string, not the button caption, decides whether a click inserts or updates. Every delete or save
 * rebinds the grid afterwards.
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
    public partial class AddNews : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The login page stores the integer 1, so the check compares its ToString form.
            // Response.Redirect ends the response here, so nothing below runs for a visitor who is
            // not an admin.
            if (Session["AdminLevel"] == null || Session["AdminLevel"].ToString() != "1")
            {
                Response.Redirect("login.aspx");
            }

            // This sits outside the IsPostBack check, so the class DataList is rebound on every
            // request, postbacks included.
            Bind_dl();

            if (!IsPostBack)
            {
                Bind_ddl();
                Bind_GridView();
                // This is the default caption; the Edit branch below overrides it.
                btn_value.Text = "添加";

                string action;
                action = Request.QueryString["Action"];

                if (action == "Add")
                {
                    btn_value.Text = "添加";
                }
                else if (action == "Edit")
                {
                    btn_value.Text = "编辑";

                    // GetNews reads the id from the query string, so an edit URL must carry an
                    // integer id.
                    GetNews();
                }
                else if (action == "Logout")
                {
                    // Logout drops the whole session, including AdminLevel, before leaving the
                    // page.
                    Session.Abandon();
                    Response.Redirect("Default.aspx");
                }
            }
        }
        
        //显示新闻信息
        private void GetNews()
        {
            string id;
            id = Request.QueryString["id"];

            // A missing or non-numeric id makes int.Parse throw.
            int id2 = int.Parse(id);

            NewsSystem.BLL.News news = new NewsSystem.BLL.News();
            NewsInfo n = news.GetNews(id2);

            // The label keeps the id across the postback, and btn_value_Click reads it back from
            // there in edit mode.
            lblID.Text = id;
            tbx_title.Text = n.Title;
            tbx_content.Text = n.Content;
            tbx_author.Text = n.Author;

            lbl_addtime.Visible = true;
            lbl_addtime.Text = n.AddTime.ToString();
        }

        //绑定GridView
        private void Bind_GridView()
        {
            // With a classid value, for example classid=3, only class 3 is listed; without one the
            // parameterless overload fills the grid.
            if (Request.QueryString["classid"]!=null&&Request.QueryString["classid"]!="")
            {
                int classid = System.Convert.ToInt32(Request.QueryString["classid"]);

                NewsSystem.BLL.News news = new NewsSystem.BLL.News();
                GridView1.DataSource = news.GetNewsByBigClass(classid);
                GridView1.DataBind();
            }
            else
            {
                NewsSystem.BLL.News news = new NewsSystem.BLL.News();
                GridView1.DataSource = news.GetNewsByBigClass();
                GridView1.DataBind();
            }
        }

        //绑定dl_class
        private void Bind_dl()
        {
            BigClass bigclass = new BigClass();
            dl_class.DataSource = bigclass.GetBigClasses();
            dl_class.DataBind();
        }

        //绑定ddl
        private void Bind_ddl()
        {
            BigClass bigclass = new BigClass();
            ddl_class.DataSource = bigclass.GetBigClasses();
            // The dropdown value is the class id, which btn_value_Click converts to an int; the
            // text shown is the class name.
            ddl_class.DataValueField = "BigClassID";
            ddl_class.DataTextField = "BigClassName";

            string id;
            id = Request.QueryString["id"];
            if (id == null || id=="")
            {//说明添加,默认索引
                // No id means add mode, so the first class is preselected.
                ddl_class.SelectedIndex = 0;
            }
            else
            {  //说明编辑,让ddl等于当前的id
                int id2 = int.Parse(id);
                NewsSystem.BLL.News n = new NewsSystem.BLL.News();
                NewsInfo news = n.GetNews(id2);
                // Edit mode preselects the stored item's class by its BigClassID; DataBind follows
                // below.
                ddl_class.SelectedValue = news.BigClassID.ToString();
            }
            ddl_class.DataBind();
        }

        //删除
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid's data key for the clicked row is the news id.
            string id = this.GridView1.DataKeys[e.RowIndex].Value.ToString();

            int id2 = int.Parse(id);

            NewsSystem.BLL.News news = new NewsSystem.BLL.News();
            news.DeleteNews(id2);

            message.Visible = true;
            message.Text = "删除成功";
            // Rebinding makes the deleted row disappear from the grid.
            Bind_GridView();
        }

        protected void btn_value_Click(object sender, EventArgs e)
        {
            // With no Action in the URL a click inserts, for example after logging in through a
            // plain link.
            string action = Request.QueryString["Action"] ?? "Add";//添加或编辑
            string id = lblID.Text.Trim();
            string title = tbx_title.Text.Trim();
            string author = tbx_author.Text.Trim();
            // Convert.ToInt32 turns the dropdown's class id into an int.
            int bigclassid = System.Convert.ToInt32(ddl_class.SelectedValue);//大类ID
            string content = tbx_content.Text;//文章内容

            if (action == "Add")        //添加
            {
                // A new item passes id 0 and uses the current time as its add time.
                NewsInfo n = new NewsInfo(0, bigclassid, "", title, content, DateTime.Now, author, 0);
                NewsSystem.BLL.News news = new NewsSystem.BLL.News();
                news.InsertNews(n);
                message.Visible = true;
                message.Text = "添加成功";
                Bind_GridView();
            }
            else if (action == "Edit")  //编辑
            {
                int id2 = System.Convert.ToInt32(id);
                // The id comes from lblID, which GetNews set on the first load; DateTime.Now is
                // passed in the add-time position here too.
                NewsInfo n = new NewsInfo(id2, bigclassid, "", title, content, DateTime.Now, author, 0);
                NewsSystem.BLL.News news = new NewsSystem.BLL.News();
                news.UpdateNews(n);
                message.Visible = true;
                message.Text = "编辑成功";
                Bind_GridView();
            }

        }
    }
}
