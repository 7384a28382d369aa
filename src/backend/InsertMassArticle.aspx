<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="InsertMassArticle.aspx.cs" Inherits="ralvenia.backend.InsertMassArticle" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Thêm nhiều bài</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p><asp:Button ID="insert" runat="server" Text="Thêm bài viết mẫu" OnClick="insert_Click" /></p>
        <p><asp:Button ID="insertAlbum" runat="server" Text="Thêm album mẫu" OnClick="insertAlbum_Click" />
            <asp:Button ID="createFolder" runat="server" Text="Tạo thư mục" OnClick="createFolder_Click" />
            <asp:Button ID="DeleteFolder" runat="server" Text="Xóa thư mục album-456" OnClick="DeleteFolder_Click" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="Thêm trẻ mẫu" OnClick="Button1_Click" /></p>
    </form>
</asp:Content>
