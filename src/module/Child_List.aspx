<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="Child_List.aspx.cs" Inherits="ralvenia.module.TeacherKidList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>Danh sách trẻ của lớp</h3>
    <ul class="kid-list">
        <% if (_dttKid != null) foreach (System.Data.DataRow r in _dttKid.Rows) { %>
        <li><img src="../images/avatar/kid/<%: r["KidAvatar"].ToString() == "" ? "icon-avatar-kid.png" : r["KidAvatar"].ToString() %>" alt="" width="64" />
            <a href="KidDetails.aspx?KidID=<%= r["KidID"] %>"><%: r["KidLastName"] %> <%: r["KidFirstName"] %></a>
            - <a href="KidWallView.aspx?KidID=<%= r["KidID"] %>">Nhật ký</a>
            - <a href="KidHealInfoView.aspx?KidID=<%= r["KidID"] %>">Sức khỏe</a></li>
        <% } %>
    </ul>
</asp:Content>
