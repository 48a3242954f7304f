<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InstrumentAddForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.InstrumentAddForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增计量器具</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
            <ext:Hidden ID="hdnPID" runat="server" Name="P_ID" />
            <ext:Hidden ID="hdnDepartment" runat="server" Name="DEPT_ID" />
            <ext:Hidden ID="hdnClassification" runat="server" Name="SORT_ID" />
            <ext:DropDownField ID="ddfDepartment" runat="server" FieldLabel="所属部门" Name="DEPT_NAME">
                <ext:TreePanel ID="tpnlDepartment" runat="server" Listeners-ItemClick-Handler="pick('ddfDepartment', 'hdnDepartment', record.data);" />
            </ext:DropDownField>
            <ext:DropDownField ID="ddlClassification" runat="server" FieldLabel="类型" Name="SORT_NAME">
                <ext:TreePanel ID="tpnlSort" runat="server" Listeners-ItemClick-Handler="pick('ddlClassification', 'hdnClassification', record.data);" />
            </ext:DropDownField>
            <ext:TextField ID="MEASURE_ID" runat="server" FieldLabel="计量器具编码" />
            <ext:TextField ID="MEASURE_NAME" runat="server" FieldLabel="计量器具名称" />
            <ext:TextField ID="MEASURE_DSCR" runat="server" FieldLabel="计量器具描述" />
            <ext:TextField ID="MANAGER" runat="server" FieldLabel="负责人" />
            <ext:TextField ID="ABC_TYPE" runat="server" FieldLabel="ABC分类" />
            <ext:TextField ID="SPEC" runat="server" FieldLabel="规格型号" />
            <ext:TextField ID="MANUFACTURER" runat="server" FieldLabel="制造商" />
            <ext:TextField ID="SUPPLIER" runat="server" FieldLabel="供应商" />
            <ext:TextField ID="ASSET_CODE" runat="server" FieldLabel="资产编码" />
            <ext:NumberField ID="PURCHASE_PRICE" runat="server" FieldLabel="采购价格" />
            <ext:TextField ID="MANUFACTURING_NO" runat="server" FieldLabel="出厂编号" />
            <ext:TextField ID="MEASUREMENT_RANGE" runat="server" FieldLabel="测量范围" />
            <ext:TextField ID="ACCURACY" runat="server" FieldLabel="准确度" />
            <ext:TextField ID="CERTIFICATE_NO" runat="server" FieldLabel="证书编号" />
            <ext:TextField ID="POSITION" runat="server" FieldLabel="安放位置" />
            <ext:NumberField ID="INSPECTION_CYCLE" runat="server" FieldLabel="检验周期（月）" />
            <ext:NumberField ID="SEQ_NO" runat="server" FieldLabel="序号" />
            <ext:TextArea ID="REMARK" runat="server" FieldLabel="备注" />
            <ext:DateField ID="DateField1" runat="server" FieldLabel="出厂日期" Name="PRODUCTION_DATE" />
            <ext:DateField ID="DateField2" runat="server" FieldLabel="有效期" Name="VALIDITY_PERIOD" />
            <ext:DateField ID="DateField3" runat="server" FieldLabel="启用日期" Name="ENABLE_DATE" />
            <ext:DateField ID="DateField4" runat="server" FieldLabel="建档日期" Name="CREATE_DATE" ReadOnly="true" />
            <ext:SelectBox ID="SelectBox1" runat="server" FieldLabel="检验方式" Name="INSPECT_TYPE" DisplayField="NAME" ValueField="CODE">
                <ext:Store ID="sreInspectType" runat="server" OnReadData="sreInspectType_ReadData">
                    <ext:Model ID="Model3" runat="server" IDProperty="CODE" />
                </ext:Store>
            </ext:SelectBox>
            <ext:SelectBox ID="sbxInspectDept" runat="server" FieldLabel="检验机构" Name="INSPECT_DEPT_ID" DisplayField="DEPT_NAME" ValueField="DEPT_ID">
                <ext:Store ID="sreInspectDept" runat="server" OnReadData="InitInspectDept">
                    <ext:Model ID="mdlInspectDept" runat="server" IDProperty="DEPT_ID" />
                </ext:Store>
            </ext:SelectBox>
            <ext:Button ID="btnSave" runat="server" Text="保存基本信息" Handler="fillJson();" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
        <a href="#" onclick="Ext.net.directEvent('fpnlInstrumentPara', 'Activate');return false;">计量器具参数</a>
        <ext:FormPanel ID="fpnlInstrumentPara" runat="server" Title="计量器具参数">
            <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlInstrumentPara_Activate" />
        </ext:FormPanel>
        <ext:Button ID="btnSaveParaInfo" runat="server" Text="保存参数" Handler="fillParaJson();" OnDirectClick="btnSaveParaInfo_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script>
        function pick(field, hidden, node) { document.getElementById(field + '_input').value = node.text; document.getElementById(hidden).value = node.id; }
        // 表单各字段（ID 或 Name 即台账的列名）合为 JSON
        function fillJson() {
            var o = {};
            [].forEach.call(document.querySelectorAll('#fpnlBasicInfo input[name], #fpnlBasicInfo textarea, #fpnlBasicInfo select'), function (i) { if (i.value !== '') o[i.dataset.name || i.name] = i.value; });
            o.P_ID = document.getElementById('hdnPID').value;
            o.DEPT_ID = document.getElementById('hdnDepartment').value; o.DEPT_NAME = document.getElementById('ddfDepartment_input').value;
            o.SORT_ID = document.getElementById('hdnClassification').value; o.SORT_NAME = document.getElementById('ddlClassification_input').value;
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
        // 参数：{参数ID: 值}
        function fillParaJson() { var o = {}; [].forEach.call(document.querySelectorAll('#fpnlInstrumentPara input[data-name]'), function (i) { o[i.dataset.name] = i.value; }); document.getElementById('hdnParaJson').value = JSON.stringify(o); }
    </script>
</body>
</html>
