<%@ Page Language="C#" AutoEventWireup="true" CodeFile="OrderConfirm.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderConfirm" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAppendProperty.ascx" TagName="wucAppendProperty" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单确认</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="fpnlOrder" runat="server" Title="订单">
            <ext:Button runat="server" Text="保存订单" Handler="App.direct.SaveOrder()" />
            <ext:TextField ID="tfdOrderID" runat="server" FieldLabel="订单号" ReadOnly="true" />
            <ext:TextField ID="tfdBatchCode" runat="server" FieldLabel="批次号" ReadOnly="true" />
            <ext:TextField ID="tfdCustomer" runat="server" FieldLabel="客户" />
            <ext:Button runat="server" Text="选择客户" Handler="showWin('winCustomerSelect','sreCustomer')" />
            <ext:TextField ID="tfdContactor" runat="server" FieldLabel="联系人" />
            <ext:TextField ID="tfdTelephone" runat="server" FieldLabel="电话" />
            <ext:TextField ID="tfdProjectID" runat="server" FieldLabel="项目编号" />
            <ext:TextField ID="tfdProjectName" runat="server" FieldLabel="项目名称" />
            <ext:ComboBox ID="cbxDesignType" runat="server" FieldLabel="设计类型">
                <ext:ListItem runat="server" Text="方案" Value="1" />
                <ext:ListItem runat="server" Text="标书" Value="2" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxPackingType" runat="server" FieldLabel="包装方式">
                <ext:ListItem runat="server" Text="木箱" Value="木箱" />
                <ext:ListItem runat="server" Text="纸箱" Value="纸箱" />
                <ext:ListItem runat="server" Text="裸装" Value="裸装" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxTransportType" runat="server" FieldLabel="运输方式">
                <ext:ListItem runat="server" Text="汽运" Value="汽运" />
                <ext:ListItem runat="server" Text="铁路" Value="铁路" />
                <ext:ListItem runat="server" Text="海运" Value="海运" />
                <ext:ListItem runat="server" Text="自提" Value="自提" />
            </ext:ComboBox>
            <ext:TextField ID="tfdContractID" runat="server" FieldLabel="合同号" />
            <ext:DateField ID="dfdPlanDeliveryDate" runat="server" FieldLabel="计划交货日期" />
            <ext:NumberField ID="nfdOrderAmount" runat="server" FieldLabel="订单金额" />
            <ext:TextField ID="tfdInvoiceID" runat="server" FieldLabel="发票号" />
            <ext:TextArea ID="txaRemark" runat="server" FieldLabel="备注" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnlOrderDetail" runat="server" Title="产品（点选一行后可修改、删除）">
            <ext:Button ID="btnAddDetail" runat="server" Text="添加产品">
                <ext:DirectEvent runat="server" Name="Click" OnEvent="ResetDetailForm" />
            </ext:Button>
            <ext:Button runat="server" Text="修改产品" Handler="editDetail()" />
            <ext:Button runat="server" Text="删除产品" Handler="deleteDetail()" />
            <ext:Store ID="sreOrderDetail" runat="server" OnReadData="BindOrderDetail">
                <ext:Model ID="modelOrderDetail" runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="REMARK" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="产品编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="描述" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:DirectEvent runat="server" Name="Command" OnEvent="SetDetailForm" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlAccessory" runat="server" Title="备件（点选一行后可改数量、删除）">
            <ext:Button ID="btnAddAccessory" runat="server" Text="添加备件" Handler="showWin('winMaterial','sreMaterial')" />
            <ext:Button runat="server" Text="修改数量" Handler="editAccessory()" />
            <ext:Button runat="server" Text="删除备件" Handler="deleteAccessory()" />
            <ext:Store ID="sreAccessory" runat="server" OnReadData="BindOrderAccessory" OnBeforeStoreChanged="SaveAccessories">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
        <ext:Window ID="winCustomerSelect" runat="server" Title="选择客户（点选一行）" Hidden="true">
            <ext:GridPanel ID="gpnlCustomer" runat="server">
                <ext:Store ID="sreCustomer" runat="server" OnReadData="BindCustomer" AutoLoad="false">
                    <ext:ModelField runat="server" Name="CUSTOM_ID" />
                    <ext:ModelField runat="server" Name="CUSTOMER_CH_NAME" />
                    <ext:ModelField runat="server" Name="CUSTOMER_CONTACTOR" />
                    <ext:ModelField runat="server" Name="CUSTOMER_TEL" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="CUSTOMER_CH_NAME" Text="客户名称" />
                <ext:Column runat="server" DataIndex="CUSTOMER_CONTACTOR" Text="联系人" />
                <ext:Column runat="server" DataIndex="CUSTOMER_TEL" Text="电话" />
                <ext:GridView ID="GridView3" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="winMaterial" runat="server" Title="选择备件（点选后按“选定”）" Hidden="true">
            <ext:GridPanel ID="gpnlMaterial" runat="server">
                <ext:Button ID="btnSelect" runat="server" Text="选定" Handler="addAccessories()" />
                <ext:Store ID="sreMaterial" runat="server" OnReadData="BindMaterial" AutoLoad="false">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:PagingToolbar ID="PagingToolBar3" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="winDetail" runat="server" Title="产品" Hidden="true">
            <ext:FormPanel ID="frmDetail" runat="server">
                <ext:Hidden ID="hidPID" runat="server" />
                <ext:TextField ID="tfdMaterialID" runat="server" FieldLabel="产品编码" />
                <ext:Button runat="server" Text="选择产品" Handler="showWin('winDetailSelect','sreProduct')" />
                <ext:TextField ID="tfdMaterialName" runat="server" FieldLabel="产品名称" />
                <ext:TextField ID="tfdMaterialDscr" runat="server" FieldLabel="描述" />
                <ext:NumberField ID="nfdMaterialNum" runat="server" FieldLabel="数量" />
                <ext:TextField ID="tfdDetailRemark" runat="server" FieldLabel="备注" />
                <uc:wucAppendProperty ID="wucAppendProperty" runat="server" PROPERTY_FUNCTION_ID="MKM_ORDER_DETAIL" />
                <ext:Button ID="btnSaveDetail" runat="server" Text="保存产品" OnDirectClick="SaveDetail" />
                <ext:Button ID="btnCloseTree" runat="server" Text="关闭" Handler="document.getElementById('winDetail').style.display='none'" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="winDetailSelect" runat="server" Title="选择产品（点选一行）" Hidden="true">
            <ext:GridPanel ID="gpnlProduct" runat="server">
                <ext:Store ID="sreProduct" runat="server" OnReadData="BindProduct" AutoLoad="false">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="描述" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="../mkm.js"></script>
    <script src="order.js"></script>
</body>
</html>
