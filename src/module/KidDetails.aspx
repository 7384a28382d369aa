<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="KidDetails.aspx.cs" Inherits="ralvenia.module.KidDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>Thông tin của bé</h3>
    <% if (_dtrKid != null) { %>
    <table class="profile">
        <tr><td></td><td><asp:Image ID="imgKid" runat="server" Width="128" /></td></tr>
        <tr><td>Họ tên</td><td><asp:Label ID="lblFullName" runat="server"></asp:Label></td></tr>
        <tr><td>Giới tính</td><td><asp:Label ID="lblSex" runat="server"></asp:Label></td></tr>
        <tr><td>Ngày sinh</td><td><asp:Label ID="lblBirthday" runat="server"></asp:Label></td></tr>
        <tr><td>Cha</td><td><asp:Label ID="lblFather" runat="server"></asp:Label></td></tr>
        <tr><td>Mẹ</td><td><asp:Label ID="lblMother" runat="server"></asp:Label></td></tr>
        <tr><td>Lớp</td><td><asp:Label ID="lblClass" runat="server"></asp:Label></td></tr>
        <tr><td>Phòng học</td><td><asp:Label ID="lblClassPosition" runat="server"></asp:Label></td></tr>
        <tr><td>Tình trạng</td><td><asp:Label ID="lblVisible" runat="server"></asp:Label></td></tr>
    </table>
    <p><a href="KidWallView.aspx?KidID=<%: _kidID %>">Nhật ký của bé</a> - <a href="KidHealInfoView.aspx?KidID=<%: _kidID %>">Sức khỏe của bé</a></p>
    <% } else { %>
    <p class="notice">Không tìm thấy thông tin của bé.</p>
    <% } %>
</asp:Content>
