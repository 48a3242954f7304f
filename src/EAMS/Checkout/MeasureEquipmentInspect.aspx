<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MeasureEquipmentInspect.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.MeasureEquipmentInspect" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计量设备检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnJsonRecord" runat="server" />
        <ext:Hidden ID="hdnYear" runat="server" />
        <ext:Hidden ID="hdnToExcel" runat="server" />
        <ext:Hidden ID="FormatType" runat="server" Text="xls" />
        <ext:GridPanel ID="gpnlUnPlanMeasure" runat="server" Title="待检验计划（点击行录入检验结果）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnRefreshPlan" runat="server" Text="刷新" Handler="Ext.net.directEvent('sreUnPlanMeasure', 'Read')" />
                <ext:Button ID="btnExportUn" runat="server" Text="导出Excel" Handler="exportGrid('sreUnPlanMeasure')" />
            </ext:Toolbar>
            <ext:Store ID="sreUnPlanMeasure" runat="server" OnReadData="sreUnPlanMeasure_ReadData" OnSubmitData="sreUnPlanMeasure_SubmitData" />
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="计划检验日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
            <ext:Column runat="server" DataIndex="INSPECT_DETAILS" Text="检验内容" />
            <ext:Column runat="server" DataIndex="INSPECT_PERSON" Text="检验人" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
        <ext:FormPanel ID="fplDetail" runat="server" Title="录入检验结果" Hidden="true">
            <ext:Hidden ID="hidObjectID" runat="server" />
            <ext:DateField ID="unNEXT_DATE" runat="server" FieldLabel="检验日期" />
            <ext:TextField ID="unINSPECT_PERSON" runat="server" FieldLabel="检验人" />
            <ext:SelectBox ID="sbInspect" runat="server" FieldLabel="检验类型" DisplayField="NAME" ValueField="CODE">
                <ext:Store ID="sreInspectType" runat="server" OnReadData="sreInspectType_ReadData"><ext:Model ID="Model2" runat="server" /></ext:Store>
            </ext:SelectBox>
            <ext:SelectBox ID="sbxInspectDept" runat="server" FieldLabel="检验部门" DisplayField="DEPT_NAME" ValueField="DEPT_ID">
                <ext:Store ID="sreInspectDept" runat="server" OnReadData="InitInspectDept"><ext:Model ID="mdlInspectDept" runat="server" /></ext:Store>
            </ext:SelectBox>
            <ext:DateField ID="unVALIDITY_DATE" runat="server" FieldLabel="有效期至" />
            <ext:TextField ID="unCERTIFICATE_CODING" runat="server" FieldLabel="证书编号" />
            <ext:TextField ID="unCERTIFICATE_NAME" runat="server" FieldLabel="证书名称" />
            <ext:TextField ID="REMARK_NEW" runat="server" FieldLabel="备注" />
            <ext:Panel ID="pnlUploader" runat="server" Title="附件" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" Handler="setField('hdnJson', JSON.stringify(pendingJson()))" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnlPlanMeasure" runat="server" Title="检验记录（点击行修改）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnPlanSpecialEquipmentEdit" runat="server" Text="修改" Handler="editRecord()" />
                <ext:DateField ID="dfdStart" runat="server" FieldLabel="从" />
                <ext:DateField ID="dfdEnd" runat="server" FieldLabel="到" />
                <ext:Button ID="Button1" runat="server" Text="查询" Handler="Ext.net.directEvent('srePlanMeasure', 'Read')" />
                <ext:Button ID="Button2" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanMeasure', 'Read')" />
                <ext:Button ID="btnExport" runat="server" Text="导出Excel" Handler="exportGrid('srePlanMeasure')" />
            </ext:Toolbar>
            <ext:Store ID="srePlanMeasure" runat="server" OnReadData="srePlanMeasure_ReadData" OnSubmitData="srePlanMeasure_SubmitData" />
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="INSPECT_DATE" Text="检验日期" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="VALIDITY_DATE" Text="有效期至" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
            <ext:Column runat="server" DataIndex="INSPECT_PERSON" Text="检验人" />
            <ext:Column runat="server" DataIndex="CERTIFICATE_CODING" Text="证书编号" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Grouping ID="Grouping2" runat="server" />
        </ext:GridPanel>
        <ext:FormPanel ID="fpnlRecord" runat="server" Title="修改检验记录" Hidden="true">
            <ext:Hidden ID="hdnRecordId" runat="server" />
            <ext:DateField ID="INSPECT_DATE" runat="server" FieldLabel="检验日期" />
            <ext:TextField ID="INSPECT_PERSON" runat="server" FieldLabel="检验人" />
            <ext:SelectBox ID="SelectBox1" runat="server" FieldLabel="检验类型" DisplayField="NAME" ValueField="CODE">
                <ext:Store ID="sreInspectType1" runat="server" OnReadData="sreInspectType1_ReadData"><ext:Model ID="Model3" runat="server" /></ext:Store>
            </ext:SelectBox>
            <ext:SelectBox ID="sbxInspectRecordDept" runat="server" FieldLabel="检验部门" DisplayField="DEPT_NAME" ValueField="DEPT_ID">
                <ext:Store ID="Store1" runat="server" OnReadData="InitInspectRecordDept"><ext:Model ID="Model1" runat="server" /></ext:Store>
            </ext:SelectBox>
            <ext:DateField ID="VALIDITY_DATE" runat="server" FieldLabel="有效期至" />
            <ext:TextField ID="CERTIFICATE_CODING" runat="server" FieldLabel="证书编号" />
            <ext:TextField ID="CERTIFICATE_NAME" runat="server" FieldLabel="证书名称" />
            <ext:TextField ID="REMARK" runat="server" FieldLabel="备注" />
            <ext:Panel ID="pnlRecord" runat="server" Title="附件" />
            <ext:Button ID="Button4" runat="server" Text="保存" OnDirectClick="btnSaveRecord_Click" Handler="setField('hdnJsonRecord', JSON.stringify(recordJson()))" />
        </ext:FormPanel>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        function exportGrid(storeId) { var f = document.forms[0], i = document.createElement('input'); i.type = 'hidden'; i.name = '__DirectEvent'; i.value = storeId + '.Submit'; f.appendChild(i); f.method = 'post'; f.submit(); f.removeChild(i); }
        var pending = null, record = null;
        function pendingJson() { var r = Object.assign({}, pending); r.NEXT_DATE = field('unNEXT_DATE') || r.NEXT_DATE; r.INSPECT_PERSON = field('unINSPECT_PERSON'); r.INSPECT_TYPE = field('sbInspect'); r.INSPECT_DEPT_ID = field('sbxInspectDept'); r.VALIDITY_DATE = field('unVALIDITY_DATE') || null; r.CERTIFICATE_CODING = field('unCERTIFICATE_CODING'); r.CERTIFICATE_NAME = field('unCERTIFICATE_NAME'); return r; }
        function recordJson() { var r = Object.assign({}, record); ['INSPECT_DATE', 'VALIDITY_DATE', 'INSPECT_PERSON', 'CERTIFICATE_CODING', 'CERTIFICATE_NAME', 'REMARK'].forEach(function (k) { r[k] = field(k) || null; }); r.INSPECT_TYPE = field('SelectBox1'); r.INSPECT_DEPT_ID = field('sbxInspectRecordDept'); return r; }
        function show(id) { document.getElementById(id).style.display = ''; }
        function editRecord() { if (!record) { alert('请选择一条记录'); return; } show('fpnlRecord'); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            if (tr.closest('#gpnlUnPlanMeasure')) {
                pending = r; setField('unNEXT_DATE', day(r.NEXT_DATE)); setField('unINSPECT_PERSON', r.INSPECT_PERSON); setField('sbInspect', r.INSPECT_TYPE); setField('sbxInspectDept', r.INSPECT_DEPT_ID);
                setField('hidObjectID', r.RECORD_ID); show('fplDetail'); App.direct.LoadPage();
            } else if (tr.closest('#gpnlPlanMeasure')) {
                record = r; setField('hdnRecordId', r.P_ID); ['INSPECT_PERSON', 'CERTIFICATE_CODING', 'CERTIFICATE_NAME', 'REMARK'].forEach(function (k) { setField(k, r[k]); });
                setField('INSPECT_DATE', day(r.INSPECT_DATE)); setField('VALIDITY_DATE', day(r.VALIDITY_DATE)); setField('SelectBox1', r.INSPECT_TYPE); setField('sbxInspectRecordDept', r.INSPECT_DEPT_ID);
                setField('hidObjectID', r.P_ID); show('fpnlRecord'); App.direct.LoadPageRecord();
            }
        });
    </script>
</body>
</html>
