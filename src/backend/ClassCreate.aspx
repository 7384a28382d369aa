<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassCreate.aspx.cs" Inherits="ralvenia.backend.ClassCreate" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Thêm lớp</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblNoticeClassCreate" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <table>
            <tr><td>Khối</td><td><asp:DropDownList ID="ddlClassCategory" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Tên lớp</td><td><asp:TextBox ID="txtClassNameCreate" runat="server"></asp:TextBox>
                <asp:Label ID="lblClassNameNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></td></tr>
            <tr><td>Vị trí lớp</td><td><asp:TextBox ID="txtClassPositionCreate" runat="server"></asp:TextBox>
                <asp:Label ID="lblClassPositionNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></td></tr>
        </table>
        <asp:Button ID="btClassCreate" runat="server" Text="Tạo lớp" OnClick="btClassCreate_Click" />
        <asp:Button ID="btClassReset" runat="server" Text="Làm lại" OnClick="btClassReset_Click" />
    </form>
</asp:Content>
