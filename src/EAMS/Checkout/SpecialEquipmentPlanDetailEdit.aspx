<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialEquipmentPlanDetailEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.SpecialEquipmentPlanDetailEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计划设备</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:GridPanel ID="gpnlUnEquipment" runat="server" Title="未加入计划的设备">
            <ext:Store ID="sreUnEquipment" runat="server" OnReadData="InitUnEquipment"><ext:Model ID="mdlUnEquipment" runat="server" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlAlreadyEquipment" runat="server" Title="已加入计划的设备">
            <ext:Store ID="sreAlreadyEquipment" runat="server" OnReadData="InitAlreadyEquipment"><ext:Model ID="mdlAlreadyEquipment" runat="server" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
        </ext:GridPanel>
    </form>
</body>
</html>
