<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidCreate.aspx.cs" Inherits="ralvenia.backend.KidCreate" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Thêm bé</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="ParentEdit.aspx?hidParentID=<%: Server.UrlEncode(Request.QueryString["hidParentID"] ?? "") %>">&laquo; Quay lại phụ huynh <%: Request.QueryString["hidParentName"] %></a></p>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidParentID" runat="server" />
        <asp:HiddenField ID="hidParentName" runat="server" />
        <p>Phụ huynh: <b><%: hidParentName.Value %></b></p>
        <p><asp:Label ID="lblNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <table>
            <tr><td>Họ và tên lót</td><td><asp:TextBox ID="txtKidLastName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Tên</td><td><asp:TextBox ID="txtKidFirstName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Lớp</td><td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtKidBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Họ tên cha</td><td><asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Họ tên mẹ</td><td><asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Hình của bé</td><td><asp:FileUpload ID="fulKidAvatar" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnKidCreate" runat="server" Text="Tạo" OnClick="btnKidCreate_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
</asp:Content>
