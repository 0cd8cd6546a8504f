<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadNews.aspx.cs" Inherits="NewsSystem.Web.ReadNews" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>阅读新闻</title></head>
<body>
    <form id="form1" runat="server">
        <a href="Default.aspx">首页</a> <asp:Label ID="lbl_class" runat="server" />
        <h1><asp:Label ID="lbl_title" runat="server" /></h1>
        <p><asp:Label ID="lbl_info" runat="server" /></p>
        <div><asp:Label ID="lbl_content" runat="server" /></div>
    </form>
</body>
</html>
