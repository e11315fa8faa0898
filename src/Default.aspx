<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <script type="text/javascript">
        //提交前把表格中填写的单元格放进 txtRes：单元格,值 之间用 ⊥ 隔开
        function getRes() {
            var sheet = document.getElementById('Spreadsheet').ActiveSheet, res = [];
            for (var r = 1; r <= 40; r++) {
                for (var c = 1; c <= 12; c++) {
                    var cell = sheet.Cells(r, c);
                    if (cell.Value !== '' && !cell.Locked) {
                        res.push(String.fromCharCode(64 + c) + r + ',' + cell.Value);
                    }
                }
            }
            document.getElementById('txtRes').value = res.join('⊥');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        统计月：<asp:DropDownList ID="SelectData" runat="server"></asp:DropDownList>
        <asp:Button ID="btnOpen" runat="server" Text="查询" OnClick="btnOpen_Click" />
        <asp:Button ID="btnCal" runat="server" Text="计算" OnClick="btnCal_Click" />
        <asp:Button ID="btnAddData" runat="server" Text="提交" OnClientClick="getRes();" OnClick="btnAddData_Click" />
        <asp:TextBox ID="txtAddDate" runat="server" Width="60"></asp:TextBox>
        <asp:Button ID="btnAddDate" runat="server" Text="添加日期" OnClick="btnAddDate_Click" /><br />
        <asp:FileUpload ID="FileUploadExcel" runat="server" />
        起始位置：<asp:TextBox ID="txtstartIndex" runat="server" Width="40"></asp:TextBox>
        <asp:Button ID="btnUpSubmit" runat="server" Text="Excel上传" OnClick="btnUpload_Click" />
        <asp:Button ID="btnTextUpSubmit" runat="server" Text="文本上传" OnClick="btnTextUpSubmit_Click" />
        <asp:Label ID="lbCXTJ" runat="server"></asp:Label>
        <asp:TextBox ID="txt_CXTY" runat="server"></asp:TextBox>
        <asp:Button ID="btnSelectCXTY" runat="server" Text="选择" OnClientClick="window.open('SelectItem.aspx');return false;" />
        <asp:TextBox ID="txtRes" runat="server" style="display: none"></asp:TextBox>
    </form>
    <object id="Spreadsheet" classid="clsid:0002E559-0000-0000-C000-000000000046" width="100%">
        <param name="XMLURL" value="<%=fileName%>" />
    </object>
    <script type="text/javascript" src="stubs/owc.js"></script>
    <script type="text/javascript"><%=noDataCell%><%=ConfirmContent%></script>
</body>
</html>
