<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="bottom.ascx.cs" Inherits="NewsSystem.Web.bottom" %>
<p>新闻系统 版权所有 <a href="login.aspx">管理登录</a></p>
