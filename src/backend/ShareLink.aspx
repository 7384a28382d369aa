<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ShareLink.aspx.cs" Inherits="ralvenia.backend.ShareLink" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Liên kết website</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        Tên website: <asp:TextBox ID="txtCompanyName" runat="server"></asp:TextBox>
        Địa chỉ: <asp:TextBox ID="txtLinkWebsite" runat="server"></asp:TextBox>
        <asp:Button ID="btnShareLinkCreate" runat="server" Text="Thêm" OnClick="btnShareLinkCreate_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
    </form>
    <table id="links" border="1" cellpadding="3">
        <tr><th>Tên website</th><th>Địa chỉ</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dttShareLink.Rows) { string web = r["LinkWeb"].ToString(); %>
        <tr id="link-<%= r["ShareLinkID"] %>">
            <td><%: r["LinkName"] %></td>
            <td><a href="<%: web.Contains("://") ? web : "http://" + web %>"><%: web %></a></td>
            <td><form method="post" action="ShareLink.aspx" onsubmit="return confirm('Xóa liên kết này?');">
                <input type="hidden" name="hidShareLinkID" value="<%= r["ShareLinkID"] %>" /><input type="submit" value="Xóa" />
            </form></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
