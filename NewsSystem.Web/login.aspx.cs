/*
 * Checks the submitted name and password against the AdminName and AdminPassword app settings. On
 * a match it sets the session AdminLevel that the admin pages require and opens the news page in
 * add mode. Otherwise it shows an error message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NewsSystem.Web
{
    public partial class AdminLogin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Both fields must be non-empty; otherwise the prompt message below is shown.
            if (tbx_name.Text != ""&&tbx_pwd.Text!="")
            {
                 if(tbx_name.Text==ConfigurationManager.AppSettings["AdminName"]&&tbx_pwd.Text==ConfigurationManager.AppSettings["AdminPassword"])
                {
                    // The integer 1 is stored, and the admin pages compare its string form to "1".
                    Session["AdminLevel"] = 1;
                    Response.Redirect("AddNews.aspx?Action=Add");
                }
                else
                {
                    Message.Visible = true;
                    Message.Text = "用户名或密码错误！";
                }
            }
            else
            {
                Message.Visible = true;
                Message.Text = "请输入用户名或密码！";
            }
        }
}
}
