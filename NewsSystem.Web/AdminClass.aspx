<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdminClass.aspx.cs" Inherits="NewsSystem.Web.AdminClass" %>
<!DOCTYPE html>
<html>
<head><title>类别管理</title></head>
<body>
    <form id="form1" runat="server">
        <a href="AddNews.aspx?Action=Add">新闻管理</a> <a href="AdminClass.aspx?Action=Add">类别管理</a> <a href="AdminClass.aspx?Action=Logout">退出</a><br />
        编号：<asp:Label ID="LblBigClassID" runat="server" /><br />
        类别名称：<asp:TextBox ID="tbx_class" runat="server" />
        <asp:RequiredFieldValidator ID="rfv_class" runat="server" ControlToValidate="tbx_class" ErrorMessage="请输入类别名称" />
        <asp:Button ID="btn_value" runat="server" OnClick="btn_value_Click" />
        <asp:Label ID="message" runat="server" Visible="false" />
        <asp:GridView ID="gv_class" runat="server" AutoGenerateColumns="false" DataKeyNames="BigClassID" OnRowDeleting="gv_class_RowDeleting">
            <Columns>
                <asp:BoundField DataField="BigClassID" HeaderText="编号" />
                <asp:BoundField DataField="BigClassName" HeaderText="类别名称" />
                <asp:HyperLinkField Text="编辑" DataNavigateUrlFields="BigClassID" DataNavigateUrlFormatString="AdminClass.aspx?Action=Edit&id={0}" />
                <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
