<%@ Page Title="" Language="C#" MasterPageFile="~/backend/MasterEdit.master" AutoEventWireup="true" CodeBehind="AlbumPhotoUpload.aspx.cs" Inherits="ralvenia.backend.AlbumPhotoUpload" %>
<%@ Register Assembly="FlashUpload" Namespace="FlashUpload" TagPrefix="FlashUpload" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="AdminTitleContent" runat="server">Tải ảnh lên album</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <form id="form1" runat="server">
        <p>Chọn một hoặc nhiều ảnh:
            <FlashUpload:FlashUpload ID="flashUpload" runat="server" UploadPage="Upload.axd" OnUploadComplete="UploadComplete()" />
            <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">Xem ảnh của album</asp:LinkButton></p>
    </form>
</asp:Content>
