<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnQualityDealRecord.aspx.cs" Inherits="ALSAREL.Site.QMS.UnQualityDealRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>不合格品处理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:TabPanel ID="tpnlInfo" runat="server">
        <ext:GridPanel ID="gpnlArrivalUnDeal" runat="server" Title="到货不合格（未处理）">
            <ext:Button ID="btnEditArrivalUnDeal" runat="server" Text="处理" Handler="edit('gpnlArrivalUnDeal', 'winArrival')" />
            <ext:Button ID="btnRefreshArrivalUnDeal" runat="server" Text="刷新" Handler="readStore('sreArrivalUnDeal')" />
            <ext:Store ID="sreArrivalUnDeal" runat="server" OnReadData="InitArrivalUnDeal">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号/工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:GroupingSummary ID="GroupingSummary2" runat="server" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlArrivalDeal" runat="server" Title="到货不合格（已处理）">
            <ext:Button ID="btnEditArrivalDeal" runat="server" Text="处理" Handler="edit('gpnlArrivalDeal', 'winArrival')" />
            <ext:Button ID="btnRefreshArrivalDeal" runat="server" Text="刷新" Handler="readStore('sreArrivalDeal')" />
            <ext:Store ID="sreArrivalDeal" runat="server" OnReadData="InitArrivalDeal">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号/工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:Column runat="server" DataIndex="STATUS" Text="状态(1已处理)" />
            <ext:Column runat="server" DataIndex="DEAL_DATE" Text="处理日期" />
            <ext:Column runat="server" DataIndex="DEAL_CONDITION" Text="处理情况" />
            <ext:GroupingSummary ID="GroupingSummary3" runat="server" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlManufactureUnDeal" runat="server" Title="生产不合格（未处理）">
            <ext:Button ID="btnEditManufactureUnDeal" runat="server" Text="处理" Handler="edit('gpnlManufactureUnDeal', 'winManufacture')" />
            <ext:Button ID="btnRefreshManufactureUnDeal" runat="server" Text="刷新" Handler="readStore('sreManufactureUnDeal')" />
            <ext:Store ID="sreManufactureUnDeal" runat="server" OnReadData="InitManufactureUnDeal">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号/工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlManufactureDeal" runat="server" Title="生产不合格（已处理）">
            <ext:Button ID="btnEditManufactureDeal" runat="server" Text="处理" Handler="edit('gpnlManufactureDeal', 'winManufacture')" />
            <ext:Button ID="btnRefreshManufactureDeal" runat="server" Text="刷新" Handler="readStore('sreManufactureDeal')" />
            <ext:Store ID="sreManufactureDeal" runat="server" OnReadData="InitManufactureDeal">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="行号/工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEST_NUM" Text="检验数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_NUM" Text="不合格数量" />
            <ext:Column runat="server" DataIndex="UNQUALIFIED_REASON" Text="不合格原因" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:Column runat="server" DataIndex="STATUS" Text="状态(1已处理)" />
            <ext:Column runat="server" DataIndex="DEAL_DATE" Text="处理日期" />
            <ext:Column runat="server" DataIndex="DEAL_CONDITION" Text="处理情况" />
            <ext:GroupingSummary ID="GroupingSummary4" runat="server" />
            <ext:GridView ID="GridView3" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winArrival" runat="server" Title="不合格品处理" Hidden="true">
            <ext:FormPanel ID="fplArrival" runat="server">
                <ext:TextField ID="tfArrivalPId" runat="server" FieldLabel="P_ID" ReadOnly="true" />
                <ext:TextField ID="tfArrivalSeqNo" runat="server" FieldLabel="序号" ReadOnly="true" />
                <ext:TextField ID="tfArrivalItemId" runat="server" FieldLabel="行号/工序" ReadOnly="true" />
                <ext:TextField ID="tfArrivalOrderId" runat="server" FieldLabel="订单号" ReadOnly="true" />
                <ext:TextField ID="tfArrivalMaterialId" runat="server" FieldLabel="物料编号" ReadOnly="true" />
                <ext:TextField ID="tfArrivalMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
                <ext:TextField ID="tfArrivalTestNum" runat="server" FieldLabel="检验数量" ReadOnly="true" />
                <ext:NumberField ID="nfArrivalUnQualifiedNum" runat="server" FieldLabel="不合格数量" ReadOnly="true" />
                <ext:TextArea ID="taArrivalUnqualifiedReason" runat="server" FieldLabel="不合格原因" ReadOnly="true" />
                <ext:SelectBox ID="slbArrivalStatus" runat="server" FieldLabel="处理状态">
                    <ext:ListItem runat="server" Text="未处理" Value="0" />
                    <ext:ListItem runat="server" Text="已处理" Value="1" />
                </ext:SelectBox>
                <ext:DateField ID="dfArrivalDealDate" runat="server" FieldLabel="处理日期" />
                <ext:TextArea ID="taArrivalDealCondition" runat="server" FieldLabel="处理情况" />
                <ext:TextArea ID="taArrivalRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveArrival" Handler="save('Button1')" />
                <ext:Button ID="Button2" runat="server" Text="取消" Handler="showWin('winArrival', false)" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="winManufacture" runat="server" Title="不合格品处理" Hidden="true">
            <ext:FormPanel ID="fplManufacture" runat="server">
                <ext:TextField ID="tfManufacturePId" runat="server" FieldLabel="P_ID" ReadOnly="true" />
                <ext:TextField ID="tfManufactureSeqNo" runat="server" FieldLabel="序号" ReadOnly="true" />
                <ext:TextField ID="tfManufactureItemId" runat="server" FieldLabel="行号/工序" ReadOnly="true" />
                <ext:TextField ID="tfManufactureOrderId" runat="server" FieldLabel="订单号" ReadOnly="true" />
                <ext:TextField ID="tfManufactureProcessId" runat="server" FieldLabel="工序ID" ReadOnly="true" />
                <ext:TextField ID="tfManufactureBillId" runat="server" FieldLabel="清单行" ReadOnly="true" />
                <ext:TextField ID="tfManufactureMaterialId" runat="server" FieldLabel="物料编号" ReadOnly="true" />
                <ext:TextField ID="tfManufactureMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
                <ext:TextField ID="tfManufactureTestNum" runat="server" FieldLabel="检验数量" ReadOnly="true" />
                <ext:NumberField ID="nfManufactureUnQualifiedNum" runat="server" FieldLabel="不合格数量" ReadOnly="true" />
                <ext:TextArea ID="taManufactureUnqualifiedReason" runat="server" FieldLabel="不合格原因" ReadOnly="true" />
                <ext:SelectBox ID="slManufacturebStatus" runat="server" FieldLabel="处理状态">
                    <ext:ListItem runat="server" Text="未处理" Value="0" />
                    <ext:ListItem runat="server" Text="已处理" Value="1" />
                </ext:SelectBox>
                <ext:DateField ID="dfManufactureDealDate" runat="server" FieldLabel="处理日期" />
                <ext:TextArea ID="taManufactureDealCondition" runat="server" FieldLabel="处理情况" />
                <ext:TextArea ID="taManufactureRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="Button3" runat="server" Text="保存" OnDirectClick="SaveManufacture" Handler="save('Button3')" />
                <ext:Button ID="Button4" runat="server" Text="取消" Handler="showWin('winManufacture', false)" />
            </ext:FormPanel>
        </ext:Window>
        </ext:TabPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script src="qms.js"></script>
    <script>
        // 窗口字段与记录的对应：前缀 Arrival / Manufacture；保存按钮先把记录写入 hdnJson，再由其 DirectEvent 提交
        function fieldsOf(p) {
            var f = { PId: 'P_ID', SeqNo: 'SEQ_NO', ItemId: 'ITEM_ID', OrderId: 'ORDER_ID', MaterialId: 'MATERIAL_ID', MaterialName: 'MATERIAL_NAME', TestNum: 'TEST_NUM', ProcessId: 'PROCESS_ID', BillId: 'BILL_ID' }, r = {};
            for (var k in f) r['tf' + p + k] = f[k];
            r['nf' + p + 'UnQualifiedNum'] = 'UNQUALIFIED_NUM'; r['ta' + p + 'UnqualifiedReason'] = 'UNQUALIFIED_REASON'; r[p == 'Arrival' ? 'slbArrivalStatus' : 'slManufacturebStatus'] = 'STATUS';
            r['df' + p + 'DealDate'] = 'DEAL_DATE'; r['ta' + p + 'DealCondition'] = 'DEAL_CONDITION'; r['ta' + p + 'Remark'] = 'REMARK';
            return r;
        }
        var current = null;
        function edit(grid, win) { var r = selectedRecords(grid); if (r.length != 1) { alert('请选择一条记录'); return; } current = r[0]; fillForm(fieldsOf(win.substring(3)), current); showWin(win, true); }
        function save(button) {
            var p = button == 'Button1' ? 'Arrival' : 'Manufacture', rec = readForm(fieldsOf(p), current);
            document.getElementById('hdnJson').value = JSON.stringify(rec);
        }
    </script>
</body>
</html>
