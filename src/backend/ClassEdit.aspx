<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassEdit.aspx.cs" Inherits="ralvenia.backend.ClassEdit" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa lớp</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="ClassList.aspx">&laquo; Quay lại danh sách lớp</a></p>
    <form id="form1" runat="server">
        <p><asp:Label ID="lblNoticeClass" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <table>
            <tr><td>Khối</td><td><asp:DropDownList ID="ddlClassCategory" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Tên lớp</td><td><asp:TextBox ID="txtClassName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Vị trí lớp</td><td><asp:TextBox ID="txtClassPosition" runat="server" MaxLength="150"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btClassEdit" runat="server" Text="Lưu" OnClick="btClassEdit_Click" />
        <asp:Button ID="btClassReset" runat="server" Text="Làm lại" OnClick="btClassReset_Click" />
    </form>
</asp:Content>
