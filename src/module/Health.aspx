<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="Health.aspx.cs" Inherits="ralvenia.module.Health" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% string list = _currentSubArticleID == "2" ? "Health.aspx?" : "Health.aspx?SubArticle=" + _currentSubArticleID + "&amp;"; %>
    <ul class="article-list">
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><a href="HealthDetails.aspx?ArticleID=<%= r["ProductID"] %>"><%: r["Title"] %></a> (<%= _general.ConvertDateToDayFirst(r["PostDate"].ToString()) %>)
            - <%= _comment.TotalCommentOfOneProduct(r["ProductID"].ToString()) %> bình luận
            <p><%: r["Introduce"] %></p></li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="<%= list %>a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="<%= list %>page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="<%= list %>a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
