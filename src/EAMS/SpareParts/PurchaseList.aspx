<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PurchaseList.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.PurchaseList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>采购清单</title></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnPurchaseNo" runat="server" />
        <input type="hidden" name="gpnlDemand_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlDemand" runat="server" Title="待采购的申请明细（点击行选中，可多选）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="生成采购清单" Handler="addList()" />
            </ext:Toolbar>
            <ext:Store ID="sreDemand" runat="server" OnReadData="BindDemand"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="DEVICE_TAG" Text="设备位号" />
            <ext:Column runat="server" DataIndex="DEMAND_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="DEMAND_ID" Text="申请单号" />
            <ext:Column runat="server" DataIndex="DEMAND_DSCR" Text="申请说明" />
            <ext:Column runat="server" DataIndex="EXPECT_DATE" Text="期望到货日期" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlPurchaseList" runat="server" Title="采购清单（点击行选中）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfdStart" runat="server" FieldLabel="日期从" />
                <ext:DateField ID="dfdEnd" runat="server" FieldLabel="到" />
                <ext:Button ID="Button1" runat="server" Text="查询" Handler="Ext.net.directEvent('srePurchaseList', 'Read')" />
                <ext:Button runat="server" Text="明细" Handler="showDetails()" />
                <ext:Button runat="server" Text="撤销" Handler="var r = one('gpnlPurchaseList'); if (r && confirm('确定撤销采购清单 ' + r.PURCHASE_NO + '？')) App.direct.CancelPurchaseList(r.PURCHASE_NO);" />
                <ext:Button ID="btnToExcel" runat="server" Text="导出" OnClick="ToExcel" Handler="var r = one('gpnlPurchaseList'); if (!r) return false; setField('hdnPurchaseNo', r.PURCHASE_NO);" />
            </ext:Toolbar>
            <ext:Store ID="srePurchaseList" runat="server" OnReadData="BindPurchaseList"><ext:Model runat="server" IDProperty="PURCHASE_NO" /></ext:Store>
            <ext:Column runat="server" DataIndex="PURCHASE_NO" Text="清单号" />
            <ext:Column runat="server" DataIndex="STATUS" Text="状态（0 已撤销 1 待入库 2 已入库）" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <div id="details"></div>
        <div id="detailsDetails"></div>
    </form>
    <script src="../../BOM/Bom.js"></script>
    <script src="SparePurchase.js"></script>
    <script>
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function reloadAll() { Ext.net.directEvent('sreDemand', 'Read'); Ext.net.directEvent('srePurchaseList', 'Read'); }
        function addList() {
            var r = selectedRecords('gpnlDemand'); if (!r.length) { alert('请选择申请明细'); return; }
            setField('gpnlDemand_selected', r.map(function (d) { return d.P_ID; }).join(','));
            App.direct.AddPurchaseList();
        }
        function showDetails() {
            var r = one('gpnlPurchaseList'); if (!r) return;
            App.direct.GetDetails({ purchaseNo: r.PURCHASE_NO }).then(function (html) { document.getElementById('details').innerHTML = html; document.getElementById('detailsDetails').innerHTML = ''; });
        }
        // 清单明细的一行：该备件来自的申请明细（设备位号、数量）
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#details tr[data-record]'); if (!tr) return;
            var d = JSON.parse(tr.dataset.record);
            App.direct.GetDetailsDetails({ purchaseNo: d.PURCHASE_NO, attachmentId: d.ATTACHMENT_ID }).then(function (html) { document.getElementById('detailsDetails').innerHTML = html; });
        });
    </script>
</body>
</html>
