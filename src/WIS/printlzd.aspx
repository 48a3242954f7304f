<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="printlzd.aspx.cs" Inherits="ALSAREL.Site.WIS.Printlzd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>流转单打印</title><script src="wis.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnl2" runat="server" Title="流转单（选择批次后打印）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfstart" runat="server" FieldLabel="派工日期从" />
                <ext:DateField ID="dfend" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="reload('store')" />
                <ext:Button runat="server" Text="打印流转单" Handler="doPrint()" />
            </ext:Toolbar>
            <ext:Store ID="store" runat="server" OnReadData="initstore">
                <ext:Model ID="Model1" runat="server" IDProperty="batch_code" />
                <ext:ModelField runat="server" Name="pplan_id" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="pplan_num1" />
                <ext:ModelField runat="server" Name="pg_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次号" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编码" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="pplan_num1" Text="数量" />
            <ext:Column runat="server" DataIndex="pg_time" Text="派工时间" />
        </ext:GridPanel>
    </form>
    <script>
        function doPrint() { var r = selectedRecord('gpnl2'); if (r) location.href = 'printlzd1.aspx?pplan_id=' + r.pplan_id + '&batch_code=' + encodeURIComponent(r.batch_code); }
    </script>
</body>
</html>
