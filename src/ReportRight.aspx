<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReportRight.aspx.cs" Inherits="ReportRight" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:TreeView ID="tvUnit" runat="server" OnSelectedNodeChanged="tvUnit_SelectedNodeChanged"></asp:TreeView>
    </form>
</body>
</html>
