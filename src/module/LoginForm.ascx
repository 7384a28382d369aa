<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LoginForm.ascx.cs" Inherits="ralvenia.module.LoginForm" %>
<script type="text/javascript">
    function showhide(id) {
        var e = document.getElementById(id);
        e.style.display = (e.style.display == 'none') ? 'block' : 'none';
        if (e.style.display == 'block' && document.getElementById('txtUsername')) document.getElementById('txtUsername').focus();
    }
</script>
<div id="loginform">
<% if (Session["memberID"].ToString() == "") { %>
    <form method="post" action="ProcessLogin.aspx">
        <input type="text" id="txtUsername" name="txtUsername" placeholder="Tên đăng nhập" /><br />
        <input type="password" id="txtPassword" name="txtPassword" placeholder="Mật khẩu" /><br />
        <input type="submit" value="Đăng nhập" />
    </form>
<% } else { string role = Session["role"].ToString(); %>
    <img src="../images/avatar/teacher_parents/<%: Session["avatar"].ToString() == "" ? "icon-avatar.png" : Session["avatar"].ToString() %>" alt="" width="64" />
    <p>Xin chào <b><%: Session["fullname"] %></b></p>
    <ul>
        <% if (role == "3") { %>
        <li><a href="TeacherProfile.aspx">Thông tin cá nhân</a></li>
        <li><a href="Child_List.aspx">Danh sách trẻ của lớp</a></li>
        <li><a href="TeacherWarning.aspx">Thông báo của lớp</a></li>
        <li><a href="TeacherConversation.aspx">Câu hỏi của phụ huynh</a></li>
        <li><a href="../backend/KidHealView.aspx">Sức khỏe của trẻ</a></li>
        <% } else if (role == "4") { %>
        <li><a href="ParentProfile.aspx">Thông tin cá nhân</a></li>
        <li><a href="ParentKidList.aspx">Con của tôi</a></li>
        <li><a href="ParentWarning.aspx">Thông báo của lớp</a></li>
        <li><a href="ParentConversation.aspx">Hỏi giáo viên</a></li>
        <% } else { %>
        <li><a href="../backend/AdminPage.aspx">Trang quản trị</a></li>
        <% if (role == "1") { %><li><a href="Article.aspx">Bài viết</a></li><% } %>
        <% } %>
        <li><a href="ChangeAvatar.aspx">Đổi ảnh đại diện</a></li>
        <li><a href="ProcessLogin.aspx?action=logout">Đăng xuất</a></li>
    </ul>
<% } %>
</div>
