<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ParentCreate.aspx.cs" Inherits="ralvenia.backend.ParentCreate" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Thêm phụ huynh</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblParentNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <p>Mật khẩu mặc định của phụ huynh mới là <b>ralvenia</b>. Thêm bé cho phụ huynh từ <a href="ParentList.aspx">danh sách phụ huynh</a>.</p>
        <table>
            <tr><td>Tên đăng nhập</td><td><asp:TextBox ID="txtMemberName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Họ tên</td><td><asp:TextBox ID="txtFullname" runat="server"></asp:TextBox></td></tr>
            <tr><td>Hình đại diện</td><td><asp:FileUpload ID="fulParentAvatar" runat="server" /></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Nghề nghiệp</td><td><asp:TextBox ID="txtCareer" runat="server"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnParentCreate" runat="server" Text="Tạo" OnClick="btnParentCreate_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
</asp:Content>
