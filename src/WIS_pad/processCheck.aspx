<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="processCheck.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.processCheck" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>报工检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="待检验报工单">
            <ext:Store ID="Store2" runat="server" OnReadData="BindData">
                <ext:ModelField runat="server" Name="bg_id" />
                <ext:ModelField runat="server" Name="bg_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="bg_username" />
                <ext:ModelField runat="server" Name="bg_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="bg_username" Text="报工人" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server" Title="检验">
            <ext:GridPanel ID="gpnl2" runat="server" Title="报工单">
                <ext:Store ID="Store1" runat="server">
                    <ext:ModelField runat="server" Name="bg_id" />
                    <ext:ModelField runat="server" Name="bg_code" />
                    <ext:ModelField runat="server" Name="pg_id" />
                    <ext:ModelField runat="server" Name="pplan_id" />
                    <ext:ModelField runat="server" Name="batch_code" />
                    <ext:ModelField runat="server" Name="process_code" />
                    <ext:ModelField runat="server" Name="process_name" />
                    <ext:ModelField runat="server" Name="bg_num" />
                </ext:Store>
                <ext:RowNumbererColumn ID="RowNumbererColumn1" runat="server" />
                <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
                <ext:Column runat="server" DataIndex="process_name" Text="工序" />
                <ext:Column runat="server" DataIndex="bg_num" Text="报工数" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnl3" runat="server" Title="检验记录">
                <ext:Store ID="Store" runat="server">
                    <ext:ModelField runat="server" Name="guid" />
                    <ext:ModelField runat="server" Name="ng_type" />
                    <ext:ModelField runat="server" Name="ng_type_name" />
                    <ext:ModelField runat="server" Name="ng_reason" />
                    <ext:ModelField runat="server" Name="ng_num" />
                    <ext:ModelField runat="server" Name="check_user_name" />
                </ext:Store>
                <ext:RowNumbererColumn ID="countid" runat="server" />
                <ext:Column runat="server" DataIndex="ng_type_name" Text="结果" />
                <ext:Column runat="server" DataIndex="ng_reason" Text="原因" />
                <ext:Column runat="server" DataIndex="ng_num" Text="数量" />
                <ext:Column runat="server" DataIndex="check_user_name" Text="检验人" />
                <ext:GridView ID="GridView3" runat="server" />
            </ext:GridPanel>
            <ext:Button runat="server" Text="删除记录" Handler="var r = selectedRecord('gpnl3'); if (r) App.direct.delete(r.guid).then(load3);" />
            <ext:Button runat="server" Text="完成检验" Handler="completeCheck()" />
        </ext:Panel>
        <ext:Window ID="EditWindow" runat="server" Title="检验结果">
            <ext:FormPanel ID="FormPanel1" runat="server">
                <ext:TextField ID="bgng_id" runat="server" FieldLabel="报工单号" />
                <ext:ComboBox ID="check_result" runat="server" FieldLabel="结果">
                    <ext:ListItem runat="server" Text="良品" Value="1" />
                    <ext:ListItem runat="server" Text="报废" Value="2" />
                    <ext:ListItem runat="server" Text="返修" Value="3" />
                </ext:ComboBox>
                <ext:ComboBox ID="reason" runat="server" FieldLabel="原因" DisplayField="ngreason" ValueField="ngreason">
                    <ext:Store runat="server"><ext:ModelField runat="server" Name="ngreason" /></ext:Store>
                </ext:ComboBox>
                <ext:TextField ID="num" runat="server" FieldLabel="数量" />
                <ext:Button ID="saveButton" runat="server" Text="保存" Handler="saveCheck()" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script src="../WIS/wis.js"></script>
    <script>
        var current = null;
        function rowSelected(grid, r) {
            if (grid != 'gpnl') return;
            current = r;
            document.getElementById('bgng_id').value = r.bg_code;
            App.direct.Loadwischeck(String(r.bg_id)); load3();
        }
        function load3() { if (current) App.direct.Load3(String(current.bg_id)); }
        function saveCheck() {
            if (!current) { alert('请选择报工单'); return; }
            App.direct.save_click(JSON.stringify({ bg_id: String(current.bg_id), bg_code: current.bg_code })).then(load3);
        }
        function completeCheck() {
            var bg = selectedRecords('gpnl2')[0] || [].map.call(document.querySelectorAll('#gpnl2 tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); })[0];
            if (!bg) { alert('请选择报工单'); return; }
            var rows = [].map.call(document.querySelectorAll('#gpnl3 tr[data-record]'), function (t) { var x = JSON.parse(t.dataset.record); return { ng_type: String(x.ng_type), ng_num: String(x.ng_num) }; });
            var one = {}; for (var k in bg) one[k] = String(bg[k]);
            App.direct.completeCheck(JSON.stringify(one), JSON.stringify(rows)).then(function () { reload('Store2'); });
        }
    </script>
</body>
</html>
