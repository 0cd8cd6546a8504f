<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="left_nav.ascx.cs" Inherits="NewsSystem.Web.left_nav" %>
<asp:DataList ID="dl_class" runat="server">
    <ItemTemplate><a href='Default.aspx?ID=<%# Eval("BigClassID") %>'><%# Eval("BigClassName") %></a></ItemTemplate>
</asp:DataList>
