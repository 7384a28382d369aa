<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TeacherList.aspx.cs" Inherits="ralvenia.backend.TeacherList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách giáo viên</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="formddl" runat="server">
        Hiển thị: <asp:DropDownList ID="ddlShowTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShowTeacher_SelectedIndexChanged">
            <asp:ListItem Value="1">Đang hiện</asp:ListItem>
            <asp:ListItem Value="0">Đang ẩn</asp:ListItem>
            <asp:ListItem Value="-1">Tất cả</asp:ListItem>
        </asp:DropDownList>
        <a href="TeacherCreate.aspx">Thêm giáo viên</a>
    </form>
    <% if (_dttTeacher != null) { %>
    <table border="1">
        <tr><th></th><th>Họ tên</th><th>Ngày sinh</th><th>Lớp</th><th>Hiện/Ẩn</th></tr>
        <% foreach (System.Data.DataRow r in _dttTeacher.Rows) {
               string visible = r["MemberVisible"].ToString().ToLower(); %>
        <tr>
            <td><img src="../images/avatar/teacher_parents/<%: r["Avatar"].ToString() == "" ? "icon-avatar.png" : r["Avatar"].ToString() %>" alt="" width="48" /></td>
            <td><a href="TeacherEdit.aspx?hidTeacherID=<%= r["MemberID"] %>&amp;hidNamePage=TeacherList"><%: r["FullName"] %></a></td>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["Birthday"]) %></td>
            <td><%: r["ClassName"] %></td>
            <td><form method="post">
                <input type="hidden" name="hidTeacherID" value="<%= r["MemberID"] %>" />
                <input type="hidden" name="hidTeacherVisible" value="<%= visible %>" />
                <input type="submit" value="<%= visible == "true" ? "Ẩn" : "Hiện" %>" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
