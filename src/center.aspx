<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="center.aspx.cs" Inherits="center" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <style type="text/css">
        html, body { height: 100%; margin: 0; }
        .style4 { width: 12px; cursor: pointer; }
    </style>
    <script type="text/javascript">
        //隐藏、显示右栏
        function switchSysBarRight() {
            var right = document.getElementById('rightList');
            right.style.display = right.style.display == 'none' ? '' : 'none';
        }
    </script>
</head>
<body>
    <table style="width: 100%; height: 100%" cellpadding="0" cellspacing="0">
        <tr>
            <td width="177"><iframe name="leftFrame" src="ReportLisat.aspx" width="177" height="100%" frameborder="0"></iframe></td>
            <td><iframe name="contentIfr" id="contentIfr" src="Default.aspx" width="100%" height="100%" frameborder="0"></iframe></td>
            <%=isShowRight%>
        </tr>
    </table>
</body>
</html>
