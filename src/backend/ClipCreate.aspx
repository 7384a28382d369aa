<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="ClipCreate.aspx.cs" Inherits="ralvenia.backend.ClipCreate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Thêm clip</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <table>
            <tr><td>Tên clip</td><td><asp:TextBox ID="txtTitleClip" runat="server" Width="400"></asp:TextBox></td></tr>
            <tr><td>Địa chỉ YouTube</td><td><asp:TextBox ID="txtURLClip" runat="server" Width="400"></asp:TextBox> (dạng https://www.youtube.com/watch?v=...)</td></tr>
            <tr><td>Mô tả</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Width="400"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="btnClipCreate" runat="server" Text="Thêm clip" OnClick="btnClipCreate_Click" />
                <a href="ClipList.aspx">Danh sách clip</a></td></tr>
        </table>
    </form>
</asp:Content>
