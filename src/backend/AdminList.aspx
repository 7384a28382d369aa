<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdminList.aspx.cs" Inherits="ralvenia.backend.AdminList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách quản trị viên</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="formddl" runat="server">
        Hiển thị: <asp:DropDownList ID="ddlShowStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShowStatus_SelectedIndexChanged">
            <asp:ListItem Value="1">Đang hoạt động</asp:ListItem>
            <asp:ListItem Value="0">Đã khóa</asp:ListItem>
        </asp:DropDownList>
    </form>
    <% if (_dttAdmin != null) {
           string[,] roles = Session["role"].ToString() == "1"
               ? new string[,] { { "1", "Quản trị hệ thống" }, { "2", "Quản trị viên" }, { "5", "Quản lý nội dung" }, { "6", "Quản lý trường lớp" }, { "7", "Quản lý chung" } }
               : new string[,] { { "5", "Quản lý nội dung" }, { "6", "Quản lý trường lớp" }, { "7", "Quản lý chung" } }; %>
    <table border="1">
        <tr><th></th><th>Tên đăng nhập</th><th>Họ tên</th><th>Ngày sinh</th><th>Quyền</th><th>Đổi quyền</th><th>Khóa</th><th>Mật khẩu</th></tr>
        <% foreach (System.Data.DataRow r in _dttAdmin.Rows) {
               string visible = r["MemberVisible"].ToString().ToLower(); %>
        <tr>
            <td><img src="../images/avatar/teacher_parents/<%: r["Avatar"].ToString() == "" ? "icon-avatar.png" : r["Avatar"].ToString() %>" alt="" width="48" /></td>
            <td><%: r["MemberName"] %></td>
            <td><%: r["FullName"] %></td>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["Birthday"]) %></td>
            <td><%: r["RoleName"] %></td>
            <td><form method="post" action="AdminList.aspx">
                <input type="hidden" name="hidAdminID" value="<%= r["MemberID"] %>" />
                <select name="hidAdminPermission">
                    <% for (int i = 0; i < roles.GetLength(0); i++) { %>
                    <option value="<%= roles[i, 0] %>"<%= roles[i, 0] == r["RoleID"].ToString() ? " selected=\"selected\"" : "" %>><%: roles[i, 1] %></option>
                    <% } %>
                </select>
                <input type="submit" value="Đổi" /></form></td>
            <td><form method="post" action="AdminList.aspx">
                <input type="hidden" name="hidAdminID" value="<%= r["MemberID"] %>" />
                <input type="hidden" name="hidAdminVisible" value="<%= visible %>" />
                <input type="submit" value="<%= visible == "true" ? "Khóa" : "Mở khóa" %>" /></form></td>
            <td><form method="post" action="AdminList.aspx" onsubmit="return confirm('Đặt lại mật khẩu mặc định (ralvenia)?');">
                <input type="hidden" name="hidAdminResetPass" value="<%= r["MemberID"] %>" />
                <input type="submit" value="Đặt lại" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
