<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrintRKD.aspx.cs" Inherits="ALSAREL.Site.WIS.PrintRKD" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>入库单打印</title><script src="wis.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnl2" runat="server" Title="生产入库单（选择后打印，按 Ctrl 多选）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfstart" runat="server" FieldLabel="入库日期从" />
                <ext:DateField ID="dfend" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="reload('store')" />
                <ext:Button runat="server" Text="打印入库单" Handler="doPrint()" />
                <ext:Button runat="server" Text="打印工单入库明细" Handler="doPrintPg()" />
            </ext:Toolbar>
            <ext:Store ID="store" runat="server" OnReadData="initstore">
                <ext:Model ID="Model1" runat="server" IDProperty="rk_id" />
                <ext:ModelField runat="server" Name="rk_id" />
                <ext:ModelField runat="server" Name="rkcode" />
                <ext:ModelField runat="server" Name="createtime" />
                <ext:ModelField runat="server" Name="create_name" />
                <ext:ModelField runat="server" Name="status" />
                <ext:ModelField runat="server" Name="note" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="rkcode" Text="入库单号" />
            <ext:Column runat="server" DataIndex="createtime" Text="入库时间" />
            <ext:Column runat="server" DataIndex="create_name" Text="开单人" />
            <ext:Column runat="server" DataIndex="status" Text="状态（1 已确认）" />
            <ext:Column runat="server" DataIndex="note" Text="备注" />
        </ext:GridPanel>
    </form>
    <script>
        function doPrint() { var r = selectedRecord('gpnl2'); if (r) location.href = 'PrintRKD1.aspx?rkcode=' + encodeURIComponent(r.rkcode); }
        // 一张单：type=1；多张：单号以 | 分隔
        function doPrintPg() {
            var r = selectedRecords('gpnl2');
            if (!r.length) { alert('请选择入库单'); return; }
            location.href = 'ProductionRkPrint.aspx?type=' + (r.length == 1 ? 1 : 2) + '&rk_code=' + encodeURIComponent(r.map(function (x) { return x.rkcode; }).join('|'));
        }
    </script>
</body>
</html>
