<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ParentConversation.aspx.cs" Inherits="ralvenia.module.ParentConversation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <form id="form1" runat="server">
    <h3><asp:Label ID="Label6" runat="server" Text="Hỏi giáo viên"></asp:Label></h3>
    <p><asp:Label ID="Label1" runat="server" Text="Lớp:"></asp:Label> <asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></p>
    <p><asp:Label ID="Label2" runat="server" Text="Câu hỏi:"></asp:Label><br />
        <asp:TextBox ID="txtConversation" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></p>
    <asp:Button ID="btnConversationSend" runat="server" Text="Gửi câu hỏi" OnClick="btnConversationSend_Click" />
    </form>
    <h4>Các câu hỏi của tôi</h4>
    <table class="conversation-list">
        <tr><th>Câu hỏi</th><th>Lớp</th><th>Ngày</th></tr>
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { bool unread = r["IsReadOwner"].ToString() != "True"; %>
        <tr<%= unread ? " class=\"unread\"" : "" %>><td><a href="ConversationDetails.aspx?ConversationID=<%= r["ConversationID"] %>"><%: r["Topic"] %></a><% if (unread) { %> <b>(có trả lời mới)</b><% } %></td>
            <td><%: r["ClassName"] %></td>
            <td><%= _general.ConvertDateTimeToDayFirst(r["CreateDate"].ToString()) %></td></tr>
        <% } %>
    </table>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="ParentConversation.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="ParentConversation.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="ParentConversation.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
