<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="MenuCreate.aspx.cs" Inherits="ralvenia.backend.MenuCreate" ValidateRequest="false" %>
<%@ Register Assembly="CKEditor.NET" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Thực đơn tuần</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td>Tiêu đề</td><td><asp:TextBox ID="txtTitleName" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Giới thiệu</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td>Hình ảnh</td><td><asp:FileUpload ID="fulPhoto" runat="server" /> (không bắt buộc)</td></tr>
            <tr><td>Thực đơn</td><td><CKEditor:CKEditorControl ID="ckeContent" runat="server"></CKEditor:CKEditorControl></td></tr>
            <tr><td></td><td><asp:Button ID="btArticleCreate" runat="server" Text="Tạo thực đơn" OnClick="btArticleCreate_Click" /></td></tr>
        </table>
    </form>
</asp:Content>
