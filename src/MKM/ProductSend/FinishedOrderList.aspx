<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FinishedOrderList.aspx.cs" Inherits="ALSAREL.Site.MKM.ProductSend.FinishedOrderList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>出货指示</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnOrderID" runat="server" />
        <ext:Hidden ID="hdProcessGUID" runat="server" />
        <ext:Hidden ID="hdActivityGUID" runat="server" />
        <ext:GridPanel ID="gpnlStorageOrder" runat="server" Title="已完工的产品（点选要发的）">
            <ext:Button runat="server" Text="修改数量" Handler="editNum('gpnlStorageOrder','PRODUCT_NUM','editProduct')" />
            <ext:Store ID="sreStorageOrder" runat="server" OnReadData="BindStorageOrder">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MKM_ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="PRODUCT_NUM" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="描述" />
            <ext:Column runat="server" DataIndex="PRODUCT_NUM" Text="数量" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlAccessory" runat="server" Title="未发的备件（点选要发的）">
            <ext:Button runat="server" Text="修改数量" Handler="editNum('gpnlAccessory','MATERIAL_NUM','editAccessory')" />
            <ext:Store ID="sreAccessory" runat="server" OnReadData="BindAccessory">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
        </ext:GridPanel>
        <ext:Button runat="server" Text="下达出货指示" Handler="save()" />
    </form>
    <script src="../mkm.js"></script>
    <script>
        // 修改所选行的发货数量（只改表格中的记录）
        function editNum(gridId, field, method) {
            var tr = document.querySelector('#' + gridId + ' tr.x-selected[data-record]'); if (!tr) { alert('请选择一行'); return; }
            var r = JSON.parse(tr.dataset.record), n = prompt('数量', r[field]); if (n == null) return;
            var old = r[field]; r[field] = n; tr.dataset.record = JSON.stringify(r);
            tr.cells[tr.cells.length - 1].textContent = n;
            App.direct[method](r.P_ID, field, String(old), n, JSON.stringify(r));
        }
        // 下一步办理人为空时用发货流程定义的办理人
        function save() {
            var p = selectedRecords('gpnlStorageOrder'), a = selectedRecords('gpnlAccessory');
            if (!p.length && !a.length) { alert('请选择要发的产品或备件'); return; }
            App.direct.SaveInstruction(JSON.stringify(p), JSON.stringify(a), '').then(function () { readStore('sreStorageOrder'); readStore('sreAccessory'); });
        }
    </script>
</body>
</html>
