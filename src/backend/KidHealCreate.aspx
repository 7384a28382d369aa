<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KidHealCreate.aspx.cs" Inherits="ralvenia.backend.KidHealCreate" MasterPageFile="~/backend/MasterEdit.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AdminTitleContent" runat="server">Ghi kết quả khám sức khỏe</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="KidHealView.aspx?KidID=<%: Server.UrlEncode(_kidID ?? "") %>">&laquo; Xem lịch sử sức khỏe</a></p>
    <p>Phụ huynh: <b><%: _kidName %></b></p>
    <form method="post">
        <table>
            <tr><td>Cân nặng (kg)</td><td><input type="text" name="hidKidWeight" /></td></tr>
            <tr><td>Ghi chú cân nặng</td><td><input type="text" name="hidWeightNotice" /></td></tr>
            <tr><td>Chiều cao (cm)</td><td><input type="text" name="hidKidHeight" /></td></tr>
            <tr><td>Ghi chú chiều cao</td><td><input type="text" name="hidHeightNotice" /></td></tr>
            <tr><td>Kết luận</td><td><textarea name="hidResult" rows="3" cols="50"></textarea></td></tr>
        </table>
        <input type="submit" value="Lưu" />
    </form>
</asp:Content>
