<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="ConversationDetails.aspx.cs" Inherits="ralvenia.module.ConversationDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% if (_dtrConversation != null) { string back = Session["role"].ToString() == "3" ? "TeacherConversation.aspx" : "ParentConversation.aspx"; %>
    <p><a href="<%= back %>">Danh sách câu hỏi</a></p>
    <div class="conversation">
        <h3><%: _dtrConversation["Topic"] %></h3>
        <p><a href="ProfileInfo.aspx?MemberID=<%= _dtrConversation["OwnerID"] %>"><%: _dtrConversation["FullName"] %></a> - Lớp <%: _dtrConversation["ClassName"] %>
            (<%= _general.ConvertDateTimeToDayFirst(_dtrConversation["CreateDate"].ToString()) %>)</p>
    </div>
    <ul class="message-list">
        <% if (_dtMessage != null) foreach (System.Data.DataRow r in _dtMessage.Rows) { %>
        <li><a href="ProfileInfo.aspx?MemberID=<%= r["MemberIDSend"] %>"><%: r["FullName"] %></a> (<%= _general.ConvertDateTimeToDayFirst(r["SendDate"].ToString()) %>)
            <div class="message-content"><%: r["MessageContent"] %></div>
            <% if (r["MemberIDSend"].ToString() == Session["memberID"].ToString()) { %>
            <a href="#" onclick="showhide('edit-<%= r["MessageID"] %>'); return false;">Sửa</a>
            <form id="edit-<%= r["MessageID"] %>" style="display:none" method="post" action="ConversationDetails.aspx?ConversationID=<%: _conversationID %>&amp;page=<%= _pageflag %>">
                <input type="hidden" name="hidMessageID" value="<%= r["MessageID"] %>" />
                <textarea name="txtNewMessage" rows="3" cols="60"><%: r["MessageContent"] %></textarea>
                <input type="submit" value="Lưu" />
            </form>
            <% } %>
        </li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="ConversationDetails.aspx?ConversationID=<%: _conversationID %>&amp;a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="ConversationDetails.aspx?ConversationID=<%: _conversationID %>&amp;page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="ConversationDetails.aspx?ConversationID=<%: _conversationID %>&amp;a=1">&raquo;</a><% } %>
    </div>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox><br />
        <asp:Button ID="btnMessageSend" runat="server" Text="Trả lời" OnClick="btnMessageSend_Click" />
    </form>
    <% } %>
</asp:Content>
