<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ChangeAvatar.aspx.cs" Inherits="ralvenia.module.ChangeAvatar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <form id="form1" runat="server">
    <h3>Đổi ảnh đại diện</h3>
    <asp:Label ID="lblNotice" runat="server" CssClass="notice" Visible="false"></asp:Label>
    <p><asp:Image ID="imgMember" runat="server" Width="128" Height="128" /></p>
    <p><asp:FileUpload ID="fulAvatar" runat="server" /> (jpg, jpeg, gif, png, bmp, tiff; dưới 6MB)</p>
    <p><asp:Button ID="btnChangeAvatar" runat="server" Text="Đổi ảnh" OnClick="btnChangeAvatar_Click" /></p>
    </form>
</asp:Content>
