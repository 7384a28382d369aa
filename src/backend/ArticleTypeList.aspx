<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ArticleTypeList.aspx.cs" Inherits="ralvenia.backend.ArticleTypeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Loại bài viết</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <h3>Tạo loại bài viết</h3>
        Tên: <asp:TextBox ID="txtArticleTypeName" runat="server"></asp:TextBox>
        thuộc mục: <asp:DropDownList ID="ddlArticleTypeSuperior" runat="server"></asp:DropDownList>
        <asp:Button ID="btArticleTypeCreate" runat="server" Text="Tạo" OnClick="btArticleTypeCreate_Click" />
        <h3>Sửa loại bài viết</h3>
        Loại: <asp:DropDownList ID="ddlArticleTypeSub" runat="server"></asp:DropDownList>
        tên mới (để trống nếu giữ tên): <asp:TextBox ID="txtArticleTypeNameUpdate" runat="server"></asp:TextBox>
        thuộc mục: <asp:DropDownList ID="ddlArticleTypeSuperior2" runat="server"></asp:DropDownList>
        <asp:Button ID="txtArticleTypeUpdate" runat="server" Text="Cập nhật" OnClick="txtArticleTypeUpdate_Click" />
    </form>
    <% if (_dt != null) { %>
    <table id="types" border="1" cellpadding="3">
        <tr><th>Mã</th><th>Tên</th><th>Thuộc mục</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dt.Rows) {
               System.Data.DataRow[] sup = _dt.Select("ArticleTypeID = " + r["Superior"]); %>
        <tr id="type-<%= r["ArticleTypeID"] %>">
            <td><%= r["ArticleTypeID"] %></td>
            <td><%: r["ArticleTypeName"] %></td>
            <td><%: sup.Length > 0 ? sup[0]["ArticleTypeName"] : "" %></td>
            <td><% if (Convert.ToInt32(r["ArticleTypeID"]) > 5) { %>
                <form method="post" action="ArticleTypeList.aspx" onsubmit="return confirm('Xóa loại bài viết này?');">
                    <input type="hidden" name="ArticleIDDelete" value="<%= r["ArticleTypeID"] %>" /><input type="submit" value="Xóa" />
                </form>
            <% } %></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
