<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Test.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.Test" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>平板检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="pplan" runat="server" />
        <ext:Hidden ID="pgdid" runat="server" />
        <a href="Checklogin.aspx">返回</a>
        <ext:GridPanel ID="GridPanel1" runat="server" Title="生产计划（单击选择）">
            <ext:Store ID="Store2" runat="server" OnReadData="initpplan"><ext:Model runat="server" IDProperty="pplan_id" /></ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="plantop" runat="server" Title="计划">
            <ext:Store ID="Store1" runat="server" OnReadData="pplanload" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete" Text="计划完成" />
        </ext:GridPanel>
        <ext:GridPanel ID="tpnlDeviceCareClassify" runat="server" Title="工单（单击选择）">
            <ext:Store ID="Store" runat="server" OnReadData="Loadwischeck"><ext:Model runat="server" IDProperty="pg_id" /></ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人" />
            <ext:GridView ID="GridView3" runat="server" />
            <ext:DirectEvent runat="server" Name="Processfile" OnEvent="Processfile" />
        </ext:GridPanel>
        <button type="button" onclick="file('1')">工艺图档</button>
        <button type="button" onclick="file('2')">操作说明</button>
        <button type="button" onclick="file('3')">检验说明</button>
        质检数 <input id="checknum" type="number" min="1" />
        <button type="button" onclick="checkNum()">检验数量</button>
        <button type="button" onclick="if (pg()) popup('WIScheckdetail.aspx?pgdid=' + pg())">测量值</button>
    </form>
    <script src="../WIS/wis.js"></script>
    <script>
        var btnid = new URLSearchParams(location.search).get('btnid');
        function pg() { var v = document.getElementById('pgdid').value; if (!v) alert('请选择工单'); return v; }
        function rowSelected(grid, r) {
            if (grid == 'GridPanel1') {
                document.getElementById('pplan').value = r.pplan_id; document.getElementById('pgdid').value = '';
                reload('Store1'); reload('Store');
            }
            if (grid == 'tpnlDeviceCareClassify') document.getElementById('pgdid').value = r.pg_id;
        }
        function file(type) { if (pg()) Ext.net.directEvent('tpnlDeviceCareClassify', 'Processfile', { pgid: pg(), type: type }); }
        function checkNum() {
            var n = document.getElementById('checknum').value;
            if (!pg()) return;
            if (!(n > 0)) { alert('请输入质检数'); return; }
            popup('Wischecknum.aspx?btnid=' + btnid + '&pgdid=' + pg() + '&checknum=' + n);
        }
    </script>
</body>
</html>
