<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassList.aspx.cs" Inherits="ralvenia.backend.ClassList" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Danh sách lớp</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        Khối: <asp:DropDownList ID="ddlClassCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassCategory_SelectedIndexChanged"></asp:DropDownList>
        <a href="ClassCreate.aspx">Thêm lớp</a>
    </form>
    <% if (_dtClass != null) { %>
    <table border="1">
        <tr><th>Tên lớp</th><th>Vị trí</th><th></th></tr>
        <% foreach (System.Data.DataRow r in _dtClass.Rows) {
               string q = "hidClassID=" + r["ClassID"] + "&hidClassName=" + Server.UrlEncode(r["ClassName"].ToString()); %>
        <tr>
            <td><a href="ClassDetails.aspx?<%: q %>"><%: r["ClassName"] %></a></td>
            <td><%: r["ClassPosition"] %></td>
            <td><a href="ClassEdit.aspx?hidClassID=<%= r["ClassID"] %>">Sửa</a> |
                <a href="ClassKidAdd.aspx?<%: q %>" target="_blank">Thêm bé vào lớp</a> |
                <a href="ClassKidDisable.aspx?<%: q %>" target="_blank">Bé nghỉ học</a> |
                <a href="nhatkylophoc.aspx?<%: q %>">Nhật ký lớp</a></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
