<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdminPage.cs" Inherits="ralvenia.backend.AdminPage" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Thông tin cá nhân</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Image ID="imgAdmin" runat="server" Width="128" AlternateText="" /><br />
            Đổi hình đại diện: <asp:FileUpload ID="fulAvatar" runat="server" />
        </asp:Panel>
        <table>
            <tr><td>Tên đăng nhập</td><td><asp:TextBox ID="txtMemberName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Quyền</td><td><asp:TextBox ID="txtRoleName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Họ tên</td><td><asp:TextBox ID="txtFullname" runat="server"></asp:TextBox></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td>Nghề nghiệp</td><td><asp:TextBox ID="txtCareer" runat="server"></asp:TextBox></td></tr>
            <tr><td>Mật khẩu hiện tại (bắt buộc)</td><td><asp:TextBox ID="txtCurrentPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td>Mật khẩu mới</td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td>Xác nhận mật khẩu mới</td><td><asp:TextBox ID="txtConfirmNewPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnEdit" runat="server" Text="Cập nhật" OnClick="btnEdit_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
</asp:Content>
