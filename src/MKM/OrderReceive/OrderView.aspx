<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderView.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderView1" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAppendProperty.ascx" TagName="wucAppendProperty" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单查看</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="fpnlOrder" runat="server" Title="订单">
            <ext:TextField ID="tfdOrderID" runat="server" FieldLabel="订单号" />
            <ext:TextField ID="tfdBatchCode" runat="server" FieldLabel="批次号" />
            <ext:TextField ID="tfdCustomer" runat="server" FieldLabel="客户" />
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
        <ext:GridPanel ID="gpnlOrderDetail" runat="server" Title="产品">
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
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlAccessory" runat="server" Title="备件">
            <ext:Store ID="sreAccessory" runat="server" OnReadData="BindOrderAccessory">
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
        <ext:Button runat="server" Text="刷新附件" Handler="App.direct.RefreshAttachment()" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
        <uc:wucAppendProperty ID="wucAppendProperty" runat="server" PROPERTY_FUNCTION_ID="MKM_ORDER_DETAIL" Visible="false" />
    </form>
    <script src="../mkm.js"></script>
</body>
</html>
