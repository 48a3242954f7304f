<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ArrivalQuality.aspx.cs" Inherits="ALSAREL.Site.QMS.ArrivalQuality" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>到货检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidRowIdx" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlUnQuality" runat="server" Title="待检验到货">
            <ext:Button runat="server" Text="判定" Handler="judge()" />
            <ext:Button runat="server" Text="全部合格" Handler="saveRows(selectedRecords('gpnlUnQuality'))" />
            <ext:Button runat="server" Text="刷新" Handler="readStore('sreUnQuality')" />
            <ext:Store ID="sreUnQuality" runat="server" OnReadData="InitUnQuality">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="到货数量" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlQuality" runat="server" Title="已检验到货">
            <ext:Button runat="server" Text="撤销" Handler="revoke()" />
            <ext:Button runat="server" Text="刷新" Handler="readStore('sreQuality')" />
            <ext:Store ID="sreQuality" runat="server" OnReadData="InitQuality">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="QUALIFIED_NUM" Text="合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView4" runat="server" />
            <ext:GroupingSummary ID="GroupingSummary2" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winDetail" runat="server" Title="检验判定" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:TextField ID="tfPercent" runat="server" FieldLabel="合格率(%)" ReadOnly="true" />
                <ext:TextField ID="tfSeqNo" runat="server" FieldLabel="序号" ReadOnly="true" />
                <ext:TextField ID="tfOrderId" runat="server" FieldLabel="订单号" ReadOnly="true" />
                <ext:TextField ID="tfItemId" runat="server" FieldLabel="行号" ReadOnly="true" />
                <ext:TextField ID="tfMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
                <ext:TextField ID="tfMaterialId" runat="server" FieldLabel="物料编号" ReadOnly="true" />
                <ext:TextField ID="tfSpecDscr" runat="server" FieldLabel="规格" ReadOnly="true" />
                <ext:TextField ID="tfTextureDscr" runat="server" FieldLabel="材质" ReadOnly="true" />
                <ext:TextField ID="tfMaterialNum" runat="server" FieldLabel="到货数量" ReadOnly="true" />
                <ext:TextField ID="tfTestNum" runat="server" FieldLabel="检验数量" />
                <ext:NumberField ID="nfQualifiedNum" runat="server" FieldLabel="合格数量" />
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
        var fields = { tfSeqNo: 'SEQ_NO', tfOrderId: 'ORDER_ID', tfItemId: 'ITEM_ID', tfMaterialName: 'MATERIAL_NAME', tfMaterialId: 'MATERIAL_ID', tfSpecDscr: 'SPEC_DSCR', tfTextureDscr: 'TEXTURE_DSCR',
            tfMaterialNum: 'MATERIAL_NUM', tfTestNum: 'TEST_NUM', nfQualifiedNum: 'QUALIFIED_NUM', nfUnQualifiedNum: 'UNQUALIFIED_NUM', taUnqualifiedReason: 'UNQUALIFIED_REASON', taRemark: 'REMARK' };
        var current = null;
        function judge() { var r = selectedRecords('gpnlUnQuality'); if (r.length != 1) { alert('请选择一条到货'); return; } current = r[0]; fillForm(fields, current); showWin('winDetail', true); }
        function saveDetail() { readForm(fields, current); showWin('winDetail', false); saveRows([current]); }
        function saveRows(rows) { if (!rows.length) { alert('请选择到货'); return; } App.direct.SaveUnQuality(JSON.stringify(rows)); }
        function revoke() { var r = selectedRecords('gpnlQuality'); if (!r.length) { alert('请选择已检验的到货'); return; } App.direct.DelQuality(JSON.stringify(r)); }
    </script>
</body>
</html>
