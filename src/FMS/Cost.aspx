<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Cost.aspx.cs" Inherits="ALSAREL.Site.FMS.Cost" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单成本</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidOrderEditPageID" runat="server" />
        <ext:GridPanel ID="gpnlRecentOrder" runat="server" Title="订单成本">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreRecentOrder')" />
            <ext:Button runat="server" Text="原材料" Handler="var r=selectedOne('gpnlRecentOrder');if(r)App.direct.ShowMaterial(r.MATERIAL_ID,String(r.MATERIAL_NUM),r.P_ID)" />
            <ext:Button runat="server" Text="工时" Handler="var r=selectedOne('gpnlRecentOrder');if(r)App.direct.ShowProcess(r.MATERIAL_ID,String(r.MATERIAL_NUM),r.P_ID)" />
            <ext:Button runat="server" Text="运费" Handler="var r=selectedOne('gpnlRecentOrder');if(r)App.direct.ShowDelivery(r.BATCH_CODE)" />
            <ext:Button runat="server" Text="设计流程" Handler="var r=selectedOne('gpnlRecentOrder');if(r)Ext.net.directEvent('gpnlRecentOrder','Design',{commandName:'Design',orderId:r.ORDER_ID})" />
            <ext:Button runat="server" Text="生产通知流程" Handler="var r=selectedOne('gpnlRecentOrder');if(r)Ext.net.directEvent('gpnlRecentOrder','Produce',{commandName:'Produce',orderId:r.ORDER_ID})" />
            <ext:Store ID="sreRecentOrder" runat="server" OnReadData="BindRecentOrder">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="WLF" />
                <ext:ModelField runat="server" Name="RGF" />
                <ext:ModelField runat="server" Name="YF" />
                <ext:ModelField runat="server" Name="GLF" />
                <ext:ModelField runat="server" Name="SHF" />
                <ext:ModelField runat="server" Name="DistinctFlag" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="WLF" Text="原材料费" />
            <ext:Column runat="server" DataIndex="RGF" Text="人工费" />
            <ext:Column runat="server" DataIndex="YF" Text="运费" />
            <ext:Column runat="server" DataIndex="GLF" Text="管理费" />
            <ext:Column runat="server" DataIndex="SHF" Text="损耗费" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="下单时间" />
            <ext:DirectEvent runat="server" Name="Design" OnEvent="XX" />
            <ext:DirectEvent runat="server" Name="Produce" OnEvent="XX2" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:Grouping ID="Grouping3" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="MaterialWin" runat="server" Title="原材料" Hidden="true">
            <ext:GridPanel ID="Materialgpnl" runat="server">
                <ext:Store ID="sreMaterial" runat="server">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="Amount" />
                    <ext:ModelField runat="server" Name="PRICE_NUM" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="Amount" Text="数量" />
                <ext:Column runat="server" DataIndex="PRICE_NUM" Text="单价" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="ProcessWin" runat="server" Title="工时" Hidden="true">
            <ext:GridPanel ID="Processgpnl" runat="server">
                <ext:Store ID="sreProcess" runat="server">
                    <ext:ModelField runat="server" Name="SECTION_NAME" />
                    <ext:ModelField runat="server" Name="PROCESS_NAME" />
                    <ext:ModelField runat="server" Name="HOUR" />
                    <ext:ModelField runat="server" Name="HOUR_COST" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="SECTION_NAME" Text="工段" />
                <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
                <ext:Column runat="server" DataIndex="HOUR" Text="工时" />
                <ext:Column runat="server" DataIndex="HOUR_COST" Text="工时单价" />
                <ext:GridView ID="GridView3" runat="server" />
                <ext:Grouping ID="Grouping1" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="DeliveryWin" runat="server" Title="运费" Hidden="true">
            <ext:GridPanel ID="Deliverygpnl" runat="server">
                <ext:Store ID="sreDelivery" runat="server">
                    <ext:ModelField runat="server" Name="DELIVERY_NO" />
                    <ext:ModelField runat="server" Name="LOGISTICS_COMPANY" />
                    <ext:ModelField runat="server" Name="WAYBILL_NO" />
                    <ext:ModelField runat="server" Name="DELIVERY_COST" />
                    <ext:ModelField runat="server" Name="SEND_DATE" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="DELIVERY_NO" Text="出货单号" />
                <ext:Column runat="server" DataIndex="LOGISTICS_COMPANY" Text="物流公司" />
                <ext:Column runat="server" DataIndex="WAYBILL_NO" Text="运单号" />
                <ext:Column runat="server" DataIndex="DELIVERY_COST" Text="运费" />
                <ext:Column runat="server" DataIndex="SEND_DATE" Text="发货日期" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:Grouping ID="Grouping2" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>function ViewProcess(id) { popup('../MKM/ProcessView.ashx?ProcessInstanceID=' + id); }</script>
</body>
</html>
