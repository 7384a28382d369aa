<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="albumPhoto.aspx.cs" Inherits="ralvenia.module.AlbumPhoto" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>Album ảnh (<%= _totalAlbumNumber %>)</h3>
    <ul class="album-list">
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><a href="AlbumPhotoDetails.aspx?ProductID=<%= r["ProductID"] %>"><img src="../images/album/album-<%= r["ProductID"] %>/<%: r["AlbumPhoto"] %>" alt="" width="120" /><br /><%: r["Title"] %></a>
            (<%= _comment.TotalCommentOfOneProduct(r["ProductID"].ToString()) %> bình luận)</li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="albumPhoto.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="albumPhoto.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="albumPhoto.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
