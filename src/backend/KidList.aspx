<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidList.aspx.cs" Inherits="ralvenia.backend.KidList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách bé</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="formddl" runat="server">
        Hiển thị: <asp:DropDownList ID="ddlShowKid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShowKid_SelectedIndexChanged">
            <asp:ListItem Value="1">Đang hiện</asp:ListItem>
            <asp:ListItem Value="0">Đang ẩn</asp:ListItem>
        </asp:DropDownList>
    </form>
    <% if (_dttKid != null) { %>
    <table border="1">
        <tr><th></th><th>Họ tên</th><th>Ngày sinh</th><th>Lớp</th><th>Phụ huynh</th><th>Hiện/Ẩn</th></tr>
        <% foreach (System.Data.DataRow r in _dttKid.Rows) {
               string visible = r["KidVisible"].ToString().ToLower(); %>
        <tr>
            <td><img src="../images/avatar/kid/<%: r["KidAvatar"].ToString() == "" ? "icon-avatar-kid.png" : r["KidAvatar"].ToString() %>" alt="" width="48" /></td>
            <td><a href="KidEdit.aspx?hidKidID=<%= r["KidID"] %>&amp;hidNamePage=KidList"><%: r["KidLastName"] %> <%: r["KidFirstName"] %></a></td>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["KidBirthday"]) %></td>
            <td><%: r["ClassName"] %></td>
            <td><%: r["FullName"] %></td>
            <td><form method="post">
                <input type="hidden" name="hidKidID" value="<%= r["KidID"] %>" />
                <input type="hidden" name="hidKidVisible" value="<%= visible %>" />
                <input type="submit" value="<%= visible == "true" ? "Ẩn" : "Hiện" %>" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
