<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PurchaseApplicationEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.PurchaseApplicationEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>采购申请</title></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:FormPanel ID="fpnlDemand" runat="server" Title="采购申请">
            <ext:TextField ID="tfdDemandID" runat="server" FieldLabel="申请单号" ReadOnly="true" />
            <ext:TextField ID="tfdDemandDSCR" runat="server" FieldLabel="申请说明" />
            <ext:DateField ID="dfdExpectDate" runat="server" FieldLabel="期望到货日期" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="Save" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
        <ext:Panel ID="pnlSouth" runat="server">
            <ext:GridPanel ID="gpnlDetail" runat="server" Title="申请明细（点击行选中；待采购的才能修改、删除）">
                <ext:Toolbar runat="server">
                    <ext:Button runat="server" Text="修改数量" Handler="editDetail()" />
                    <ext:Button runat="server" Text="删除" Handler="var r = one('gpnlDetail'); if (r && confirm('确定删除该明细？')) App.direct.DeleteDetail(r.P_ID);" />
                </ext:Toolbar>
                <ext:Store ID="sreDetail" runat="server" OnReadData="BindDetail" OnBeforeStoreChanged="SaveDetail"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
                <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
                <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
                <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
                <ext:Column runat="server" DataIndex="DEVICE_TAG" Text="设备位号" />
                <ext:Column runat="server" DataIndex="DEMAND_NUM" Text="数量" />
                <ext:Column runat="server" DataIndex="STATUS" Text="状态（0 待采购 1 已列入清单）" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="WinSpareParts" runat="server" Title="选择备件（点击行选中，填写设备位号后加入申请）">
            <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备筛选备件）"
                Listeners-ItemClick-Handler="setField('hdnDeviceID', record.data.TYPE == 'DEVICE' ? record.data.id : ''); Ext.net.directEvent('sreSpareParts', 'Read');" />
            <ext:GridPanel ID="gpnlSpareParts" runat="server">
                <ext:Toolbar runat="server">
                    <ext:TextField ID="tfdFilter" runat="server" FieldLabel="筛选" />
                    <ext:TextField ID="TextField1" runat="server" FieldLabel="设备位号" />
                    <ext:Button runat="server" Text="加入申请" Handler="addDetails()" />
                </ext:Toolbar>
                <ext:Store ID="sreSpareParts" runat="server" OnReadData="BindSpareParts"><ext:Model runat="server" IDProperty="ATTACHMENT_ID" /></ext:Store>
                <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="编码" />
                <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
                <ext:Column runat="server" DataIndex="INVENTORY" Text="库存" />
                <ext:GridView ID="GridView2" runat="server" />
                <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="../../BOM/Bom.js"></script>
    <script src="SparePurchase.js"></script>
    <script>
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function sync(action, data) { return Ext.net.post({ __DirectEvent: 'sreDetail.Sync', action: action, data: JSON.stringify(data) }).then(function () { Ext.net.directEvent('sreDetail', 'Read'); }); }
        function addDetails() {
            var parts = selectedRecords('gpnlSpareParts'), list = [];
            if (!parts.length) { alert('请选择备件'); return; }
            for (var i = 0; i < parts.length; i++) {
                var n = prompt('申请数量：' + parts[i].ATTACHMENT_NAME, '1'); if (n === null) return;
                list.push({ ATTACHMENT_ID: parts[i].ATTACHMENT_ID, DEVICE_TAG: field('TextField1'), DEMAND_NUM: n });
            }
            // 先保存申请，明细挂在该申请单号下
            Ext.net.directEvent('btnSave', 'Click').then(function () { sync('create', list); });
        }
        function editDetail() {
            var r = one('gpnlDetail'); if (!r) return;
            App.direct.ValidDetailStatus(r.P_ID).then(function (ok) {
                if (!ok) { alert('备件已执行采购，不能修改！'); return; }
                var n = prompt('申请数量：' + r.ATTACHMENT_NAME, r.DEMAND_NUM); if (n === null) return;
                r.DEMAND_NUM = n; sync('update', [r]);
            });
        }
        document.addEventListener('input', function (e) {
            if (e.target.name != 'tfdFilter') return;
            [].forEach.call(document.querySelectorAll('#gpnlSpareParts tr[data-record]'), function (t) { t.style.display = t.textContent.indexOf(e.target.value) < 0 ? 'none' : ''; });
        });
    </script>
</body>
</html>
