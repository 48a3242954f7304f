<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BillConfirm.aspx.cs" Inherits="ALSAREL.Site.MMS.BillConfirm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>料单确认</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidMenuID" runat="server" />
        <ext:GridPanel ID="gpnlUnHandledOrder" runat="server" Title="待确认">
            <ext:Button ID="Button3" runat="server" Text="刷新" Handler="readStore('sreUnHandledOrder')" />
            <ext:Button runat="server" Text="确认料单" Handler="var r=selectedOne('gpnlUnHandledOrder');if(r)popup('BillConfirmDetail.aspx?ProcessInstanceID='+r.PROCESSINSTANCEID+'&ActivityGUID='+r.ACTIVITY_GUID)" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交" Handler="Ext.net.directEvent('gpnlUnHandledOrder','Submit',{Values:JSON.stringify(selectedRecords('gpnlUnHandledOrder'))})" />
            <ext:Store ID="sreUnHandledOrder" runat="server" OnReadData="sreUnHandledOrder_ReadData">
                <ext:ModelField runat="server" Name="DESIGN_BATCH_ID" />
                <ext:ModelField runat="server" Name="PROCESSINSTANCEID" />
                <ext:ModelField runat="server" Name="ACTIVITY_GUID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="DESIGN_BATCH_ID" Text="设计批次" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="提交时间" />
            <ext:Grouping ID="Grouping1" runat="server" />
            <ext:DirectEvent runat="server" Name="Submit" OnEvent="btnSubmit_Event" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlHandledOrder" runat="server" Title="已确认">
            <ext:Button ID="Button1" runat="server" Text="刷新" Handler="readStore('sreHandledOrder')" />
            <ext:Button runat="server" Text="查看" Handler="var r=selectedOne('gpnlHandledOrder');if(r)popup('BillConfirmView.aspx?IsRedirect=1&ProcessInstanceID='+r.PROCESSINSTANCEID)" />
            <ext:Button ID="btnCancel" runat="server" Text="撤销" Handler="Ext.net.directEvent('gpnlHandledOrder','Cancel',{Values:JSON.stringify(selectedRecords('gpnlHandledOrder'))})" />
            <ext:Store ID="sreHandledOrder" runat="server" OnReadData="sreHandledOrder_ReadData">
                <ext:ModelField runat="server" Name="DESIGN_BATCH_ID" />
                <ext:ModelField runat="server" Name="PROCESSINSTANCEID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="DESIGN_BATCH_ID" Text="设计批次" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="提交时间" />
            <ext:Grouping ID="Grouping2" runat="server" />
            <ext:DirectEvent runat="server" Name="Cancel" OnEvent="btnCancel_Event" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>function onPopupClosed() { readStore('sreUnHandledOrder'); readStore('sreHandledOrder'); }</script>
</body>
</html>
