<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GettingMaterialGiveback.aspx.cs" Inherits="ALSAREL.Site.WMS.GettingMaterialGiveback" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>退料</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="parent_guid" runat="server" />
        <ext:Hidden ID="pg_num" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="退料：在“退料数”列填写数量">
            <ext:Toolbar runat="server">
                <ext:NumberField ID="ApplySetNum" runat="server" FieldLabel="套数" />
                <ext:Button ID="btnDelete" runat="server" Text="按套数计算" Handler="Ext.net.directEvent('store', 'Read').then(inputs)" />
            </ext:Toolbar>
            <ext:Store ID="store" runat="server" OnReadData="loadData">
                <ext:Model runat="server" IDProperty="Guid" />
                <ext:ModelField runat="server" Name="Guid" />
                <ext:ModelField runat="server" Name="apply_num" />
                <ext:ModelField runat="server" Name="material_id" />
                <ext:ModelField runat="server" Name="material_name" />
                <ext:ModelField runat="server" Name="total_num" />
                <ext:ModelField runat="server" Name="current_num" />
                <ext:ModelField runat="server" Name="applied_num" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="material_id" Text="物料ID" />
            <ext:Column runat="server" DataIndex="material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="total_num" Text="需领总数" />
            <ext:Column runat="server" DataIndex="current_num" Text="尚可领数" />
            <ext:Column runat="server" DataIndex="applied_num" Text="已领数" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
            <ext:GridView ID="GridView" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar" runat="server" />
        </ext:GridPanel>
        <ext:FormPanel ID="FormPanel2" runat="server">
            <ext:TextField ID="apply_person" runat="server" FieldLabel="退料人" onchange="setVal('personid', this.value)" />
            <ext:Button ID="BtnConfirm" runat="server" Text="确定" Handler="save()" />
            <ext:Button ID="CanelSave" runat="server" Text="返回" Handler="location.href='GettingMaterial.aspx'" />
        </ext:FormPanel>
    </form>
    <script>
        // 每行加一个数量输入框，初值为按套数计算的数量
        function inputs() {
            var th = document.querySelector('#gpnl table tr');
            if (th && !th.querySelector('.num-head')) th.insertAdjacentHTML('beforeend', '<th class="num-head">退料数</th>');
            document.querySelectorAll('#gpnl tr[data-record]').forEach(function (t) {
                if (t.querySelector('input')) return;
                var r = JSON.parse(t.dataset.record), td = document.createElement('td');
                td.innerHTML = '<input size="6" value="' + (r.apply_num || 0) + '" />'; t.appendChild(td);
            });
        }
        function save() {
            var list = [].map.call(document.querySelectorAll('#gpnl tr[data-record]'), function (t) {
                var r = JSON.parse(t.dataset.record), out = {};
                for (var k in r) out[k] = r[k] == null ? '' : String(Math.round(r[k]) == r[k] ? r[k] : r[k]);
                out.apply_num = t.querySelector('input').value || '0'; return out;
            });
            App.direct.save(JSON.stringify(list));
        }
        function showResult() { Ext.net.directEvent('store', 'Read').then(inputs); }
        window.addEventListener('load', inputs);
    </script>
</body>
</html>
