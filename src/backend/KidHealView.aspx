<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidHealView.aspx.cs" Inherits="ralvenia.backend.KidHealView" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Sức khỏe của bé</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% System.Data.DataTable kids = _kid.GetClassKids(Session["classID"].ToString()); %>
    <h3>Các bé của lớp</h3>
    <ul>
        <% foreach (System.Data.DataRow k in kids.Rows) { %>
        <li><a href="KidHealView.aspx?KidID=<%= k["KidID"] %>"><%: k["FullName"] %></a></li>
        <% } %>
    </ul>
    <% if (_kidID != null) {
           if (!_checkValidKid || _dtrKid == null) { %>
    <p class="notice">Bé này không thuộc lớp của bạn.</p>
    <% } else { %>
    <h3>Bé <%: _dtrKid["KidLastName"] %> <%: _dtrKid["KidFirstName"] %></h3>
    <p><a href="KidHealCreate.aspx?KidID=<%: Server.UrlEncode(_kidID) %>">Ghi kết quả khám sức khỏe</a></p>
    <table border="1">
        <tr><th>Ngày</th><th>Cân nặng (kg)</th><th>Ghi chú cân nặng</th><th>Chiều cao (cm)</th><th>Ghi chú chiều cao</th><th>Kết luận</th></tr>
        <% if (_dtKidHealHistory != null) foreach (System.Data.DataRow r in _dtKidHealHistory.Rows) { %>
        <tr>
            <td><%: string.Format("{0:dd/MM/yyyy}", r["CreateDate"]) %></td>
            <td><%: r["KidWeight"] %></td>
            <td><%: r["WeightNotice"] %></td>
            <td><%: r["KidHeight"] %></td>
            <td><%: r["HeightNotice"] %></td>
            <td><%: r["Result"] %></td>
        </tr>
        <% } %>
    </table>
    <div class="pager">
        <% if (_currentbar > 1) { %><a href="KidHealView.aspx?KidID=<%: Server.UrlEncode(_kidID) %>&amp;a=-1">&laquo;</a><% } %>
        <% for (int i = _beginPage; i <= _endPage; i++) { %>
        <a href="KidHealView.aspx?KidID=<%: Server.UrlEncode(_kidID) %>&amp;page=<%= i %>"<%= i == _pageflag ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbar < _totalBars) { %><a href="KidHealView.aspx?KidID=<%: Server.UrlEncode(_kidID) %>&amp;a=1">&raquo;</a><% } %>
    </div>
    <% } } %>
</asp:Content>
