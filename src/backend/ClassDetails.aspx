<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassDetails.aspx.cs" Inherits="ralvenia.backend.ClassDetails" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Lớp <%: _className %></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% string q = "hidClassID=" + Server.UrlEncode(_classID) + "&hidClassName=" + Server.UrlEncode(_className); %>
    <p><a href="ClassList.aspx">&laquo; Danh sách lớp</a> |
        <a href="ClassKidAdd.aspx?<%: q %>" target="_blank">Thêm bé vào lớp</a> |
        <a href="ClassKidDisable.aspx?<%: q %>" target="_blank">Bé nghỉ học</a> |
        <a href="nhatkylophoc.aspx?<%: q %>">Nhật ký lớp</a></p>
    <% if (_dttTeacher != null) { %>
    <h3>Giáo viên</h3>
    <ul>
        <% foreach (System.Data.DataRow r in _dttTeacher.Rows) { %>
        <li><img src="../images/avatar/teacher_parents/<%: r["Avatar"].ToString() == "" ? "icon-avatar.png" : r["Avatar"].ToString() %>" alt="" width="48" />
            <a href="TeacherEdit.aspx?hidTeacherID=<%= r["MemberID"] %>&amp;hidNamePage=ClassDetails&amp;<%: q %>"><%: r["FullName"] %></a></li>
        <% } %>
    </ul>
    <% } %>
    <% if (_dttKid != null) { %>
    <h3>Các bé</h3>
    <ul>
        <% foreach (System.Data.DataRow r in _dttKid.Rows) { %>
        <li><img src="../images/avatar/kid/<%: r["KidAvatar"].ToString() == "" ? "icon-avatar-kid.png" : r["KidAvatar"].ToString() %>" alt="" width="48" />
            <a href="KidEdit.aspx?hidKidID=<%= r["KidID"] %>&amp;hidNamePage=ClassDetails&amp;<%: q %>"><%: r["FullName"] %></a>
            (<a href="KidWall.aspx?KidID=<%= r["KidID"] %>&amp;KidFullName=<%: Server.UrlEncode(r["FullName"].ToString()) %>&amp;hidNamePage=ClassDetails&amp;<%: q %>&amp;hidParentID=">tường của bé</a>)</li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
