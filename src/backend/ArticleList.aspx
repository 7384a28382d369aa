<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ArticleList.aspx.cs" Inherits="ralvenia.backend.ArticleList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách bài viết</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        Loại bài viết: <asp:DropDownList ID="ddlArticleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArticleType_SelectedIndexChanged"></asp:DropDownList>
        Số bài: <asp:DropDownList ID="ddlAmountRecord" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAmountRecord_SelectedIndexChanged"></asp:DropDownList>
        <a href="ArticleCreate.aspx">Viết bài mới</a>
    </form>
    <% if (_dt != null) { %>
    <table id="articles" border="1" cellpadding="3">
        <tr><th>Mã</th><th>Tiêu đề</th><th>Loại</th><th>Ngày đăng</th><th>Người đăng</th><th>Trạng thái</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dt.Rows) { bool shown = r["ProductStatusID"].ToString() == "0"; %>
        <tr id="article-<%= r["ProductID"] %>">
            <td><%= r["ProductID"] %></td>
            <td><%: r["Title"] %></td>
            <td><%: r["ArticleTypeName"] %></td>
            <td><%: r["PostDate"] is DateTime ? ((DateTime)r["PostDate"]).ToString("dd/MM/yyyy") : r["PostDate"].ToString() %></td>
            <td><%: r["PostUser"] %></td>
            <td class="status"><%= shown ? "Hiện" : "Ẩn" %></td>
            <td>
                <form method="post" action="ArticleEdit.aspx" style="display:inline">
                    <input type="hidden" name="hidProductID" value="<%= r["ProductID"] %>" /><input type="submit" value="Sửa" />
                </form>
                <form method="post" action="ArticleList.aspx" style="display:inline">
                    <input type="hidden" name="hidProductID" value="<%= r["ProductID"] %>" /><input type="hidden" name="hidVisible" value="<%= shown ? "1" : "0" %>" />
                    <input type="submit" value="<%= shown ? "Ẩn" : "Hiện" %>" />
                </form>
                <form method="post" action="ArticleList.aspx" style="display:inline" onsubmit="return confirm('Xóa bài viết này?');">
                    <input type="hidden" name="hidProductIDDelete" value="<%= r["ProductID"] %>" /><input type="hidden" name="hidPhotoDelete" value="<%: r["Photo"] %>" />
                    <input type="submit" value="Xóa" />
                </form>
            </td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
