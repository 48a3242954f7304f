<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllPurchaseApplication.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.AllPurchaseApplication" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>全部采购申请</title></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <input type="hidden" name="gpnlDemand_selected" />
        <ext:GridPanel ID="gpnlDemand" runat="server" Title="全部采购申请（点击行查看明细）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfdStart" runat="server" FieldLabel="申请日期从" />
                <ext:DateField ID="dfdEnd" runat="server" FieldLabel="到" />
                <ext:Button ID="Button1" runat="server" Text="查询" Handler="Ext.net.directEvent('sreDemand', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="sreDemand" runat="server" OnReadData="BindDemand"><ext:Model runat="server" IDProperty="DEMAND_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEMAND_ID" Text="申请单号" />
            <ext:Column runat="server" DataIndex="DEMAND_DSCR" Text="申请说明" />
            <ext:Column runat="server" DataIndex="USER_NAME" Text="申请人" />
            <ext:Column runat="server" DataIndex="EXPECT_DATE" Text="期望到货日期" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="申请日期" />
            <ext:RowSelectionModel runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnlSouth" runat="server">
            <ext:GridPanel ID="gpnlDetail" runat="server" Title="申请明细">
                <ext:Store ID="sreDetail" runat="server" OnReadData="BindDetail"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
                <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
                <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
                <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
                <ext:Column runat="server" DataIndex="DEVICE_TAG" Text="设备位号" />
                <ext:Column runat="server" DataIndex="DEMAND_NUM" Text="数量" />
                <ext:Column runat="server" DataIndex="STATUS" Text="状态（0 待采购 1 已列入清单）" />
                <ext:Column runat="server" DataIndex="PURCHASE_NO" Text="采购清单号" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script src="../../BOM/Bom.js"></script>
    <script src="SparePurchase.js"></script>
    <script>pickDemand();</script>
</body>
</html>
