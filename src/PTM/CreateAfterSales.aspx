<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateAfterSales.aspx.cs" Inherits="ALSAREL.Site.PTM.CreateAfterSales" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新建售后任务单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_ID" runat="server" />
        <ext:ObjectHolder ID="DataHolder" runat="server" />
        <ext:Panel ID="Panel1" runat="server" Title="新建售后任务单">
            <ext:Panel ID="Panel11" runat="server">
                <ext:ComboBox ID="cbxMKM_ORDER" runat="server" FieldLabel="客户" DisplayField="CUSTOMER" ValueField="CUSTOMER">
                    <ext:Store ID="loadMKM_ORDER" runat="server" OnReadData="loadMKM_ORDER_ReadData">
                        <ext:ModelField runat="server" Name="CUSTOMER" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button runat="server" Text="取订单" Handler="Ext.net.directEvent('Store1', 'Read')" />
                <ext:ComboBox ID="ComboBox1" runat="server" FieldLabel="订单号" DisplayField="ORDER_ID" ValueField="ORDER_ID">
                    <ext:Store ID="Store1" runat="server" AutoLoad="false" OnReadData="Store1_ReadData">
                        <ext:ModelField runat="server" Name="ORDER_ID" />
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button runat="server" Text="取联系人与批号" Handler="Ext.net.directEvent('loadCONTACTOR', 'Read'); Ext.net.directEvent('StoreBATCH_CODE', 'Read')" />
                <ext:ComboBox ID="cbxCONTACTOR" runat="server" FieldLabel="联系人" DisplayField="CONTACTOR" ValueField="CONTACTOR">
                    <ext:Store ID="loadCONTACTOR" runat="server" AutoLoad="false" OnReadData="loadCONTACTOR_ReadData">
                        <ext:ModelField runat="server" Name="CONTACTOR" />
                        <ext:ModelField runat="server" Name="TELPHONE" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:TextField ID="txtTelPhone" runat="server" FieldLabel="电话" />
                <ext:ComboBox ID="cbxBATCH_CODE" runat="server" FieldLabel="生产批号" DisplayField="BATCH_CODE" ValueField="BATCH_CODE">
                    <ext:Store ID="StoreBATCH_CODE" runat="server" AutoLoad="false" OnReadData="StoreBATCH_CODE_ReadData">
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                        <ext:ModelField runat="server" Name="ORDER_ID" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button runat="server" Text="取产品" Handler="Ext.net.directEvent('LoadOrderBill', 'Read')" />
                <ext:ComboBox ID="cbxProductOrder" runat="server" FieldLabel="产品" DisplayField="MATERIAL_NAME" ValueField="MATERIAL_ID">
                    <ext:Store ID="LoadOrderBill" runat="server" AutoLoad="false" OnReadData="LoadOrderBill_ReadData">
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:TextField ID="txtHANDLE_PERSON" runat="server" FieldLabel="处理人" />
                <ext:ComboBox ID="cbxGuaranteeFlag" runat="server" FieldLabel="保修期内" Value="0">
                    <ext:ListItem runat="server" Text="否" Value="0" />
                    <ext:ListItem runat="server" Text="是" Value="1" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxHandleMethod" runat="server" FieldLabel="处理方式">
                    <ext:ListItem runat="server" Text="现场维修" Value="1" />
                    <ext:ListItem runat="server" Text="返厂维修" Value="2" />
                    <ext:ListItem runat="server" Text="更换备件" Value="3" />
                    <ext:ListItem runat="server" Text="其他" Value="4" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxSatisfactionType" runat="server" FieldLabel="满意度" Value="4">
                    <ext:ListItem runat="server" Text="很满意" Value="1" />
                    <ext:ListItem runat="server" Text="满意" Value="2" />
                    <ext:ListItem runat="server" Text="一般" Value="3" />
                    <ext:ListItem runat="server" Text="未评价" Value="4" />
                </ext:ComboBox>
                <ext:DateField ID="DateHandleDate" runat="server" FieldLabel="处理日期" />
            </ext:Panel>
            <ext:Panel ID="Panel7" runat="server">
                <ext:TextArea ID="txtProblemDscr" runat="server" FieldLabel="问题描述" />
                <ext:TextArea ID="txtReason" runat="server" FieldLabel="原因" />
                <ext:TextArea ID="txtHandleResult" runat="server" FieldLabel="处理结果" />
                <ext:TextArea ID="txtCustomerEvaluation" runat="server" FieldLabel="客户评价" />
            </ext:Panel>
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnCanel" runat="server" Text="关闭" Handler="parent.App.topWindow.close()" />
        </ext:Panel>
    </form>
</body>
</html>
