<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePas.aspx.cs" Inherits="UpdatePas" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        原 密 码：<asp:TextBox ID="txt_OldPws" runat="server" TextMode="Password"></asp:TextBox><br />
        新 密 码：<asp:TextBox ID="txt_NewPwsOne" runat="server" TextMode="Password"></asp:TextBox><br />
        确认密码：<asp:TextBox ID="txt_NewPwsTwo" runat="server" TextMode="Password"></asp:TextBox><br />
        <asp:Button ID="btn_updatePws" runat="server" Text="修改密码" OnClick="btn_updatePws_Click" />
    </form>
</body>
</html>
