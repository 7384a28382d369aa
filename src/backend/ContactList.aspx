<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ContactList.aspx.cs" Inherits="ralvenia.backend.ContactList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Liên hệ</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% if (_dt != null) { %>
    <table border="1">
        <tr><th>Ngày</th><th>Họ tên</th><th>Email</th><th>Điện thoại</th><th>Nội dung</th><th>Đã trả lời</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dt.Rows) {
               bool answered = r["IsAnswer"].ToString().ToLower() == "true"; %>
        <tr>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["ContactDate"]) %></td>
            <td><%: r["FullName"] %></td>
            <td><%: r["Email"] %></td>
            <td><%: r["Phone"] %></td>
            <td><%: r["Content"] %></td>
            <td><% if (answered) { %>Đã trả lời<% } else { %><form method="post"><input type="hidden" name="hidContactID" value="<%= r["ContactID"] %>" /><input type="submit" value="Đánh dấu đã trả lời" /></form><% } %></td>
            <td><form method="post" onsubmit="return confirm('Xóa liên hệ này?');"><input type="hidden" name="hidContactIDDelete" value="<%= r["ContactID"] %>" /><input type="submit" value="Xóa" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
