<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="TeachingDetails.cs" Inherits="ralvenia.module.TeachingDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% string self = "TeachingDetails.aspx?ArticleID=" + _articleID; %>
    <% if (_dt != null && _dt.Rows.Count > 0) { System.Data.DataRow d = _dt.Rows[0]; %>
    <div class="article">
        <h3><%: d["Title"] %></h3>
        <p class="info">Ngày đăng: <%= _general.ConvertDateToDayFirst(d["PostDate"].ToString()) %> - Lượt xem: <span id="views"><%= d["ViewNumber"] %></span></p>
        <% if (d["Photo"].ToString() != "") { %><img src="../images/article/<%: d["Photo"] %>" alt="" /><% } %>
        <p class="introduce"><b><%: d["Introduce"] %></b></p>
        <div class="content"><%= d["Content"] %></div>
    </div>
    <div class="rating">
        Đánh giá: <span style="display:inline-block;width:80px;background:#ddd"><span style="display:block;width:<%= _starWidth %>px;background:orange">&nbsp;</span></span>
        <span id="average"><%= _starWidth / 16 %></span>/5 -
        <% for (int i = 1; i <= 5; i++) { %><a href="<%= self %>&amp;Comment=1&amp;rate=<%= i %>"><%= i %>&#9733;</a> <% } %>
    </div>
    <% } %>
    <% bool manage = true; %>
    <!-- #include file="CommentBlock.inc" -->
    <% if (_dtLink != null && _dtLink.Rows.Count > 0) { %>
    <h4>Bài viết khác</h4>
    <ul class="related">
        <% foreach (System.Data.DataRow r in _dtLink.Rows) { %>
        <li><a href="TeachingDetails.aspx?ArticleID=<%= r["ProductID"] %>"><%: r["Title"] %></a> (<%= _general.ConvertDateToDayFirst(r["PostDate"].ToString()) %>)</li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
