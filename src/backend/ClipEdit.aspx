<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ClipEdit.aspx.cs" Inherits="ralvenia.backend.ClipEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa clip</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <table>
            <tr><td>Clip hiện tại</td><td><% if (_dt != null && _dt.Rows.Count > 0) { %><a id="video" href="https://www.youtube.com/watch?v=<%: _dt.Rows[0]["VideoURL"] %>"><%: _dt.Rows[0]["VideoURL"] %></a><% } %></td></tr>
            <tr><td>Tên clip</td><td><asp:TextBox ID="txtTitleClip" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ YouTube mới</td><td><asp:TextBox ID="txtURLClip" runat="server" Width="400"></asp:TextBox> (để trống nếu giữ clip cũ)</td></tr>
            <tr><td>Mô tả</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td></td><td>
                <asp:Button ID="btnClipEdit" runat="server" Text="Cập nhật" OnClick="btnClipEdit_Click" />
                <asp:Button ID="btnRefresh" runat="server" Text="Làm lại" OnClick="btnRefresh_Click" />
                <a href="ClipList.aspx">Danh sách clip</a></td></tr>
        </table>
    </form>
</asp:Content>
