<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="nhatkylophoc.aspx.cs" Inherits="ralvenia.backend.ClassNotice" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Nhật ký lớp <%: _className %></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(_classID) %>&amp;hidClassName=<%: Server.UrlEncode(_className) %>">&laquo; Quay lại lớp <%: _className %></a></p>
    <% if (_dttClassNotice != null) { %>
    <table border="1">
        <tr><th>Ngày</th><th>Giáo viên</th><th>Thông báo</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dttClassNotice.Rows) { %>
        <tr>
            <td><%: string.Format("{0:dd/MM/yyyy HH:mm}", r["CreateDate"]) %></td>
            <td><%: r["FullName"] %></td>
            <td><%= r["NoticeContent"] %></td>
            <td><form method="post" onsubmit="return confirm('Xóa thông báo này?');"><input type="hidden" name="hidClassNoticeID" value="<%= r["NoticeID"] %>" /><input type="submit" value="Xóa" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
