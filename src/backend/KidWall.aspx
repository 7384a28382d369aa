<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidWall.aspx.cs" Inherits="ralvenia.backend.KidWall" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Tường của bé <%: Request.QueryString["KidFullName"] %></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form2" runat="server">
        <asp:HiddenField ID="hidKidWallID" runat="server" />
        <asp:HiddenField ID="hidNamePage" runat="server" />
        <asp:HiddenField ID="hidKidID" runat="server" />
        <asp:HiddenField ID="hidKidFullName" runat="server" />
        <asp:HiddenField ID="hidClassID" runat="server" />
        <asp:HiddenField ID="hidClassName" runat="server" />
        <asp:HiddenField ID="hidParentID" runat="server" />
        <p><% if (hidNamePage.Value == "ClassDetails") { %>
            <a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(hidClassID.Value) %>&amp;hidClassName=<%: Server.UrlEncode(hidClassName.Value) %>">&laquo; Quay lại lớp <%: hidClassName.Value %></a>
            <% } else if (hidNamePage.Value == "ParentEdit") { %>
            <a href="ParentEdit.aspx?hidParentID=<%: Server.UrlEncode(hidParentID.Value) %>">&laquo; Quay lại phụ huynh</a>
            <% } else { %><a href="KidList.aspx">&laquo; Quay lại danh sách bé</a><% } %></p>
        <asp:Panel ID="Panel2" runat="server">
            <%= hidKidWallID.Value == "" ? "Ghi chú mới:" : "Sửa ghi chú:" %><br />
            <asp:TextBox ID="txtWall" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox><br />
            <asp:Button ID="btnWallSave" runat="server" Text="Lưu" OnClick="btnWallSave_Click" />
            <asp:Button ID="btnWallCreate" runat="server" Text="Ghi chú mới" OnClick="btnWallCreate_Click" />
        </asp:Panel>
    </form>
    <% if (_dttKidWall != null) { %>
    <table border="1">
        <tr><th>Ngày</th><th>Người viết</th><th>Nội dung</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dttKidWall.Rows) { %>
        <tr>
            <td><%: string.Format("{0:dd/MM/yyyy HH:mm}", r["CreateDate"]) %></td>
            <td><%: r["FullName"] %></td>
            <td><%: r["Content"] %></td>
            <td><form method="post"><input type="hidden" name="hidEditKidWallID" value="<%= r["KidWallID"] %>" /><input type="submit" value="Sửa" /></form>
                <form method="post" onsubmit="return confirm('Xóa ghi chú này?');"><input type="hidden" name="hidKidWallID" value="<%= r["KidWallID"] %>" /><input type="submit" value="Xóa" /></form></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
