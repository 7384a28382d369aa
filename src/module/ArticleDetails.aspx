<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ArticleDetails.aspx.cs" Inherits="ralvenia.module.ArticleDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% string self = "ArticleDetails.aspx?ArticleID=" + _productID; bool manage = false; %>
    <% if (_dt != null && _dt.Rows.Count > 0) { System.Data.DataRow d = _dt.Rows[0]; %>
    <div class="article">
        <h3><%: d["Title"] %></h3>
        <p class="info">Ngày đăng: <%= _general.ConvertDateToDayFirst(d["PostDate"].ToString()) %> - Lượt xem: <span id="views"><%= d["ViewNumber"] %></span></p>
        <% if (d["Photo"].ToString() != "") { %><img src="../images/article/<%: d["Photo"] %>" alt="" /><% } %>
        <p class="introduce"><b><%: d["Introduce"] %></b></p>
        <div class="content"><%= d["Content"] %></div>
    </div>
    <!-- #include file="CommentBlock.inc" -->
    <% } else { %>
    <p>Bài viết không tồn tại.</p>
    <% } %>
    <% if (_dtLink != null && _dtLink.Rows.Count > 0) { %>
    <h4>Bài viết khác</h4>
    <ul class="related">
        <% foreach (System.Data.DataRow r in _dtLink.Rows) { %>
        <li><a href="ArticleDetails.aspx?ArticleID=<%= r["ProductID"] %>"><%: r["Title"] %></a> (<%= _general.ConvertDateToDayFirst(r["PostDate"].ToString()) %>)</li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
