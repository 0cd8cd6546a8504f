<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="NewsSystem.Web._Default" %>
<%@ Register Src="left_nav.ascx" TagName="left_nav" TagPrefix="uc1" %>
<%@ Register Src="NewsList.ascx" TagName="NewsList" TagPrefix="uc1" %>
<%@ Register Src="bottom.ascx" TagName="bottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>新闻系统</title></head>
<body>
    <form id="form1" runat="server">
        <uc1:left_nav ID="left_nav1" runat="server" />
        <uc1:NewsList ID="NewsList1" runat="server" />
        <uc1:bottom ID="Bottom1" runat="server" />
    </form>
</body>
</html>
