<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>医院集团月报 - 登录</title>
    <script type="text/javascript">
        //失去焦点时显示单位名称
        function showUnitName(txt) {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'Login.aspx?username=' + encodeURIComponent(txt.value), false);
            xhr.send();
            var name = xhr.responseText.split('<')[0];
            document.getElementById('unitName').innerHTML = name == 'err' ? '单位编号不存在' : name;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        单位编号：<asp:TextBox ID="tb_UserName" runat="server" onblur="showUnitName(this)"></asp:TextBox>
        <span id="unitName"></span><br />
        密　　码：<asp:TextBox ID="tb_PassWord" runat="server" TextMode="Password"></asp:TextBox><br />
        <asp:ImageButton ID="IBtnLogin" runat="server" AlternateText="登录" OnClick="IBtnLogin_Click" />
        <asp:ImageButton ID="IBtnReset" runat="server" AlternateText="重填" OnClick="IBtnReset_Click" />
        <asp:Button ID="btnBlur" runat="server" OnClick="btnBlur_Click" style="display: none" />
    </form>
</body>
</html>
