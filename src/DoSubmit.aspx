<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DoSubmit.aspx.cs" Inherits="DoSubmit" %>
