<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InfoSchool.aspx.cs" Inherits="ralvenia.backend.InfoSchool" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Thông tin trường</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <table>
            <tr><td>Tên trường</td><td><asp:TextBox ID="txtSchoolName" runat="server" MaxLength="255"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server" MaxLength="255"></asp:TextBox></td></tr>
            <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td>Fax</td><td><asp:TextBox ID="txtFax" runat="server"></asp:TextBox></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Website</td><td><asp:TextBox ID="txtWebsite" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnContactEdit" runat="server" Text="Cập nhật" OnClick="btnContactEdit_Click" />
    </form>
</asp:Content>
