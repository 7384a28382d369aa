<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="AlbumPhoto.aspx.cs" Inherits="ralvenia.backend.AlbumPhoto" %>
<%@ Register Assembly="FlashUpload" Namespace="FlashUpload" TagPrefix="FlashUpload" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Ảnh của album</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <asp:HiddenField ID="hid_AlbumID" runat="server" />
        Album: <asp:TextBox ID="txtTitleName" runat="server" ReadOnly="true" Width="400"></asp:TextBox>
        <a href="AlbumEdit.aspx?ProductID=<%: _productID %>">Sửa album</a> | <a href="AlbumList.aspx">Danh sách album</a>
        <p>Tải ảnh lên (chọn một hoặc nhiều ảnh):
            <FlashUpload:FlashUpload ID="flashUpload" runat="server" UploadPage="Upload.axd" OnUploadComplete="UploadComplete()" />
            <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">Xem ảnh mới tải</asp:LinkButton></p>
    </form>
    <% if (_dtImage != null) { %>
    <ul id="photos">
        <% foreach (System.Data.DataRow r in _dtImage.Rows) { %>
        <li id="photo-<%= r["ImageID"] %>">
            <a href="../images/album/album-<%: _productID %>/photo/<%: r["ImageName"] %>"><img src="../images/album/album-<%: _productID %>/photo/thumbnail/<%: r["ImageName"] %>" alt="" /></a>
            <form method="post" action="AlbumPhoto.aspx?ProductID=<%: _productID %>" onsubmit="return confirm('Xóa ảnh này?');">
                <input type="hidden" name="hidImageIDDelete" value="<%= r["ImageID"] %>" /><input type="hidden" name="hidImageNameDelete" value="<%: r["ImageName"] %>" />
                <input type="submit" value="Xóa" />
            </form>
        </li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
