<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="TeacherConversation.aspx.cs" Inherits="ralvenia.module.TeacherConversation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3><asp:Label ID="Label6" runat="server" Text="Câu hỏi của phụ huynh"></asp:Label></h3>
    <table class="conversation-list">
        <tr><th><asp:Label ID="Label1" runat="server" Text="Câu hỏi"></asp:Label></th><th><asp:Label ID="Label2" runat="server" Text="Phụ huynh"></asp:Label></th><th>Ngày</th></tr>
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { bool unread = r["IsReadClass"].ToString() != "True"; %>
        <tr<%= unread ? " class=\"unread\"" : "" %>><td><a href="ConversationDetails.aspx?ConversationID=<%= r["ConversationID"] %>"><%: r["Topic"] %></a><% if (unread) { %> <b>(chưa đọc)</b><% } %></td>
            <td><a href="ProfileInfo.aspx?MemberID=<%= r["OwnerID"] %>"><%: r["FullName"] %></a></td>
            <td><%= _general.ConvertDateTimeToDayFirst(r["CreateDate"].ToString()) %></td></tr>
        <% } %>
    </table>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="TeacherConversation.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="TeacherConversation.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="TeacherConversation.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
