<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddNews.aspx.cs" Inherits="NewsSystem.Web.AddNews" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>新闻管理</title></head>
<body>
    <form id="form1" runat="server">
        <a href="AddNews.aspx?Action=Add">新闻管理</a> <a href="AdminClass.aspx?Action=Add">类别管理</a> <a href="AddNews.aspx?Action=Logout">退出</a>
        <asp:DataList ID="dl_class" runat="server" RepeatDirection="Horizontal">
            <ItemTemplate><a href='AddNews.aspx?Action=Add&classid=<%# Eval("BigClassID") %>'><%# Eval("BigClassName") %></a></ItemTemplate>
        </asp:DataList>
        编号：<asp:Label ID="lblID" runat="server" /><br />
        标题：<asp:TextBox ID="tbx_title" runat="server" /><br />
        作者：<asp:TextBox ID="tbx_author" runat="server" /><br />
        类别：<asp:DropDownList ID="ddl_class" runat="server" /><br />
        <asp:Label ID="lbl_addtime" runat="server" Visible="false" /><br />
        内容：<asp:TextBox ID="tbx_content" runat="server" TextMode="MultiLine" /><br />
        <asp:Button ID="btn_value" runat="server" OnClick="btn_value_Click" />
        <asp:Label ID="message" runat="server" Visible="false" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="NewsID" OnRowDeleting="GridView1_RowDeleting">
            <Columns>
                <asp:BoundField DataField="NewsID" HeaderText="编号" />
                <asp:BoundField DataField="Title" HeaderText="标题" />
                <asp:BoundField DataField="BigClassName" HeaderText="类别" />
                <asp:BoundField DataField="Author" HeaderText="作者" />
                <asp:HyperLinkField Text="编辑" DataNavigateUrlFields="NewsID" DataNavigateUrlFormatString="AddNews.aspx?Action=Edit&id={0}" />
                <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
