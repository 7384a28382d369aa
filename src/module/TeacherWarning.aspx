<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="TeacherWarning.aspx.cs" Inherits="ralvenia.module.TeacherWarning" ValidateRequest="false" %>
<%@ Register Assembly="CKEditor.NET" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <form id="Form1" runat="server">
    <h3><asp:Label ID="Label6" runat="server" Text="Thông báo của lớp"></asp:Label> <%: _className %></h3>
    <p><asp:Label ID="Label1" runat="server" Text="Viết thông báo mới:"></asp:Label></p>
    <CKEditor:CKEditorControl ID="ckeWarning" runat="server"></CKEditor:CKEditorControl><br />
    <asp:Button ID="btnWarningSend" runat="server" Text="Gửi thông báo" OnClick="btnWarningSend_Click" />
    </form>
    <h4><asp:Label ID="Label27" runat="server" Text="Các thông báo đã gửi"></asp:Label><asp:Label ID="Label22" runat="server" Text=""></asp:Label></h4>
    <ul class="notice-list">
        <% if (_dt != null) foreach (System.Data.DataRow r in _dt.Rows) { %>
        <li><%: r["FullName"] %> (<%= _general.ConvertDateTimeToDayFirst(r["CreateDate"].ToString()) %>)
            <% if (r["TeacherID"].ToString() == Session["memberID"].ToString()) { %><a href="TeacherWarning.aspx?NoticeIDDelete=<%= r["NoticeID"] %>" onclick="return confirm('Xóa thông báo này?');">Xóa</a><% } %>
            <div class="notice-content"><%= r["NoticeContent"] %></div></li>
        <% } %>
    </ul>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="TeacherWarning.aspx?a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="TeacherWarning.aspx?page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="TeacherWarning.aspx?a=1">&raquo;</a><% } %>
    </div>
</asp:Content>
