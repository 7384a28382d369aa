<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ParentWarning.aspx.cs" Inherits="ralvenia.module.ParentWarning" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>Thông báo của lớp<% if (_dtClass != null) foreach (System.Data.DataRow c in _dtClass.Rows) { %> <%: c["ClassName"] %><% } %></h3>
    <ul class="notice-list">
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><%: r["ClassName"] %> - <%: r["FullName"] %> (<%= _general.ConvertDateTimeToDayFirst(r["CreateDate"].ToString()) %>)
            <div class="notice-content"><%= r["NoticeContent"] %></div></li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="ParentWarning.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="ParentWarning.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="ParentWarning.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
