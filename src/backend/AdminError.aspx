<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdminError.aspx.cs" Inherits="ralvenia.backend.AdminError" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Lỗi</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% if (Request.QueryString["lblNotice"] == "noparent") { %>
    <p class="notice">Chưa chọn phụ huynh. Hãy chọn một phụ huynh trong <a href="ParentList.aspx">danh sách phụ huynh</a> rồi thêm bé cho phụ huynh đó.</p>
    <% } else { %>
    <p class="notice"><asp:Label ID="lblNotice" runat="server" Text="Có lỗi hệ thống hoặc bạn không có quyền thực hiện thao tác này. Xin vui lòng thử lại."></asp:Label></p>
    <% } %>
</asp:Content>
