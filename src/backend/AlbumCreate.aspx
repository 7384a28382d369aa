<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="AlbumCreate.aspx.cs" Inherits="ralvenia.backend.AlbumCreate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Tạo album</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p><asp:Label ID="lblNotice" runat="server" CssClass="notice"></asp:Label></p>
        <table>
            <tr><td>Tên album</td><td><asp:TextBox ID="txtTitleName" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Mô tả</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td>Ảnh bìa</td><td><asp:FileUpload ID="fulPhoto" runat="server" /> (jpg, jpeg, gif, png, bmp, tiff; dưới 6 MB)</td></tr>
            <tr><td></td><td><asp:Button ID="btnAlbumCreate" runat="server" Text="Tạo album" OnClick="btnAlbumCreate_Click" />
                <a href="AlbumList.aspx">Danh sách album</a></td></tr>
        </table>
    </form>
</asp:Content>
