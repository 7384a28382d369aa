<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="Article.aspx.cs" Inherits="ralvenia.module.Article" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>Bài viết dinh dưỡng</h3>
    <ul class="article-list">
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><a href="ArticleDetails.aspx?ArticleID=<%= r["ProductID"] %>"><%: r["Title"] %></a> (<%= _general.ConvertDateToDayFirst(r["PostDate"].ToString()) %>)
            - <%= r["ViewNumber"] %> lượt xem - <%= _comment.TotalCommentOfOneProduct(r["ProductID"].ToString()) %> bình luận</li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="Article.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="Article.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="Article.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
