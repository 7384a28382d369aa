<%@ Page Title="" Language="C#" MasterPageFile="~/module/Fontend.Master" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="ralvenia.module.Contact" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <form id="form1" runat="server">
        <h3>Liên hệ</h3>
        <p><b><asp:Label ID="lblShoolName" runat="server"></asp:Label></b><br />
            Địa chỉ: <asp:Label ID="lblAddress" runat="server"></asp:Label><br />
            Điện thoại: <asp:Label ID="lblPhone" runat="server"></asp:Label> - Fax: <asp:Label ID="lblFax" runat="server"></asp:Label><br />
            Email: <asp:Label ID="lblEmail" runat="server"></asp:Label> - Website: <asp:Label ID="lblWebsite" runat="server"></asp:Label></p>
        <h4>Gửi thư cho nhà trường</h4>
        <asp:Panel ID="Panel1" runat="server" DefaultButton="btnSendFeebback">
            Họ và tên: <asp:TextBox ID="txtFullName" runat="server" MaxLength="100"></asp:TextBox><br />
            Email: <asp:TextBox ID="txtEmail" runat="server" MaxLength="100"></asp:TextBox><br />
            Điện thoại: <asp:TextBox ID="txtPhone" runat="server" MaxLength="50"></asp:TextBox><br />
            Nội dung:<br /><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox><br />
            Mã xác nhận: <asp:Image ID="imgCaptcha" runat="server" AlternateText="Mã xác nhận" />
            <asp:ImageButton ID="imbReload" runat="server" AlternateText="Đổi mã khác" CausesValidation="false" OnClick="imbReload_Click" /><br />
            Nhập mã: <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="4" autocomplete="off"></asp:TextBox><br />
            <asp:Button ID="btnSendFeebback" runat="server" Text="Gửi" OnClick="btnSendFeebback_Click" />
        </asp:Panel>
    </form>
</asp:Content>
