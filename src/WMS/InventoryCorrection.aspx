<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InventoryCorrection.aspx.cs" Inherits="ALSAREL.Site.WMS.InventoryCorrection" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>盘点更正</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnUserId" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlCorrection" runat="server" Title="盘点更正（单击选择）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="新增" Handler="doAdd()" />
                <ext:Button runat="server" Text="编辑" Handler="doEdit()" />
                <ext:Button runat="server" Text="提交" Handler="doSubmit()" />
                <ext:Button runat="server" Text="删除" Handler="doDelete()" />
                <ext:Button runat="server" Text="盘点表" Handler="doDetail()" />
            </ext:Toolbar>
            <ext:Store ID="sreCorrection" runat="server" OnReadData="LoadCorrection">
                <ext:Model ID="mdlCorrection" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="Warehouse_id" />
                <ext:ModelField runat="server" Name="Warehouse_name" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="C_INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="isSubmit" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="Warehouse_name" Text="仓库" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="账面数" />
            <ext:Column runat="server" DataIndex="C_INVENTORY_NUM" Text="实盘数" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="isSubmit" Text="已提交" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
            <ext:ImageCommandColumn ID="ImageCommandColumn1" runat="server" Text="操作" />
        </ext:GridPanel>
        <ext:FormPanel ID="fplDetail" runat="server" Title="盘点更正" Hidden="true">
            <ext:Hidden ID="hdnPID" runat="server" />
            <label>仓库 <select id="selWarehouse"></select></label>
            <ext:TextField ID="txtMaterial" runat="server" FieldLabel="物料编码" />
            <ext:NumberField ID="txtNum" runat="server" FieldLabel="实盘数" />
            <ext:TextField ID="txtRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
    </form>
    <script>
        ashx('ashx/WmsStorageManagerService.ashx', { action: 'list' }).then(function (list) {
            var s = document.getElementById('selWarehouse');
            list.forEach(function (w) { var o = document.createElement('option'); o.value = w.Warehouse_id; o.textContent = w.Warehouse_name; s.appendChild(o); });
        });
        function show(r) {
            document.getElementById('fplDetail').style.display = ''; setVal('hdnPID', r ? r.P_ID : '');
            if (r) document.getElementById('selWarehouse').value = r.Warehouse_id;
            setVal('txtMaterial', r ? r.MATERIAL_ID : ''); setVal('txtNum', r ? r.C_INVENTORY_NUM : ''); setVal('txtRemark', r ? r.REMARK : '');
        }
        function fillJson() {
            setVal('hdnJson', JSON.stringify({ Warehouse_id: +document.getElementById('selWarehouse').value, MATERIAL_ID: val('txtMaterial'), C_INVENTORY_NUM: +val('txtNum') || 0, REMARK: val('txtRemark') }));
        }
        function reloadList() { Ext.net.directEvent('sreCorrection', 'Read'); }
        function doAdd() { show(null); }
        function doEdit() { var r = one('gpnlCorrection'); if (r) show(r); }
        function doSubmit() { var r = one('gpnlCorrection'); if (r && confirm('提交后库存改为实盘数，确定提交？')) App.direct.Submit(r.P_ID).then(reloadList); }
        function doDelete() { var r = one('gpnlCorrection'); if (r && confirm('确定删除？')) App.direct.Delete(r.P_ID).then(reloadList); }
        function doDetail() { var r = one('gpnlCorrection'); if (r) window.open('CorrectionDetailMx.aspx?PID=' + encodeURIComponent(r.P_ID)); }
    </script>
</body>
</html>
