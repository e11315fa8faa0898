<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReportLisat.aspx.cs" Inherits="ReportLisat" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
</head>
<body>
    <form id="form1" runat="server">
        统计月：<%=dataTime%>
        <asp:TreeView ID="tvReportListKJ" runat="server"></asp:TreeView>
        <asp:TreeView ID="tvReportListGL" runat="server"></asp:TreeView>
        <asp:TreeView ID="tvReportListCX" runat="server"></asp:TreeView>
    </form>
</body>
</html>
