<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrcureOrderManage.aspx.cs" Inherits="ALSAREL.Site.PMS.PrcureOrderManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>非标采购订单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <input type="hidden" id="gpOrder_selected" name="gpOrder_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Panel ID="pnlContract" runat="server">
            <ext:GridPanel ID="gpOrder" runat="server" Title="暂存订单（单击行选择）">
                <ext:Toolbar ID="tbOrder" runat="server">
                    <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="doAdd()" />
                    <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="doEdit()" />
                    <ext:Button ID="btnDelete" runat="server" Text="删除" OnDirectClick="DelOrderSelection"
                        Handler="if (confirm('确定删除所选订单？')) Ext.net.directEvent('btnDelete', 'Click', { Values: JSON.stringify(rows('gpOrder', true)) }); return;" />
                    <ext:Button ID="btnDetail" runat="server" Text="明细" Handler="showDetail('gpOrder', 'GetOrderDetail')" />
                </ext:Toolbar>
                <ext:Store ID="sreOrder" runat="server" OnReadData="InitgpOrder">
                    <ext:Model ID="mdlOrder" runat="server" IDProperty="ORDER_ID" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                    <ext:ModelField runat="server" Name="CONTRACT_CODE" />
                    <ext:ModelField runat="server" Name="CONTRACT_PRICE" />
                    <ext:ModelField runat="server" Name="CURRENCY" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                    <ext:ModelField runat="server" Name="REMARK" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单编号" />
                <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="供应商" />
                <ext:Column runat="server" DataIndex="CONTRACT_CODE" Text="合同编号" />
                <ext:Column runat="server" DataIndex="CONTRACT_PRICE" Text="合同金额" />
                <ext:Column runat="server" DataIndex="CURRENCY" Text="币种" />
                <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView1" runat="server" />
                <ext:Grouping ID="Grouping2" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpOrderSubmit" runat="server" Title="已提交订单">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:DateField ID="dfStart" runat="server" FieldLabel="创建日期从" />
                    <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                    <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="Ext.net.directEvent('sreOrderSubmit', 'Read')" />
                    <ext:Button ID="btnView" runat="server" Text="查看" Handler="doView()" />
                    <ext:Button ID="btnPrint" runat="server" Text="打印合同" Handler="doPrint()" />
                    <ext:Button ID="btnSubmitDetail" runat="server" Text="明细" Handler="showDetail('gpOrderSubmit', 'GetOrderDetailSubmit')" />
                    <ext:FileUploadField ID="FileUploadField1" runat="server" Hidden="true" />
                    <ext:Button ID="btnUpload" runat="server" Text="上传" Hidden="true" />
                </ext:Toolbar>
                <ext:Store ID="sreOrderSubmit" runat="server" OnReadData="InitgpOrderSubmit">
                    <ext:Model ID="mdlOrderSubmit" runat="server" IDProperty="ORDER_ID" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                    <ext:ModelField runat="server" Name="CONTRACT_CODE" />
                    <ext:ModelField runat="server" Name="CONTRACT_PRICE" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单编号" />
                <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="供应商" />
                <ext:Column runat="server" DataIndex="CONTRACT_CODE" Text="合同编号" />
                <ext:Column runat="server" DataIndex="CONTRACT_PRICE" Text="合同金额" />
                <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:Grouping ID="Grouping1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <div id="orderDetail"></div>
    </form>
    <script>
        var detailPage = 'PrcureOrderManageInfo.aspx', orderType = '0';
    </script>
    <script src="PmsList.js"></script>
</body>
</html>
