<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ClipList.aspx.cs" Inherits="ralvenia.backend.ClipList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách clip</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        Số clip: <asp:DropDownList ID="ddlAmountRecord" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAmountRecord_SelectedIndexChanged"></asp:DropDownList>
        <a href="ClipCreate.aspx">Thêm clip mới</a>
        <% if (_dt != null) { %>
        <table id="clips" border="1" cellpadding="3">
            <tr><th>Mã</th><th>Tên clip</th><th>YouTube</th><th>Ngày đăng</th><th>Trạng thái</th><th></th></tr>
            <% foreach (System.Data.DataRow r in _dt.Rows) { bool shown = r["ProductStatusID"].ToString() == "0"; %>
            <tr id="clip-<%= r["ProductID"] %>">
                <td><%= r["ProductID"] %></td>
                <td><%: r["Title"] %></td>
                <td><a href="https://www.youtube.com/watch?v=<%: r["VideoURL"] %>"><%: r["VideoURL"] %></a></td>
                <td><%: r["PostDate"] is DateTime ? ((DateTime)r["PostDate"]).ToString("dd/MM/yyyy") : r["PostDate"].ToString() %></td>
                <td class="status"><%= shown ? "Hiện" : "Ẩn" %></td>
                <td><% if (shown) { %><a href="ClipEdit.aspx?productID=<%= r["ProductID"] %>">Sửa</a> | <% } %>
                    <a href="ClipList.aspx?productID=<%= r["ProductID"] %>&amp;visible=<%= shown ? "1" : "0" %>"><%= shown ? "Ẩn" : "Hiện" %></a> |
                    <a href="ClipList.aspx?ProductIDDelete=<%= r["ProductID"] %>" onclick="return confirm('Xóa clip này?');">Xóa</a></td>
            </tr>
            <% } %>
        </table>
        <% } %>
    </form>
</asp:Content>
