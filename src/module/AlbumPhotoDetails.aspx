<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="AlbumPhotoDetails.aspx.cs" Inherits="ralvenia.module.AlbumPhotoDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% string self = "AlbumPhotoDetails.aspx?ProductID=" + _productID; bool manage = true;
       string folder = "../images/album/album-" + _productID + "/photo/"; %>
    <% if (_ds != null && _ds.Tables[0].Rows.Count > 0) { %>
    <div class="album">
        <h3><%: _ds.Tables[0].Rows[0]["Title"] %></h3>
        <p><%: _ds.Tables[0].Rows[0]["Introduce"] %></p>
        <div class="photos">
            <% foreach (System.Data.DataRow r in _ds.Tables[1].Rows) { %>
            <a href="<%= folder %><%: r["ImageName"] %>" target="_blank"><img src="<%= folder %>thumbnail/<%: r["ImageName"] %>" alt="" /></a>
            <% } %>
        </div>
    </div>
    <!-- #include file="CommentBlock.inc" -->
    <% } else { %>
    <p>Album không tồn tại.</p>
    <% } %>
    <% if (_dtOtherAlbum != null && _dtOtherAlbum.Rows.Count > 0) { %>
    <h4>Album khác</h4>
    <ul class="other-albums">
        <% foreach (System.Data.DataRow r in _dtOtherAlbum.Rows) { %>
        <li><a href="AlbumPhotoDetails.aspx?ProductID=<%= r["ProductID"] %>"><img src="../images/album/album-<%= r["ProductID"] %>/<%: r["AlbumPhoto"] %>" alt="" width="80" /><%: r["Title"] %></a></li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
