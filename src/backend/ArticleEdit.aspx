<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ArticleEdit.aspx.cs" Inherits="ralvenia.backend.ArticleEdit" ValidateRequest="false" %>
<%@ Register Assembly="CKEditor.NET" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa bài viết</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:HiddenField ID="hid_ArticleID" runat="server" />
        <table>
            <tr><td>Mã bài viết</td><td><asp:TextBox ID="txtProductID" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Loại bài viết</td><td><asp:DropDownList ID="ddlArticleType" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Tiêu đề</td><td><asp:TextBox ID="txtTitleName" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Giới thiệu</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td>Hình ảnh</td><td>
                <% if (_dt != null && _dt.Rows.Count > 0 && _dt.Rows[0]["Photo"].ToString() != "") { %>
                <img id="photo" src="../images/article/thumbnail/<%: _dt.Rows[0]["Photo"] %>" alt="" /><br />
                <% } %>
                <asp:FileUpload ID="fulPhoto" runat="server" /> (chọn hình mới để thay hình cũ)</td></tr>
            <tr><td>Nội dung</td><td><CKEditor:CKEditorControl ID="ckeContent" runat="server"></CKEditor:CKEditorControl></td></tr>
            <tr><td></td><td>
                <asp:Button ID="btnArticleUpdate" runat="server" Text="Cập nhật" OnClick="btnArticleUpdate_Click" />
                <asp:Button ID="btnRefresh" runat="server" Text="Làm lại" OnClick="btnRefresh_Click" />
                <a href="ArticleList.aspx">Danh sách bài viết</a></td></tr>
        </table>
    </form>
</asp:Content>
