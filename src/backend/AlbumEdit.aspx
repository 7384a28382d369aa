<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="AlbumEdit.aspx.cs" Inherits="ralvenia.backend.AlbumEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa album</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:HiddenField ID="hid_AlbumID" runat="server" />
        <asp:HiddenField ID="hid_TitleName" runat="server" />
        <asp:HiddenField ID="hid_Description" runat="server" />
        <table>
            <tr><td>Ảnh bìa</td><td><asp:Image ID="imgAlbum" runat="server" AlternateText="" /><br />
                <asp:FileUpload ID="fulPhoto" runat="server" /> (chọn ảnh mới để thay ảnh bìa)</td></tr>
            <tr><td>Tên album</td><td><asp:TextBox ID="txtTitleName" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Mô tả</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td></td><td>
                <asp:Button ID="btnAlbumEdit" runat="server" Text="Cập nhật" OnClick="btnAlbumEdit_Click" />
                <asp:Button ID="btnRefresh" runat="server" Text="Làm lại" OnClick="btnAlbumRefresh_Click" />
                <a href="AlbumPhoto.aspx?ProductID=<%: _productID %>">Ảnh của album</a> | <a href="AlbumList.aspx">Danh sách album</a></td></tr>
        </table>
    </form>
</asp:Content>
