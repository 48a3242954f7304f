<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeliveryRecordList.aspx.cs" Inherits="ALSAREL.Site.MKM.ProductSend.DeliveryRecordList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>发货记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnDeliveryNo" runat="server" />
        <ext:Hidden ID="hdCostPID" runat="server" />
        <ext:GridPanel ID="gpnlDeliveryInstruction" runat="server" Title="出货指示（点选一行）">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreDeliveryInstruction')" />
            <ext:Store ID="sreDeliveryInstruction" runat="server" OnReadData="BindDeliveryInstruction" AutoLoad="false">
                <ext:ModelField runat="server" Name="DELIVERY_NO" />
                <ext:ModelField runat="server" Name="MKM_ORDER_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="DELIVERY_NUM" />
                <ext:ModelField runat="server" Name="INSTRUCT_USER" />
                <ext:ModelField runat="server" Name="INTRUCT_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DELIVERY_NO" Text="出货单号" />
            <ext:Column runat="server" DataIndex="MKM_ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="DELIVERY_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="INTRUCT_DATE" Text="指示时间" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnlSouth" runat="server" Title="出货单">
            <ext:TabPanel ID="TabPanel1" runat="server">
                <ext:GridPanel ID="gpnlDeliveryOrg" runat="server" Title="出货明细">
                    <ext:Store ID="sreDeliveryOrg" runat="server" OnReadData="gpnlDeliveryOrgReadData" AutoLoad="false">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="SPEC_DSCR" />
                        <ext:ModelField runat="server" Name="DELIVERY_NUM" />
                        <ext:ModelField runat="server" Name="DELIVERY_TYPE" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
                    <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
                    <ext:Column runat="server" DataIndex="DELIVERY_NUM" Text="数量" />
                    <ext:Column runat="server" DataIndex="DELIVERY_TYPE" Text="类别(1 产品 2 备件)" />
                    <ext:GridView ID="GridView2" runat="server" />
                    <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
                </ext:GridPanel>
                <ext:GridPanel ID="gpnlDeliveryList" runat="server" Title="发货费用（点选一行）">
                    <ext:Button runat="server" Text="新增" Handler="saveRow('sreDeliveryList', costFields, 'create')" />
                    <ext:Button runat="server" Text="修改所选" Handler="saveRow('sreDeliveryList', costFields, 'update')" />
                    <ext:Button runat="server" Text="删除所选" Handler="removeRows('gpnlDeliveryList','sreDeliveryList')" />
                    <ext:Button runat="server" Text="所含出货明细" Handler="viewDelivery()" />
                    <ext:Store ID="sreDeliveryCost" runat="server" OnReadData="BindDeliveryList" OnBeforeStoreChanged="SaveDeliveryList" AutoLoad="false">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="LOGISTICS_COMPANY" />
                        <ext:ModelField runat="server" Name="WAYBILL_NO" />
                        <ext:ModelField runat="server" Name="COST" />
                        <ext:ModelField runat="server" Name="SEND_DATE" />
                        <ext:ModelField runat="server" Name="REMARK" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="LOGISTICS_COMPANY" Text="物流公司" />
                    <ext:Column runat="server" DataIndex="WAYBILL_NO" Text="运单号" />
                    <ext:Column runat="server" DataIndex="COST" Text="费用" />
                    <ext:Column runat="server" DataIndex="SEND_DATE" Text="发货日期" />
                    <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                    <ext:RowSelectionModel runat="server" Mode="Single" />
                    <ext:GridView ID="GridView3" runat="server" />
                    <ext:PagingToolbar ID="PagingToolBar3" runat="server" />
                </ext:GridPanel>
                <ext:Panel ID="panelFile" runat="server" Title="资料传递记录">
                    <ext:GridPanel ID="gpnlFileList" runat="server">
                        <ext:Button runat="server" Text="新增" Handler="saveRow('sreFileList', fileFields, 'create')" />
                        <ext:Button ID="btnSaveFile" runat="server" Text="修改所选" Handler="saveRow('sreFileList', fileFields, 'update')" />
                        <ext:Button runat="server" Text="删除所选" Handler="removeRows('gpnlFileList','sreFileList')" />
                        <ext:Store ID="sreFileList" runat="server" OnReadData="BindFileList" OnBeforeStoreChanged="SaveFileList" AutoLoad="false">
                            <ext:ModelField runat="server" Name="P_ID" />
                            <ext:ModelField runat="server" Name="FILE_NAME" />
                            <ext:ModelField runat="server" Name="RECEIVER" />
                            <ext:ModelField runat="server" Name="TRANSFER_DATE" />
                            <ext:ModelField runat="server" Name="REMARK" />
                        </ext:Store>
                        <ext:Column runat="server" DataIndex="FILE_NAME" Text="资料名称" />
                        <ext:Column runat="server" DataIndex="RECEIVER" Text="接收人" />
                        <ext:Column runat="server" DataIndex="TRANSFER_DATE" Text="传递日期" />
                        <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                        <ext:RowSelectionModel runat="server" Mode="Single" />
                        <ext:GridView ID="GridView4" runat="server" />
                        <ext:PagingToolbar ID="PagingToolBar4" runat="server" />
                    </ext:GridPanel>
                </ext:Panel>
                <ext:Panel runat="server" Title="附件">
                    <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
                </ext:Panel>
            </ext:TabPanel>
            <ext:Toolbar runat="server">
                <ext:TextField ID="txtLogistics" runat="server" FieldLabel="物流公司/资料名称" />
                <ext:TextField ID="txtWaybill" runat="server" FieldLabel="运单号/接收人" />
                <ext:TextField ID="txtCost" runat="server" FieldLabel="费用" />
                <ext:DateField ID="dfdDate" runat="server" FieldLabel="日期" />
                <ext:TextField ID="txtRemark" runat="server" FieldLabel="备注" />
            </ext:Toolbar>
        </ext:Panel>
        <ext:Window ID="DeliveryListWin" runat="server" Title="发货费用所含的出货明细（勾选后保存）" Hidden="true">
            <ext:GridPanel ID="gpDeliveryList" runat="server">
                <ext:Button runat="server" Text="保存" Handler="saveCostList()" />
                <ext:Store ID="sreCostDelivery" runat="server" OnReadData="BindDeliveryCostList" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="P_ID" />
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="DELIVERY_NUM" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="DELIVERY_NUM" Text="数量" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView5" runat="server" />
                <ext:PagingToolbar ID="PagingToolBar5" runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function el(id) { return document.forms[0].elements[id]; }
        // 表单控件与记录字段
        var costFields = { txtLogistics: 'LOGISTICS_COMPANY', txtWaybill: 'WAYBILL_NO', txtCost: 'COST', dfdDate: 'SEND_DATE', txtRemark: 'REMARK' };
        var fileFields = { txtLogistics: 'FILE_NAME', txtWaybill: 'RECEIVER', dfdDate: 'TRANSFER_DATE', txtRemark: 'REMARK' };
        var gridOf = { sreDeliveryList: 'gpnlDeliveryList', sreFileList: 'gpnlFileList' };
        function saveRow(storeId, fields, action) {
            if (!el('hdnDeliveryNo').value) { alert('请先选择出货指示'); return; }
            var r = action == 'create' ? {} : selectedOne(gridOf[storeId]); if (!r) return;
            for (var id in fields) r[fields[id]] = el(id).value;
            syncStore(storeId == 'sreDeliveryList' ? 'sreDeliveryCost' : storeId, action, [r]);
        }
        function removeRows(gridId, storeId) { var r = selectedRecords(gridId); if (r.length && confirm('确定删除所选记录？')) syncStore(storeId == 'sreDeliveryList' ? 'sreDeliveryCost' : storeId, 'destroy', r); }
        function viewDelivery() { var r = selectedOne('gpnlDeliveryList', '请选择一条发货费用'); if (r) App.direct.ViewDelivery(r.P_ID).then(function () { document.getElementById('DeliveryListWin').style.display = ''; }); }
        function saveCostList() { App.direct.SaveCostList(JSON.stringify(selectedRecords('gpDeliveryList'))); }
        // 点选出货指示：读出其明细、费用、资料传递记录与附件
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeliveryInstruction tr[data-record]'); if (!tr) return;
            el('hdnDeliveryNo').value = JSON.parse(tr.dataset.record).DELIVERY_NO;
            readStore('sreDeliveryOrg').then(function () { return readStore('sreDeliveryCost'); }).then(function () { readStore('sreFileList'); });
        });
    </script>
</body>
</html>
