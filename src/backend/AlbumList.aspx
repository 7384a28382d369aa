<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="AlbumList.aspx.cs" Inherits="ralvenia.backend.AlbumList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách album</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="formddl" runat="server">
        Số album: <asp:DropDownList ID="ddlAmountRecord" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAmountRecord_SelectedIndexChanged"></asp:DropDownList>
        <a href="AlbumCreate.aspx">Tạo album mới</a>
    </form>
    <% if (_dt != null) { %>
    <table id="albums" border="1" cellpadding="3">
        <tr><th>Mã</th><th>Ảnh bìa</th><th>Tên album</th><th>Ngày tạo</th><th>Trạng thái</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dt.Rows) { bool shown = r["ProductStatusID"].ToString() == "0"; %>
        <tr id="album-<%= r["ProductID"] %>">
            <td><%= r["ProductID"] %></td>
            <td><img src="../images/album/album-<%= r["ProductID"] %>/<%: r["AlbumPhoto"] %>" alt="" width="80" /></td>
            <td><%: r["Title"] %><br /><%: r["Introduce"] %></td>
            <td><%: r["PostDate"] is DateTime ? ((DateTime)r["PostDate"]).ToString("dd/MM/yyyy") : r["PostDate"].ToString() %></td>
            <td class="status"><%= shown ? "Hiện" : "Ẩn" %></td>
            <td>
                <form method="post" action="AlbumEdit.aspx" style="display:inline">
                    <input type="hidden" name="hidProductID" value="<%= r["ProductID"] %>" /><input type="submit" value="Sửa" />
                </form>
                <form method="post" action="AlbumPhoto.aspx" style="display:inline">
                    <input type="hidden" name="hidProductID" value="<%= r["ProductID"] %>" /><input type="submit" value="Ảnh" />
                </form>
                <a href="AlbumPhotoUpload.aspx?AlbumID=<%= r["ProductID"] %>">Tải ảnh lên</a>
                <form method="post" action="AlbumList.aspx" style="display:inline">
                    <input type="hidden" name="hidProductID" value="<%= r["ProductID"] %>" /><input type="hidden" name="hidVisible" value="<%= shown ? "1" : "0" %>" />
                    <input type="submit" value="<%= shown ? "Ẩn" : "Hiện" %>" />
                </form>
                <form method="post" action="AlbumList.aspx" style="display:inline" onsubmit="return confirm('Xóa album này và mọi ảnh của nó?');">
                    <input type="hidden" name="hidProductIDDelete" value="<%= r["ProductID"] %>" /><input type="submit" value="Xóa" />
                </form>
            </td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
