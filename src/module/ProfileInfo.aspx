<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ProfileInfo.aspx.cs" Inherits="ralvenia.module.ProfileInfo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% if (_dtrMember != null) { %>
    <h3>Thông tin thành viên</h3>
    <table class="profile">
        <tr><td></td><td><asp:Image ID="imgMember" runat="server" Width="128" /></td></tr>
        <tr><td>Họ tên</td><td><asp:Label ID="lblFullName" runat="server"></asp:Label></td></tr>
        <tr><td>Giới tính</td><td><asp:Label ID="lblSex" runat="server"></asp:Label></td></tr>
        <tr><td>Ngày sinh</td><td><asp:Label ID="lblBirthday" runat="server"></asp:Label></td></tr>
        <tr><td>Email</td><td><asp:Label ID="lblEmail" runat="server"></asp:Label></td></tr>
        <tr><td>Nghề nghiệp</td><td><asp:Label ID="lblCareer" runat="server"></asp:Label></td></tr>
    </table>
    <% } %>
</asp:Content>
