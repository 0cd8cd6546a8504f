<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NewsList.ascx.cs" Inherits="NewsSystem.Web.NewsList" %>
<asp:DataList ID="dl_newslist" runat="server">
    <ItemTemplate><a href='ReadNews.aspx?id=<%# Eval("NewsID") %>'><%# Eval("Title") %></a> <%# Eval("AddTime") %></ItemTemplate>
</asp:DataList>
