<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="KidHealInfoView.aspx.cs" Inherits="ralvenia.module.KidHealInfoView" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <% bool teacher = Session["role"].ToString() == "3"; %>
    <% if (_checkValidKid == "true") { %>
    <h3>Sức khỏe của bé <a href="KidDetails.aspx?KidID=<%: _kidID %>"><%: _dtrKid["KidLastName"] %> <%: _dtrKid["KidFirstName"] %></a></h3>
    <% } %>
    <form id="form1" runat="server">
    <% if (_checkValidKid == "true" && Session["role"].ToString() == "3") { %>
    <asp:Panel ID="Panel1" runat="server">
        <h4>Thêm thông tin sức khỏe</h4>
        <table>
            <tr><td>Cân nặng (kg)</td><td><asp:TextBox ID="txtKidWeight" runat="server"></asp:TextBox></td><td>Ghi chú</td><td><asp:TextBox ID="txtWeightNotice" runat="server"></asp:TextBox></td></tr>
            <tr><td>Chiều cao (cm)</td><td><asp:TextBox ID="txtKidHeight" runat="server"></asp:TextBox></td><td>Ghi chú</td><td><asp:TextBox ID="txtHeightNotice" runat="server"></asp:TextBox></td></tr>
            <tr><td>Kết luận</td><td colspan="3"><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" Rows="2" Columns="50"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Lưu" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Hủy" OnClick="btnCancel_Click" CausesValidation="false" />
    </asp:Panel>
    <% } %>
    </form>
    <% if (_checkValidKid == "true" && _dttKidHeal != null) { %>
    <table class="heal">
        <tr><th>Ngày</th><th>Cân nặng</th><th>Ghi chú</th><th>Chiều cao</th><th>Ghi chú</th><th>Kết luận</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dttKidHeal.Rows) { %>
        <tr><td><%= _general.ConvertDateToDayFirst(r["CreateDate"].ToString()) %></td><td><%: r["KidWeight"] %></td><td><%: r["WeightNotice"] %></td>
            <td><%: r["KidHeight"] %></td><td><%: r["HeightNotice"] %></td><td><%: r["Result"] %></td>
            <td><% if (teacher) { %><form method="post" action="KidHealInfoView.aspx?KidID=<%: _kidID %>"><input type="hidden" name="hidKidInformationID" value="<%= r["KidInformationID"] %>" /><input type="submit" value="Xóa" onclick="return confirm('Xóa thông tin này?');" /></form><% } %></td></tr>
        <% } %>
    </table>
    <div class="pager">
        <% if (_currentbarH > 1) { %><a href="KidHealInfoView.aspx?KidID=<%: _kidID %>&amp;aH=-1">&laquo;</a><% } %>
        <% for (int i = _beginPageH; i <= _endPageH; i++) { %>
        <a href="KidHealInfoView.aspx?KidID=<%: _kidID %>&amp;pageH=<%= i %>"<%= i == _pageflagH ? " class=\"current\"" : "" %>><%= i %></a>
        <% } %>
        <% if (_currentbarH < _totalBarsH) { %><a href="KidHealInfoView.aspx?KidID=<%: _kidID %>&amp;aH=1">&raquo;</a><% } %>
    </div>
    <% } else { %>
    <p class="notice">Không tìm thấy thông tin của bé.</p>
    <% } %>
</asp:Content>
