<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AfterSalesFilter.aspx.cs" Inherits="ALSAREL.Site.PTM.Manage.AfterSalesFilter" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后任务单查看</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidType" runat="server" />
        <ext:Hidden ID="hidObjectID" runat="server" />
        <ext:Hidden ID="hdnPackageName" runat="server" />
        <ext:Hidden ID="hidContractType" runat="server" />
        <ext:Panel ID="Panel1" runat="server">
        <ext:Viewport ID="Viewport1" runat="server">
        <ext:Panel ID="Panel10" runat="server">
            <ext:FieldSet ID="FieldSet1" runat="server" Title="任务单">
                <ext:TextField ID="txtTaskId" runat="server" FieldLabel="TaskId" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOM_CONTACTOR" runat="server" FieldLabel="CUSTOM_CONTACTOR" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOM_TELPHONE" runat="server" FieldLabel="CUSTOM_TELPHONE" ReadOnly="true" />
                <ext:TextField ID="txtMATERIAL_NAME" runat="server" FieldLabel="MATERIAL_NAME" ReadOnly="true" />
                <ext:TextField ID="txtHANDLE_PERSON" runat="server" FieldLabel="HANDLE_PERSON" ReadOnly="true" />
            </ext:FieldSet>
            <ext:FieldSet ID="FieldSet2" runat="server" Title="客户">
                <ext:TextField ID="txtCUSTOM_ID" runat="server" FieldLabel="CUSTOM_ID" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOMER_CH_NAME" runat="server" FieldLabel="CUSTOMER_CH_NAME" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOMER_CONTACTOR" runat="server" FieldLabel="CUSTOMER_CONTACTOR" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOMER_ZIPCODE" runat="server" FieldLabel="CUSTOMER_ZIPCODE" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOMER_TEL" runat="server" FieldLabel="CUSTOMER_TEL" ReadOnly="true" />
                <ext:TextField ID="txtCUSTOMER_ADDRESS" runat="server" FieldLabel="CUSTOMER_ADDRESS" ReadOnly="true" />
            </ext:FieldSet>
            <ext:FieldSet ID="FieldSet3" runat="server" Title="订单">
                <ext:TextField ID="txtORDER_ID" runat="server" FieldLabel="ORDER_ID" ReadOnly="true" />
                <ext:TextField ID="txtPROJECT_NAME" runat="server" FieldLabel="PROJECT_NAME" ReadOnly="true" />
                <ext:TextField ID="txtORDER_AMOUNT" runat="server" FieldLabel="ORDER_AMOUNT" ReadOnly="true" />
                <ext:TextField ID="txtPACKING_TYPE" runat="server" FieldLabel="PACKING_TYPE" ReadOnly="true" />
                <ext:TextField ID="txtTRANSPORT_TYPE" runat="server" FieldLabel="TRANSPORT_TYPE" ReadOnly="true" />
                <ext:TextField ID="txtINVOICE_FLAG" runat="server" FieldLabel="INVOICE_FLAG" ReadOnly="true" />
                <ext:TextField ID="txtDESIGN_USER" runat="server" FieldLabel="DESIGN_USER" ReadOnly="true" />
                <ext:TextField ID="txtCONTRACT_ID" runat="server" FieldLabel="CONTRACT_ID" ReadOnly="true" />
            </ext:FieldSet>
            <ext:FieldSet ID="FieldSet4" runat="server" Title="合同">
                <ext:TextField ID="tfdContractID" runat="server" FieldLabel="ContractID" ReadOnly="true" />
                <ext:TextField ID="tfdProjectName" runat="server" FieldLabel="ProjectName" ReadOnly="true" />
                <ext:TextField ID="tfdCustomerName" runat="server" FieldLabel="CustomerName" ReadOnly="true" />
                <ext:TextField ID="tfdShelfCode" runat="server" FieldLabel="ShelfCode" ReadOnly="true" />
                <ext:NumberField ID="nfdContractPrice" runat="server" FieldLabel="ContractPrice" ReadOnly="true" />
                <ext:TextField ID="tfdOwnerName" runat="server" FieldLabel="OwnerName" ReadOnly="true" />
                <ext:DateField ID="dfdContractDate" runat="server" FieldLabel="ContractDate" ReadOnly="true" />
            </ext:FieldSet>
            <ext:FieldSet ID="FieldSet5" runat="server" Title="附件">
            </ext:FieldSet>
        </ext:Panel>
        </ext:Viewport>
        </ext:Panel>
    </form>
</body>
</html>
