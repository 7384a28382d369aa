<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="ralvenia.module.Home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% if (_notice != "") { %>
    <p class="notice"><%: _notice %><% if (_currentLink != "") { %> <a href="<%: _currentLink %>">Quay lại</a><% } %></p>
    <% } %>
    <% if (_dHome != null && _dHome.Rows.Count > 0) { %>
    <div class="article">
        <h3><%: _dHome.Rows[0]["Title"] %></h3>
        <div><%= _dHome.Rows[0]["Content"] %></div>
    </div>
    <% } %>
    <% if (_currentSubArticleID != "" && _dt != null) { %>
    <ul class="article-list">
        <% foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><a href="HomeDetails.aspx?ArticleID=<%= r["ProductID"] %>"><%: r["Title"] %></a> (<%= _general.ConvertDateToDayFirst(r["PostDate"].ToString()) %>)</li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="Home.aspx?SubArticle=<%= _currentSubArticleID %>&amp;a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="Home.aspx?SubArticle=<%= _currentSubArticleID %>&amp;page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="Home.aspx?SubArticle=<%= _currentSubArticleID %>&amp;a=1">&raquo;</a><% } %>
    </div>
    <% } %>
</asp:Content>
