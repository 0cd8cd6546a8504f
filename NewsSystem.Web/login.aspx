<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="NewsSystem.Web.AdminLogin" %>
<!DOCTYPE html>
<html>
<head><title>管理登录</title></head>
<body>
    <form id="form1" runat="server">
        用户名：<asp:TextBox ID="tbx_name" runat="server" /><br />
        密码：<asp:TextBox ID="tbx_pwd" runat="server" TextMode="Password" /><br />
        <asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
        <asp:Label ID="Message" runat="server" Visible="false" />
    </form>
</body>
</html>
