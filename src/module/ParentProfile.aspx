<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ParentProfile.aspx.cs" Inherits="ralvenia.module.ParentProfile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <form id="Form1" runat="server">
    <h3>Thông tin cá nhân</h3>
    <asp:Label ID="lblNotice" runat="server" CssClass="notice" Visible="false"></asp:Label>
    <asp:Panel ID="Panel1" runat="server">
    <table class="profile">
        <tr><td></td><td><asp:Image ID="imgTeacher" runat="server" Width="128" /> <a href="ChangeAvatar.aspx">Đổi ảnh đại diện</a></td></tr>
        <tr><td>Tên đăng nhập</td><td><asp:TextBox ID="txtMemberName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Họ tên</td><td><asp:TextBox ID="txtFullname" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
            <asp:ListItem Value="1">Nam</asp:ListItem>
            <asp:ListItem Value="0">Nữ</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr><td>Ngày sinh</td><td><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td></tr>
        <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
        <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
        <tr><td>Nghề nghiệp</td><td><asp:TextBox ID="txtCareer" runat="server"></asp:TextBox></td></tr>
        <tr><td>Mật khẩu hiện tại</td><td><asp:TextBox ID="txtCurrentPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>Mật khẩu mới</td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>Xác nhận mật khẩu mới</td><td><asp:TextBox ID="txtConfirmNewPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="btnChangeProfile" runat="server" Text="Cập nhật" OnClick="btnChangeProfile_Click" />
            <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" /></td></tr>
    </table>
    </asp:Panel>
    </form>
</asp:Content>
