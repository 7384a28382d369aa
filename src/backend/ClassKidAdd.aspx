<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassKidAdd.aspx.cs" Inherits="ralvenia.backend.ClassKidAdd" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Thêm bé vào lớp</title>
</head>
<body>
    <h2>Thêm bé vào lớp: <%: _className %></h2>
    <% if (_dttKid != null) { %>
    <p>Các bé đang học ở lớp khác hoặc chưa có lớp:</p>
    <form method="post">
        <table border="1">
            <tr><th></th><th>Họ tên</th><th>Ngày sinh</th><th>Lớp hiện tại</th><th>Phụ huynh</th></tr>
            <% foreach (System.Data.DataRow r in _dttKid.Rows) { %>
            <tr>
                <td><input type="checkbox" name="Kid_<%= r["KidID"] %>" /></td>
                <td><%: r["KidLastName"] %> <%: r["KidFirstName"] %></td>
                <td><%: string.Format("{0:dd/MM/yyyy}", r["KidBirthday"]) %></td>
                <td><%: r["ClassName"] %></td>
                <td><%: r["FullName"] %></td>
            </tr>
            <% } %>
        </table>
        <input type="submit" value="Chuyển các bé đã chọn vào lớp" />
    </form>
    <% } %>
    <p><a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(_classID) %>&amp;hidClassName=<%: Server.UrlEncode(_className) %>">Xem lớp</a> | <a href="javascript:window.close()">Đóng</a></p>
</body>
</html>
