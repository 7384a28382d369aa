<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ParentList.aspx.cs" Inherits="ralvenia.backend.ParentList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách phụ huynh</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server" action="ParentList.aspx">
        <table>
            <tr><td><asp:Label ID="Label3" runat="server" Text="Họ tên"></asp:Label></td><td><asp:TextBox ID="txtFullName" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="Label4" runat="server" Text="Tên đăng nhập"></asp:Label></td><td><asp:TextBox ID="txtMemberName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="Label7" runat="server" Text="Email"></asp:Label></td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="Label8" runat="server" Text="Điện thoại"></asp:Label></td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="Label9" runat="server" Text="Tên bé"></asp:Label></td><td><asp:TextBox ID="txtKid" runat="server"></asp:TextBox></td>
                <td></td><td><asp:Button ID="btnSearch" runat="server" Text="Tìm" OnClick="btnSearch_Click" /></td></tr>
        </table>
    </form>
    <% if (_dt != null) { %>
    <p>Có <%= _totalParentNumber %> phụ huynh.</p>
    <table border="1">
        <tr><th></th><th>Họ tên</th><th>Tên đăng nhập</th><th>Email</th><th>Điện thoại</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dt.Rows) { %>
        <tr>
            <td><img src="../images/avatar/teacher_parents/<%: r["Avatar"].ToString() == "" ? "icon-avatar.png" : r["Avatar"].ToString() %>" alt="" width="48" /></td>
            <td><a href="ParentEdit.aspx?hidParentID=<%= r["MemberID"] %>"><%: r["FullName"] %></a></td>
            <td><%: r["MemberName"] %></td>
            <td><%: r["Email"] %></td>
            <td><%: r["Phone"] %></td>
            <td><a href="KidCreate.aspx?hidParentID=<%= r["MemberID"] %>&amp;hidParentName=<%: Server.UrlEncode(r["FullName"].ToString()) %>">Thêm bé</a></td>
        </tr>
        <% } %>
    </table>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="ParentList.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="ParentList.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="ParentList.aspx?a=1">&raquo;</a><% } %>
    </div>
    <% } %>
</asp:Content>
