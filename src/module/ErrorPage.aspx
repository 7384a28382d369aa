<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="ralvenia.module.ErrorPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Lỗi hệ thống</title>
</head>
<body>
    <h1>Lỗi hệ thống</h1>
    <p>Hệ thống đang gặp sự cố. Xin vui lòng thử lại sau.</p>
    <p><a href="Home.aspx">Về trang chủ</a></p>
</body>
</html>
