<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ParentEdit.aspx.cs" Inherits="ralvenia.backend.ParentEdit" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa thông tin phụ huynh</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="ParentList.aspx">&laquo; Quay lại danh sách phụ huynh</a></p>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidImageParent" runat="server" />
        <asp:HiddenField ID="hidParentName" runat="server" />
        <p><asp:Label ID="lblParentNotice" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Image ID="imgParent" runat="server" Width="128" AlternateText="" /><br />
            Đổi hình đại diện: <asp:FileUpload ID="fulParentAvatar" runat="server" />
        </asp:Panel>
        <table>
            <tr><td>Tên đăng nhập</td><td><asp:TextBox ID="txtMemberName" runat="server" MaxLength="50"></asp:TextBox>
                <asp:Button ID="btnResetDefaultPass" runat="server" Text="Đặt lại mật khẩu mặc định" OnClick="btnResetDefaultPass_Click" OnClientClick="return confirm('Đặt lại mật khẩu thành ralvenia?');" /></td></tr>
            <tr><td>Họ tên</td><td><asp:TextBox ID="txtFullname" runat="server"></asp:TextBox></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Nghề nghiệp</td><td><asp:TextBox ID="txtCareer" runat="server"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ</td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>Điện thoại</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Còn hoạt động</td><td><asp:CheckBox ID="chbMemberVisible" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnParentEdit" runat="server" Text="Lưu" OnClick="btnParentEdit_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
    <% if (_dttKid != null) { %>
    <h3>Các con</h3>
    <p><a href="KidCreate.aspx?hidParentID=<%: Server.UrlEncode(_parentID) %>&amp;hidParentName=<%: Server.UrlEncode(hidParentName.Value) %>">Thêm bé</a></p>
    <table border="1">
        <tr><th></th><th>Họ tên</th><th>Ngày sinh</th><th>Còn học</th></tr>
        <% foreach (System.Data.DataRow r in _dttKid.Rows) { %>
        <tr>
            <td><img src="../images/avatar/kid/<%: r["KidAvatar"].ToString() == "" ? "icon-avatar-kid.png" : r["KidAvatar"].ToString() %>" alt="" width="48" /></td>
            <td><a href="KidEdit.aspx?hidKidID=<%= r["KidID"] %>&amp;hidNamePage=ParentEdit&amp;hidParentID=<%: Server.UrlEncode(_parentID) %>"><%: r["FullName"] %></a></td>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["KidBirthday"]) %></td>
            <td><%= r["KidVisible"].ToString().ToLower() == "true" ? "Có" : "Không" %></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
