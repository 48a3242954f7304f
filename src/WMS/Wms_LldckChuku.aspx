<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_LldckChuku.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_LldckChuku" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>领料出库单</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="bomver_id" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:TextField ID="txtpg_code" runat="server" FieldLabel="工单号" ReadOnly="true" />
        <ext:TextField ID="txtll_userid" runat="server" FieldLabel="领料人" ReadOnly="true" />
        <ext:DateField ID="txtll_date" runat="server" FieldLabel="申请日期" ReadOnly="true" />
        <ext:TextField ID="txtll_code" runat="server" FieldLabel="领料单" ReadOnly="true" />
        <ext:TextField ID="txtckcode" runat="server" FieldLabel="出库单号" ReadOnly="true" />
        <ext:GridPanel ID="gpnlTaskDetail" runat="server" Title="工单">
            <ext:Store ID="StoreTaskDetail" runat="server" OnReadData="InitTaskDetail">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="pg_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
            <ext:Column runat="server" DataIndex="pg_num" Text="数量" />
            <ext:Column runat="server" DataIndex="pg_time" Text="派工日期" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel1" runat="server" Title="领料物料：在“本次出库”列填写数量">
            <ext:Store ID="Store1" runat="server" OnReadData="InitMaterialDetail">
                <ext:Model runat="server" IDProperty="llm_id" />
                <ext:ModelField runat="server" Name="llm_id" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="sqnum" />
                <ext:ModelField runat="server" Name="invertnum" />
                <ext:ModelField runat="server" Name="out_num" />
                <ext:ModelField runat="server" Name="bcck" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column ID="sqnum" runat="server" DataIndex="sqnum" Text="申请数" />
            <ext:Column ID="invertnum" runat="server" DataIndex="invertnum" Text="库存" />
            <ext:NumberColumn ID="out_num" runat="server" DataIndex="out_num" Text="已出库" />
            <ext:Column runat="server" DataIndex="bcck" Text="本次出库" />
        </ext:GridPanel>
        <ext:Toolbar ID="Toolbar1" runat="server">
            <ext:TextField ID="txtKgy" runat="server" FieldLabel="库管员" ReadOnly="true" />
            <ext:TextField ID="txtCkdate" runat="server" FieldLabel="出库时间" ReadOnly="true" />
            <ext:TextField ID="txtLlr" runat="server" FieldLabel="领料人" />
        </ext:Toolbar>
        <ext:Panel ID="btn_1" runat="server">
            <ext:Button ID="btnsave1" runat="server" Text="出库" Handler="save()" />
        </ext:Panel>
        <ext:Button ID="btnprint" runat="server" Text="打印" Handler="print1()" />
        <button type="button" onclick="location.href='Wms_Lldck.aspx'">返回</button>
    </form>
    <script>
        // 出库时每行加一个本次出库数输入框
        function inputs() {
            if (document.getElementById('btnsave1').style.display == 'none') return;
            document.querySelectorAll('#GridPanel1 tr[data-record]').forEach(function (t) {
                if (t.querySelector('input')) return;
                var td = t.lastElementChild; td.innerHTML = '<input size="6" value="0" />';
            });
        }
        function save() {
            var list = [].map.call(document.querySelectorAll('#GridPanel1 tr[data-record]'), function (t) {
                var r = JSON.parse(t.dataset.record);
                return { llm_id: r.llm_id, MATERIAL_ID: r.MATERIAL_ID, MATERIAL_NAME: r.MATERIAL_NAME, bcck: t.querySelector('input').value || '0' };
            });
            App.direct.save_click(JSON.stringify(list));
        }
        function print1() {
            location.href = 'Wms_LldckSinglePrint.aspx?_txtpg_code=' + encodeURIComponent('|' + val('txtpg_code')) + '&_txtll_userid=' + encodeURIComponent(val('txtll_userid'))
                + '&_txtll_date=' + encodeURIComponent(val('txtll_date')) + '&_txtll_code=' + encodeURIComponent(val('txtll_code')) + '&_txtckcode=' + encodeURIComponent(val('txtckcode'))
                + '&_txtKgy=' + encodeURIComponent(val('txtKgy')) + '&_txtCkdate=' + encodeURIComponent(val('txtCkdate')) + '&_txtLlr=' + encodeURIComponent(val('txtLlr'));
        }
        window.addEventListener('load', inputs);
    </script>
</body>
</html>
