<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Statistics.aspx.cs" Inherits="ALSAREL.Site.CS.Statistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>综合查询</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnValues" runat="server" />
        <ext:FormPanel ID="fpnlDetail" runat="server" Title="查询条件" />
        <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="fillJson(); App.direct.GetResultByFilter();" />
        <ext:Button ID="btnExcel" runat="server" Text="导出" Handler="fillJson(); App.direct.ToExcel();" />
        <ext:GridPanel ID="gplResult" runat="server" Title="查询结果">
            <ext:Store ID="StoreAll" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function fillJson() {
            var o = {};
            document.querySelectorAll('#fpnlDetail [name]').forEach(function (e) { if (!/_(value|text)$/.test(e.name)) o[e.name] = e.value; });
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
    </script>
</body>
</html>
