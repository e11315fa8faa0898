<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="updataAccess.aspx.cs" Inherits="updataAccess" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        Access 数据（zip）：<asp:FileUpload ID="FileUploadAccess" runat="server" />
        <asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" />
    </form>
</body>
</html>
