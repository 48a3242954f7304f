<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_Lldck.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_Lldck" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>领料出库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="pgid" runat="server" />
        <ext:TabPanel ID="ygyj" runat="server">
            <ext:GridPanel ID="gpnl" runat="server" Title="待出库工单（单击选择）">
                <ext:Toolbar runat="server">
                    <ext:TextField ID="txtCode1" runat="server" FieldLabel="工单号" />
                    <ext:DateField ID="dfEnd3" runat="server" FieldLabel="派工日期从" />
                    <ext:DateField ID="dfEnd4" runat="server" FieldLabel="到" />
                    <ext:Button runat="server" Text="查询" Handler="App.direct.GetPgData()" />
                    <ext:Button runat="server" Text="出库" Handler="issue()" />
                    <ext:Button runat="server" Text="打印" Handler="printPg()" />
                </ext:Toolbar>
                <ext:Store ID="Store1" runat="server" OnReadData="Initllck_1">
                    <ext:Model runat="server" IDProperty="pg_id" />
                        <ext:ModelField runat="server" Name="pg_id" />
                        <ext:ModelField runat="server" Name="pg_code" />
                        <ext:ModelField runat="server" Name="pg_time" />
                        <ext:ModelField runat="server" Name="pplan_code" />
                        <ext:ModelField runat="server" Name="process_name" />
                        <ext:ModelField runat="server" Name="pg_material_id" />
                        <ext:ModelField runat="server" Name="pg_material_name" />
                        <ext:ModelField runat="server" Name="pg_num" />
                        <ext:ModelField runat="server" Name="ll_id" />
                        <ext:ModelField runat="server" Name="ll_code" />
                        <ext:ModelField runat="server" Name="ll_userid" />
                        <ext:ModelField runat="server" Name="ll_date" />
                        <ext:ModelField runat="server" Name="userinfo_username" />
                </ext:Store>
                    <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
                    <ext:Column runat="server" DataIndex="pg_time" Text="派工日期" />
                    <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
                    <ext:Column runat="server" DataIndex="process_name" Text="工序" />
                    <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
                    <ext:Column runat="server" DataIndex="pg_num" Text="数量" />
                    <ext:Column runat="server" DataIndex="ll_code" Text="领料单" />
                    <ext:Column runat="server" DataIndex="ll_date" Text="申请日期" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnl1" runat="server" Title="已出库领料单（单击选择）">
                <ext:Toolbar runat="server">
                    <ext:DateField ID="dfStart1" runat="server" FieldLabel="出库日期从" />
                    <ext:DateField ID="dfStart2" runat="server" FieldLabel="到" />
                    <ext:DateField ID="dfEnd1" runat="server" FieldLabel="派工日期从" />
                    <ext:DateField ID="dfEnd2" runat="server" FieldLabel="到" />
                    <ext:Button runat="server" Text="查询" Handler="App.direct.GetloadData()" />
                    <ext:Button runat="server" Text="查看" Handler="view()" />
                    <ext:Button runat="server" Text="打印" Handler="printCk()" />
                </ext:Toolbar>
                <ext:Store ID="Store2" runat="server" OnReadData="Initllck">
                    <ext:Model runat="server" IDProperty="ck_id" />
                        <ext:ModelField runat="server" Name="ck_id" />
                        <ext:ModelField runat="server" Name="ckcode" />
                        <ext:ModelField runat="server" Name="createtime" />
                        <ext:ModelField runat="server" Name="kgy" />
                        <ext:ModelField runat="server" Name="pg_id" />
                        <ext:ModelField runat="server" Name="pg_code" />
                        <ext:ModelField runat="server" Name="pg_time" />
                        <ext:ModelField runat="server" Name="pplan_code" />
                        <ext:ModelField runat="server" Name="process_name" />
                        <ext:ModelField runat="server" Name="pg_material_id" />
                        <ext:ModelField runat="server" Name="pg_material_name" />
                        <ext:ModelField runat="server" Name="pg_num" />
                        <ext:ModelField runat="server" Name="ll_id" />
                        <ext:ModelField runat="server" Name="ll_code" />
                        <ext:ModelField runat="server" Name="ll_userid" />
                        <ext:ModelField runat="server" Name="ll_date" />
                        <ext:ModelField runat="server" Name="userinfo_username" />
                </ext:Store>
                    <ext:Column runat="server" DataIndex="ckcode" Text="出库单号" />
                    <ext:Column runat="server" DataIndex="createtime" Text="出库时间" />
                    <ext:Column runat="server" DataIndex="kgy" Text="库管员" />
                    <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
                    <ext:Column runat="server" DataIndex="pg_time" Text="派工日期" />
                    <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
                    <ext:Column runat="server" DataIndex="process_name" Text="工序" />
                    <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
                    <ext:Column runat="server" DataIndex="pg_num" Text="数量" />
                    <ext:Column runat="server" DataIndex="ll_code" Text="领料单" />
                    <ext:Column runat="server" DataIndex="ll_date" Text="申请日期" />
            </ext:GridPanel>
        </ext:TabPanel>
    </form>
    <script>
        function q(r, extra) {
            return 'pg_code=' + encodeURIComponent(r.pg_code || '') + '&ll_id=' + encodeURIComponent(r.ll_id || '') + '&ll_userid=' + encodeURIComponent(r.ll_userid || '')
                + '&ll_code=' + encodeURIComponent(r.ll_code || '') + '&pg_id=' + r.pg_id + '&ll_date=' + encodeURIComponent(r.ll_date || '') + '&userinfo_username=' + encodeURIComponent(r.userinfo_username || '') + extra;
        }
        function issue() { var r = one('gpnl'); if (r) location.href = 'Wms_LldckChuku.aspx?flag=1&' + q(r, ''); }
        function view() { var r = one('gpnl1'); if (r) location.href = 'Wms_LldckChuku.aspx?flag=0&' + q(r, '&createtime=' + encodeURIComponent(r.createtime) + '&ck_id=' + r.ck_id + '&kgy=' + encodeURIComponent(r.kgy || '') + '&ckcode=' + encodeURIComponent(r.ckcode)); }
        function codes(list, f) { return list.map(function (r) { return '|' + r[f]; }).join(''); }
        function printPg() { var r = rows('gpnl'); if (r.length) location.href = 'Wms_LldckPrint.aspx?_txtpg_code=' + encodeURIComponent(codes(r, 'pg_code')) + '&_txtckcode='; else alert('请选择工单'); }
        function printCk() { var r = rows('gpnl1'); if (r.length) location.href = 'Wms_LldckPrint.aspx?_txtpg_code=' + encodeURIComponent(codes(r, 'pg_code')) + '&_txtckcode=' + encodeURIComponent(codes(r, 'ckcode')); else alert('请选择领料单'); }
    </script>
</body>
</html>
