<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>医院集团月报</title>
</head>
<frameset rows="40,*" frameborder="0">
    <frame name="topFrame" src="top.aspx" scrolling="no" />
    <frame name="mainFrame" src="center.aspx" />
</frameset>
</html>
