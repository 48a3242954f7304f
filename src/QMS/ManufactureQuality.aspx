<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManufactureQuality.aspx.cs" Inherits="ALSAREL.Site.QMS.ManufactureQuality" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidCollapsed" runat="server" />
        <ext:Hidden ID="hidOrderId" runat="server" />
        <ext:Hidden ID="hidProcessId" runat="server" />
        <ext:Hidden ID="hidRowIdx" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlUnQuality" runat="server" Title="待检验工序">
            <ext:Button runat="server" Text="判定" Handler="judge()" />
            <ext:Button runat="server" Text="全部合格" Handler="saveRows(selectedRecords('gpnlUnQuality'))" />
            <ext:Button runat="server" Text="上料要求" Handler="openRequire('gpnlUnQuality')" />
            <ext:Button runat="server" Text="刷新" Handler="readStore('sreUnQuality')" />
            <ext:Store ID="sreUnQuality" runat="server" OnReadData="InitUnQuality">
                <ext:Model runat="server" IDProperty="INSTRUCTION_P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="工序号" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="NUM" Text="检验数量" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlQuality" runat="server" Title="已判定工序">
            <ext:Button runat="server" Text="撤销" Handler="revoke()" />
            <ext:Button runat="server" Text="上料要求" Handler="openRequire('gpnlQuality')" />
            <ext:Button runat="server" Text="刷新" Handler="readStore('sreQuality')" />
            <ext:Store ID="sreQuality" runat="server" OnReadData="InitQuality">
                <ext:Model runat="server" IDProperty="INSTRUCTION_P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="工序号" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:GridView ID="GridView4" runat="server" />
            <ext:GroupingSummary ID="GroupingSummary2" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winMaterialRequire" runat="server" Title="上料要求（选择物料，填写数量）" Hidden="true">
            <ext:GridPanel ID="gpnlMaterialRequire" runat="server">
                <ext:Toolbar ID="Toolbar3" runat="server">
                    数量 <input id="requireNum" value="1" /> 备注 <input id="requireRemark" />
                    <ext:Button ID="btnSaveItem" runat="server" Text="保存" Handler="saveRequire()" />
                    <ext:Button ID="btnClearRequire" runat="server" Text="清除" Handler="App.direct.ClearMaterialRequire()" />
                    <ext:Button runat="server" Text="关闭" Handler="showWin('winMaterialRequire', false)" />
                </ext:Toolbar>
                <ext:Store ID="sreMaterialRequire" runat="server" OnReadData="InitMaterialRequire" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="单位用量" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="winDetail" runat="server" Title="工序判定" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:TextField ID="tfOrderId" runat="server" FieldLabel="任务号" ReadOnly="true" />
                <ext:TextField ID="tfSeqNo" runat="server" FieldLabel="工序号" ReadOnly="true" />
                <ext:TextField ID="tfProcessId" runat="server" FieldLabel="工序ID" ReadOnly="true" />
                <ext:TextField ID="tfProcessName" runat="server" FieldLabel="工序" ReadOnly="true" />
                <ext:TextField ID="tfBillId" runat="server" FieldLabel="清单行" ReadOnly="true" />
                <ext:TextField ID="tfMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
                <ext:TextField ID="tfMaterialId" runat="server" FieldLabel="物料编号" ReadOnly="true" />
                <ext:TextField ID="tfTestNum" runat="server" FieldLabel="检验数量" ReadOnly="true" />
                <ext:NumberField ID="nfUnQualifiedNum" runat="server" FieldLabel="不合格数量" />
                <ext:TextArea ID="taUnqualifiedReason" runat="server" FieldLabel="不合格原因" />
                <ext:TextArea ID="taRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="Button1" runat="server" Text="保存" Handler="saveDetail()" />
                <ext:Button ID="Button2" runat="server" Text="取消" Handler="showWin('winDetail', false)" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script src="qms.js"></script>
    <script>
        var fields = { tfOrderId: 'ORDER_ID', tfSeqNo: 'SEQ_NO', tfProcessId: 'PROCESS_ID', tfProcessName: 'PROCESS_NAME', tfBillId: 'BILL_ID', tfMaterialName: 'MATERIAL_NAME', tfMaterialId: 'MATERIAL_ID',
            tfTestNum: 'NUM', nfUnQualifiedNum: 'UNQUALIFIED_NUM', taUnqualifiedReason: 'UNQUALIFIED_REASON', taRemark: 'INSTRUCTION_REMARK' };
        var current = null;
        function judge() { var r = selectedRecords('gpnlUnQuality'); if (r.length != 1) { alert('请选择一道工序'); return; } current = r[0]; fillForm(fields, current); showWin('winDetail', true); }
        function saveDetail() { readForm(fields, current); showWin('winDetail', false); saveRows([current]); }
        function saveRows(rows) { if (!rows.length) { alert('请选择工序'); return; } App.direct.SaveUnQuality(JSON.stringify(rows)); }
        function revoke() { var r = selectedRecords('gpnlQuality'); if (!r.length) { alert('请选择已判定的工序'); return; } App.direct.DelQuality(JSON.stringify(r)); }
        function openRequire(grid) {
            var r = selectedRecords(grid); if (r.length != 1) { alert('请选择一道工序'); return; }
            document.getElementById('hidOrderId').value = r[0].ORDER_ID; document.getElementById('hidProcessId').value = r[0].PROCESS_ID;
            readStore('sreMaterialRequire').then(function () { showWin('winMaterialRequire', true); });
        }
        function saveRequire() {
            var r = selectedRecords('gpnlMaterialRequire'); if (!r.length) { alert('请选择物料'); return; }
            r.forEach(function (x) { x.MATERIAL_REQUIRE_NUM = document.getElementById('requireNum').value; x.REMARK = document.getElementById('requireRemark').value; });
            App.direct.SaveMaterialRequire(JSON.stringify(r));
        }
    </script>
</body>
</html>
