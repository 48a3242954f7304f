<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrcureOrderManageInfo.aspx.cs" Inherits="ALSAREL.Site.PMS.PrcureOrderManageInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>非标采购订单编辑</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ext:Hidden ID="hdProcessGUID" runat="server" />
        <ext:Hidden ID="hdActivityGUID" runat="server" />
        <ext:Hidden ID="GYS" runat="server" />
        <ext:Toolbar ID="Toolbar3" runat="server">
            <ext:Button ID="btnAddSave" runat="server" Text="保存" Handler="saveOrder()" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交审批" Handler="App.direct.Submit(document.getElementById('allUsers').value)" />
            <ext:Button ID="btnFile" runat="server" Text="上传附件" Handler="document.getElementById('winFileUpload').style.display=''" />
        </ext:Toolbar>
        <label>下一步审批人（空为流程定义的审批人）<input type="text" id="allUsers" readonly="readonly" /></label>
        <button type="button" onclick="chooseUsers()">选择审批人</button>
        <iframe id="popup" style="width:100%;height:300px;border:0;display:none"></iframe>
        <ext:Panel ID="pContractInfo" runat="server" Title="订单信息">
            <ext:FormPanel ID="pPanel" runat="server">
                <ext:TextField ID="txtOrderId" runat="server" FieldLabel="订单编号" IsRemoteValidation="true" OnRemoteValidation="CheckField"
                    onchange="Ext.net.directEvent('txtOrderId', 'RemoteValidation')" />
                <ext:DateField ID="TxtDate" runat="server" FieldLabel="日期" />
                <ext:ComboBox ID="sbxSupplier" runat="server" FieldLabel="供应商" DisplayField="SUPPLIER_NAME" ValueField="SUPPLIER_ID"
                    onchange="Ext.net.directEvent('sbxSupplier', 'Select')">
                    <ext:Store ID="sreSupplier" runat="server" AutoLoad="false">
                        <ext:ModelField runat="server" Name="SUPPLIER_ID" />
                        <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                    </ext:Store>
                    <ext:DirectEvent runat="server" Name="Select" OnEvent="sbxSupplier_DirectChange" />
                </ext:ComboBox>
                <ext:TextField ID="txtArrivalContractor" runat="server" FieldLabel="联系人" />
                <ext:TextField ID="txtArrivalTelphone" runat="server" FieldLabel="联系电话" />
                <ext:TextField ID="txtContractCode" runat="server" FieldLabel="合同编号" />
                <ext:TextField ID="txtContractPrice" runat="server" FieldLabel="合同金额" />
                <ext:TextField ID="txtInvoiceCode" runat="server" FieldLabel="发票号" />
                <ext:NumberField ID="txtDiscount" runat="server" FieldLabel="折扣" />
                <ext:ComboBox ID="cbxCurrency" runat="server" FieldLabel="币种">
                    <ext:ListItem runat="server" Text="人民币" Value="人民币" />
                    <ext:ListItem runat="server" Text="美元" Value="美元" />
                    <ext:ListItem runat="server" Text="欧元" Value="欧元" />
                </ext:ComboBox>
                <ext:TextField ID="txtArrivalAddress" runat="server" FieldLabel="到货地址" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
            </ext:FormPanel>
        </ext:Panel>
        <ext:Panel ID="Panel2" runat="server" Title="采购项（单击行勾选下单，双击数量、单价、到货日期、备注修改）">
            <ext:GridPanel ID="gpOrder" runat="server">
                <ext:Store ID="sreOrder" runat="server" OnReadData="InitSupplierOrder">
                    <ext:Model ID="mdlOrder" runat="server" IDProperty="DEMAND_ID" />
                    <ext:ModelField runat="server" Name="DEMAND_ID" />
                    <ext:ModelField runat="server" Name="FLAG" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="MATERIAL_PRICE" />
                    <ext:ModelField runat="server" Name="PLAN_ARRIVAL_DATE" />
                    <ext:ModelField runat="server" Name="REMARK" />
                    <ext:ModelField runat="server" Name="CURRENCY" />
                    <ext:ModelField runat="server" Name="SEQ_NO" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="DEMAND_ID" Text="需求" />
                <ext:Column runat="server" DataIndex="FLAG" Text="下单" />
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
                <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                <ext:Column runat="server" DataIndex="MATERIAL_PRICE" Text="单价" />
                <ext:Column runat="server" DataIndex="PLAN_ARRIVAL_DATE" Text="到货日期" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:GridView ID="GridView4" runat="server" />
            </ext:GridPanel>
            <ext:Button ID="btnDeleteDemand" runat="server" Text="删除需求" Handler="deleteDemand()" />
        </ext:Panel>
        <ext:Window ID="winFileUpload" runat="server" Title="上传附件" Hidden="true">
            <ext:GridPanel ID="UploadGrid" runat="server">
                <ext:TextField ID="txtFilePath" runat="server" FieldLabel="保存到上传目录下的子目录" />
                <ext:MultiUpload ID="MultiUpload1" runat="server" OnFileUpload="MultiUpload1_FileUpload" />
                <ext:Button ID="btnStartUpload" runat="server" Text="开始上传" Handler="upload()" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script>
        function chooseUsers() {
            var f = document.getElementById('popup');
            f.src = '../BOM/NextStepUsersSelect.aspx?ProcessGUID=' + document.getElementById('hdProcessGUID').value + '&ActivityGUID=' + document.getElementById('hdActivityGUID').value;
            f.style.display = '';
        }
        function setNextUsers(users) { document.getElementById('allUsers').value = users; document.getElementById('popup').style.display = 'none'; }
    </script>
    <script>var postAll = true, editCols = { 6: 'MATERIAL_NUM', 7: 'MATERIAL_PRICE', 8: 'PLAN_ARRIVAL_DATE', 9: 'REMARK' };</script>
    <script src="PmsOrder.js"></script>
</body>
</html>
