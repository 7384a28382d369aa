<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidEdit.aspx.cs" Inherits="ralvenia.backend.KidEdit" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Sửa thông tin bé</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidClassID" runat="server" />
        <asp:HiddenField ID="hidClassName" runat="server" />
        <asp:HiddenField ID="hidParentID" runat="server" />
        <asp:HiddenField ID="hidImageKid" runat="server" />
        <p><% if (_namePage == "ClassDetails") { %>
            <a href="ClassDetails.aspx?hidClassID=<%: Server.UrlEncode(hidClassID.Value) %>&amp;hidClassName=<%: Server.UrlEncode(hidClassName.Value) %>">&laquo; Quay lại lớp <%: hidClassName.Value %></a>
            <% } else if (_namePage == "ParentEdit") { %>
            <a href="ParentEdit.aspx?hidParentID=<%: Server.UrlEncode(hidParentID.Value) %>">&laquo; Quay lại phụ huynh</a>
            <% } else { %><a href="KidList.aspx">&laquo; Quay lại danh sách bé</a><% } %>
            <% if (_kidFullName != "") { %> | <a href="KidWall.aspx?KidID=<%: Server.UrlEncode(_kidID) %>&amp;KidFullName=<%: Server.UrlEncode(_kidFullName) %>&amp;hidNamePage=<%: Server.UrlEncode(_namePage) %>&amp;hidClassID=<%: Server.UrlEncode(hidClassID.Value) %>&amp;hidClassName=<%: Server.UrlEncode(hidClassName.Value) %>&amp;hidParentID=<%: Server.UrlEncode(hidParentID.Value) %>">Tường của bé <%: _kidFullName %></a><% } %></p>
        <p><asp:Label ID="lblNoticeKidEdit" runat="server" Visible="false" CssClass="notice"></asp:Label></p>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Image ID="imgKid" runat="server" Width="128" AlternateText="" /><br />
            Đổi hình của bé: <asp:FileUpload ID="fulKidAvatar" runat="server" />
        </asp:Panel>
        <table>
            <tr><td>Họ và tên lót</td><td><asp:TextBox ID="txtKidLastName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Tên</td><td><asp:TextBox ID="txtKidFirstName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Lớp</td><td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Vị trí lớp</td><td><asp:TextBox ID="txtClassPosition" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Phụ huynh</td><td><asp:TextBox ID="txtKidGuadianFullName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlKidSex" runat="server">
                <asp:ListItem Value="1">Nam</asp:ListItem>
                <asp:ListItem Value="0">Nữ</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>Ngày sinh (dd/MM/yyyy)</td><td><asp:TextBox ID="txtKidBirthday" runat="server"></asp:TextBox></td></tr>
            <tr><td>Họ tên cha</td><td><asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Họ tên mẹ</td><td><asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Còn học ở trường</td><td><asp:DropDownList ID="ddlKidVisible" runat="server">
                <asp:ListItem Value="true">Còn học</asp:ListItem>
                <asp:ListItem Value="false">Đã nghỉ</asp:ListItem>
            </asp:DropDownList></td></tr>
        </table>
        <asp:Button ID="btnKidEdit" runat="server" Text="Lưu" OnClick="btnKidEdit_Click" />
        <asp:Button ID="btnCancle" runat="server" Text="Hủy" OnClick="btnCancle_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Xóa bé" OnClick="btnDelete_Click" OnClientClick="return confirm('Xóa bé này?');" />
    </form>
</asp:Content>
