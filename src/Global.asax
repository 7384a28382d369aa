<%@ Application Codebehind="Global.asax.cs" Inherits="ralvenia.Global" Language="C#" %>
