<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="top.aspx.cs" Inherits="top" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
</head>
<body style="margin: 4px">
    <form id="form1" runat="server">
        医院集团月报 <%=dataTime%>
        <asp:Button ID="btn_lastMonth" runat="server" Text="上月" OnClick="btn_lastMonth_Click" />
        <asp:Button ID="btn_nextMonth" runat="server" Text="下月" OnClick="btn_nextMonth_Click" />
        <a href="updataAccess.aspx" target="contentIfr">上传数据</a>
        <asp:ImageButton ID="ImageBtn_userInfo" runat="server" AlternateText="用户信息" OnClick="ImageBtn_userInfo_Click" />
        <asp:ImageButton ID="ImageBtn_Exit" runat="server" AlternateText="退出" OnClick="ImageBtn_Exit_Click" />
    </form>
</body>
</html>
