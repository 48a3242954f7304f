<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BillConfirmDetail.aspx.cs" Inherits="ALSAREL.Site.MMS.BillConfirmDetail" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucChooseMaterial.ascx" TagName="wucChooseMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>料单确认</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdOrderId" runat="server" />
        <ext:GridPanel ID="gpnlOrder" runat="server" Title="物料需求与采购（库存满足、采购数量、图号、备注可改）">
            <ext:Button ID="btnRefresh" runat="server" Text="刷新" Handler="readStore('sreOrder').then(editable)" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.SaveOrderBill(JSON.stringify(rows())).then(editable)" />
            <ext:Button ID="btnReplace" runat="server" Text="替换物料" Handler="if(selectedOne('gpnlOrder'))document.getElementById('FindWin').style.display=''" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交" Handler="App.direct.SubmitBill(JSON.stringify(rows()))" />
            <ext:Store ID="sreOrder" runat="server" OnReadData="sreOrder_ReadData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                <ext:ModelField runat="server" Name="ATTACHMENT_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_STATUS" />
                <ext:ModelField runat="server" Name="PURCHASE_NUM" />
                <ext:ModelField runat="server" Name="FIGURE_NUMBER" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="BILL_CONFIRM_FLAG" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="需求数量" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
            <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="已分配" />
            <ext:Column runat="server" DataIndex="INVENTORY_STATUS" Text="库存满足(1)" />
            <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="采购数量" />
            <ext:Column runat="server" DataIndex="FIGURE_NUMBER" Text="图号" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="FindWin" runat="server" Title="替换为" Hidden="true">
            <uc:wucChooseMaterial ID="wucMaterialBill" runat="server" />
            <ext:Button ID="btnFindSave" runat="server" Text="替换" Handler="App.direct.Replace(selectedOne('gpnlOrder').P_ID,(function (s) { return s.selectedIndex > 0 ? s.options[s.selectedIndex].text : ''; })(document.getElementById('wucMaterialBill_cbxMaterialId_input'))).then(editable)" />
        </ext:Window>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>
        // 可改的列（列序同上）：库存满足、采购数量、图号、备注
        var columns = ['MATERIAL_ID', 'MATERIAL_NAME', 'SPEC_DSCR', 'MATERIAL_NUM', 'INVENTORY_NUM', 'DISTRIBUTE_NUM', 'INVENTORY_STATUS', 'PURCHASE_NUM', 'FIGURE_NUMBER', 'REMARK'];
        var editables = ['INVENTORY_STATUS', 'PURCHASE_NUM', 'FIGURE_NUMBER', 'REMARK'];
        function editable() { [].forEach.call(document.querySelectorAll('#gpnlOrder tr[data-record]'), function (tr) { [].forEach.call(tr.cells, function (td, i) { if (editables.indexOf(columns[i]) >= 0) td.contentEditable = true; }); }); }
        function rows() {
            return [].map.call(document.querySelectorAll('#gpnlOrder tr[data-record]'), function (tr) {
                var r = JSON.parse(tr.dataset.record), o = {};
                [].forEach.call(tr.cells, function (td, i) { if (editables.indexOf(columns[i]) >= 0) r[columns[i]] = td.textContent.trim(); });
                ['P_ID', 'ORDER_ID', 'MATERIAL_ID', 'INVENTORY_STATUS', 'FIGURE_NUMBER', 'PURCHASE_NUM', 'REMARK'].forEach(function (k) { o[k] = r[k] == null ? '' : String(r[k]); });
                return o;
            });
        }
        editable();
    </script>
</body>
</html>
