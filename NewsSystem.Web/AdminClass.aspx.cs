/*
 * Runs the admin page for big classes. It checks the admin session, then chooses add or edit mode
 * from the Action query value. In edit mode it loads the class name into the text box. It lists
 * all classes in gv_class and rebinds that grid after each insert, update or delete. Deleting a
 * class also deletes the news items that belong to it.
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
    public partial class AdminClass : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is the same AdminLevel check as the news page, and the redirect ends the
            // request.
            if (Session["AdminLevel"] == null || Session["AdminLevel"].ToString() != "1")
            {
                Response.Redirect("login.aspx");
            }

            if (!IsPostBack)
            {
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
                    // The label carries the class id across the postback for the edit save.
                    LblBigClassID.Text = Request.QueryString["id"];
                    GetBigClassName();
                }
                else if (action == "Logout")
                {
                    Session.Abandon();
                    Response.Redirect("Default.aspx");
                }

                // The grid is bound only on the first load; a Logout redirect ends the request
                // before it is reached.
                Bind_GridView();

            }
        }
        private void GetBigClassName()
        {
            int i = int.Parse(Request.QueryString["id"]);
            BigClass b = new BigClass();
            this.tbx_class.Text=b.GetBigClass(i).BigClassName;
        }
        private void Bind_GridView()
        {
            BigClass c = new BigClass();
            gv_class.DataSource = c.GetBigClasses();
            gv_class.DataBind();
        }

        protected void btn_value_Click(object sender, EventArgs e)
        {
            // A missing Action falls back to insert mode.
            string action = Request.QueryString["Action"] ?? "Add";//添加或编辑
            string bigclassname = tbx_class.Text;
            // In add mode this label is empty; only the edit branch converts it.
            string id = LblBigClassID.Text;

            if (action == "Add")        //添加
            {
                // A new class passes id 0 and the text box value as its name.
                BigClassInfo b = new BigClassInfo(0, bigclassname);
                NewsSystem.BLL.BigClass bigClass = new NewsSystem.BLL.BigClass();
                bigClass.InsertBigClass(b);
                message.Visible = true;
                message.Text = "添加成功";
                Bind_GridView();
            }
            else if (action == "Edit")  //编辑
            {
                int id2 = System.Convert.ToInt32(id);
                BigClassInfo b = new BigClassInfo(id2, bigclassname);
                NewsSystem.BLL.BigClass bigClass = new NewsSystem.BLL.BigClass();
                bigClass.UpdateBigClass(b);
                message.Visible = true;
                message.Text = "编辑成功";
                Bind_GridView();
            }
        }

       protected void gv_class_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            string id = this.gv_class.DataKeys[e.RowIndex].Value.ToString();

            int id2 = int.Parse(id);

            NewsSystem.BLL.BigClass c = new NewsSystem.BLL.BigClass();
            // The class is deleted first, and then every news item with that class id.
            c.DeleteBigClass(id2);//删除大类信息
            NewsSystem.BLL.News n = new NewsSystem.BLL.News();
            n.DeleteNewsByClass(id2);//删除大类下所有新闻信息

            message.Visible = true;
            message.Text = "删除成功";
            // Rebinding drops the deleted class from the grid.
            Bind_GridView();
        }
    }
}
