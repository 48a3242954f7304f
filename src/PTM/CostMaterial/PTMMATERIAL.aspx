<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PTMMATERIAL.aspx.cs" Inherits="ALSAREL.Site.PTM.CostMaterial.PTMMaterial" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后备件库存确认</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidtaskid" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="Panel1" runat="server" Title="售后任务单">
                <ext:Panel ID="Panel4" runat="server">
                    <ext:TextField ID="txtTASK_ID" runat="server" FieldLabel="任务单号" ReadOnly="true" />
                    <ext:TextField ID="txtMATERIAL_NAME" runat="server" FieldLabel="产品" ReadOnly="true" />
                    <ext:TextField ID="txtBATCH_CODE" runat="server" FieldLabel="生产批号" ReadOnly="true" />
                    <ext:TextField ID="txtORDER_ID" runat="server" FieldLabel="订单号" ReadOnly="true" />
                </ext:Panel>
                <ext:Panel ID="Panel5" runat="server">
                    <ext:TextArea ID="txtPROBLEM_DSCR" runat="server" FieldLabel="问题描述" ReadOnly="true" />
                    <ext:TextArea ID="txtREASON" runat="server" FieldLabel="原因" ReadOnly="true" />
                </ext:Panel>
            </ext:Panel>
            <ext:TabPanel ID="TabPanel1" runat="server">
                <ext:Panel ID="Panel2" runat="server" Title="备件">
                    <label>交货日期 <input type="date" id="deliveryDate" /></label>
                    <button type="button" onclick="setDelivery()">设为所选备件的交货日期</button>
                    <ext:Button ID="btnAdd" runat="server" Text="添加" Handler="var t=document.forms[0].elements['hidtaskid'].value; if(t) popup('AddCostMaterial.aspx?TASK_ID='+encodeURIComponent(t))" />
                    <ext:Button ID="btnDel" runat="server" Text="删除" Handler="var r=selectedRecords('GridPanel1'); if(r.length) App.direct.DeleteMaterial(JSON.stringify(r))" />
                    <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.SaveOrderBill(JSON.stringify(allRecords('GridPanel1')))" />
                    <ext:GridPanel ID="GridPanel1" runat="server">
                        <ext:Store ID="storeMaterial" runat="server" OnReadData="storeMaterial_ReadData">
                            <ext:ModelField runat="server" Name="P_ID" />
                            <ext:ModelField runat="server" Name="MATERIAL_ID" />
                            <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                            <ext:ModelField runat="server" Name="SPEC_DSCR" />
                            <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                            <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                            <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                            <ext:ModelField runat="server" Name="INVENTORY_STATUS" />
                            <ext:ModelField runat="server" Name="PURCHASE_NUM" />
                            <ext:ModelField runat="server" Name="REMARK2" />
                        </ext:Store>
                        <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                        <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                        <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                        <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                        <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
                        <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="已分配" />
                        <ext:Column runat="server" DataIndex="INVENTORY_STATUS" Text="足量(1)" />
                        <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="采购数量" />
                        <ext:Column runat="server" DataIndex="REMARK2" Text="交货日期" />
                        <ext:RowSelectionModel runat="server" Mode="Multi" />
                    </ext:GridPanel>
                </ext:Panel>
                <ext:Panel ID="Panel3" runat="server" Title="附件">
                    <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
                </ext:Panel>
            </ext:TabPanel>
        </ext:Viewport>
        <iframe id="popup" style="width:100%;height:420px;border:0;display:none"></iframe>
    </form>
    <script src="../../MKM/mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('storeMaterial'); }
        // 所选备件行的交货日期（REMARK2，随“保存”提交）
        function setDelivery() { var d = document.getElementById('deliveryDate').value; document.querySelectorAll('#GridPanel1 tr.x-selected[data-record]').forEach(function (t) { var r = JSON.parse(t.dataset.record); r.REMARK2 = d; t.dataset.record = JSON.stringify(r); t.cells[t.cells.length - 1].textContent = d; }); }
        function allRecords(grid) { return [].map.call(document.querySelectorAll('#' + grid + ' tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
    </script>
</body>
</html>
