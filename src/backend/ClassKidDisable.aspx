<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassKidDisable.aspx.cs" Inherits="ralvenia.backend.ClassKidDisable" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Bé nghỉ học</title>
</head>
<body>
    <h2>Bé nghỉ học: <%: _className %></h2>
    <% if (_dttKid != null) { %>
    <p>Các bé đang học ở lớp:</p>
    <form method="post">
        <table border="1">
            <tr><th></th><th>Họ tên</th><th>Ngày sinh</th><th>Phụ huynh</th></tr>
            <% foreach (System.Data.DataRow r in _dttKid.Rows) { %>
            <tr>
                <td><input type="checkbox" name="Kid_<%= r["KidID"] %>" /></td>
                <td><%: r["KidLastName"] %> <%: r["KidFirstName"] %></td>
                <td><%: string.Format("{0:dd/MM/yyyy}", r["KidBirthday"]) %></td>
                
                <td><%: r["FullName"] %></td>
            </tr>
            <% } %>
        </table>
        <input type="submit" value="Đánh dấu các bé đã chọn là đã nghỉ học" />
    </form>
    <% } %>
    <p><a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(_classID) %>&amp;hidClassName=<%: Server.UrlEncode(_className) %>">Xem lớp</a> | <a href="javascript:window.close()">Đóng</a></p>
</body>
</html>
