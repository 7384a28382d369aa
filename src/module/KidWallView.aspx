<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="KidWallView.aspx.cs" Inherits="ralvenia.module.KidWallView" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% if (_dtrKid != null && _dtWall != null) { bool teacher = Session["role"].ToString() == "3"; %>
    <h3>Nhật ký của bé <a href="KidDetails.aspx?KidID=<%: _kidID %>"><%: _dtrKid["KidLastName"] %> <%: _dtrKid["KidFirstName"] %></a></h3>
    <% if (teacher) { %>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel2" runat="server">
            <asp:TextBox ID="txtWall" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox><br />
            <asp:Button ID="btnWallSend" runat="server" Text="Gửi" OnClick="btnWallSend_Click" />
        </asp:Panel>
    </form>
    <% } %>
    <ul class="wall">
        <% foreach (System.Data.DataRow r in _dtWall.Rows) { %>
        <li><a href="ProfileInfo.aspx?MemberID=<%= r["TeacherID"] %>"><%: r["FullName"] %></a> (<%= _general.ConvertDateTimeToDayFirst(r["CreateDate"].ToString()) %>)
            <div class="wall-content"><%: r["Content"] %></div>
            <% if (teacher && r["TeacherID"].ToString() == Session["memberID"].ToString()) { %>
            <form method="post" action="KidWallView.aspx?KidID=<%: _kidID %>"><input type="hidden" name="hidWallIDDelete" value="<%= r["KidWallID"] %>" /><input type="submit" value="Xóa" onclick="return confirm('Xóa bài này?');" /></form>
            <% } %>
        </li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="KidWallView.aspx?KidID=<%: _kidID %>&amp;a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="KidWallView.aspx?KidID=<%: _kidID %>&amp;page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="KidWallView.aspx?KidID=<%: _kidID %>&amp;a=1">&raquo;</a><% } %>
    </div>
    <% } else { %>
    <p class="notice">Không tìm thấy thông tin của bé.</p>
    <% } %>
</asp:Content>
