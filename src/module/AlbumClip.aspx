<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="AlbumClip.aspx.cs" Inherits="ralvenia.module.AlbumClip" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% string self = "AlbumClip.aspx?clipID=" + _productID; bool manage = true; %>
    <% if (_dt != null && _dt.Rows.Count > 0) { System.Data.DataRow v = _dt.Rows[_clipIndex]; %>
    <div class="clip">
        <h3><%: v["Title"] %></h3>
        <iframe width="480" height="360" src="https://www.youtube.com/embed/<%: v["VideoURL"] %>" frameborder="0" allowfullscreen></iframe>
        <p><%: v["Introduce"] %></p>
    </div>
    <!-- #include file="CommentBlock.inc" -->
    <h4>Video clip khác</h4>
    <ul class="clip-list">
        <% foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><a href="AlbumClip.aspx?clipID=<%= r["ProductID"] %>"><img src="https://img.youtube.com/vi/<%: r["VideoURL"] %>/default.jpg" alt="" width="80" /><%: r["Title"] %></a></li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
