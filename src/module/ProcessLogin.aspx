<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessLogin.aspx.cs" Inherits="ralvenia.module.ProcessLogin" %>
