<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TeacherEdit.aspx.cs" Inherits="ralvenia.backend.TeacherEdit" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa thông tin giáo viên</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidClassID" runat="server" />
        <asp:HiddenField ID="hidClassName" runat="server" />
        <asp:HiddenField ID="hidNamePage" runat="server" />
        <asp:HiddenField ID="hidImageTeacher" runat="server" />
        <p><% if (hidNamePage.Value == "ClassDetails") { %>
            <a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(hidClassID.Value) %>&amp;hidClassName=<%: Server.UrlEncode(hidClassName.Value) %>">&laquo; Quay lại lớp <%: hidClassName.Value %></a>
            <% } else { %><a href="TeacherList.aspx">&laquo; Quay lại danh sách giáo viên</a><% } %></p>
        <p><asp:Label ID="lblTeacherEditNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <asp:Image ID="imgTeacher" runat="server" Width="128" AlternateText="" /><br />
        Đổi hình đại diện: <asp:FileUpload ID="fulTeacherAvatar" runat="server" />
        <table>
            <tr><td>Tên đăng nhập</td><td><asp:TextBox ID="txtMemberName" runat="server" MaxLength="50"></asp:TextBox>
                <asp:Button ID="btnResetDefaultPass" runat="server" Text="Đặt lại mật khẩu mặc định" OnClick="btnResetDefaultPass_Click" OnClientClick="return confirm('Đặt lại mật khẩu thành ralvenia?');" /></td></tr>
            <tr><td>Họ tên</td><td><asp:TextBox ID="txtFullname" runat="server"></asp:TextBox></td></tr>
            <tr><td>Lớp</td><td><asp:DropDownList ID="ddlTeacherClass" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Khối</td><td><asp:TextBox ID="txtClassCategory" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Trạng thái</td><td><asp:DropDownList ID="ddlTeacherVisible" runat="server">
                <asp:ListItem Value="true">Hiện</asp:ListItem>
                <asp:ListItem Value="false">Ẩn</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnTeachertEdit" runat="server" Text="Lưu" OnClick="btnTeachertEdit_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
</asp:Content>
