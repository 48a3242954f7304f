<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairTaskDetail.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.DeviceRepairTaskDetail" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/Device/wucChooseDevice.ascx" TagName="wucChooseDevice" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修任务</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Toolbar ID="Toolbar3" runat="server">
            <ext:Button ID="btnAddSave" runat="server" Text="保存" Disabled="true" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交" Disabled="true" />
        </ext:Toolbar>
        <ext:Panel ID="pnlOrderManage" runat="server" Title="维修任务">
            <ext:FormPanel ID="fpnlOrder" runat="server">
                <ext:Hidden ID="hdnPid" runat="server" />
                <ext:Hidden ID="hdnDeviceId" runat="server" />
                <ext:Hidden ID="Hidden1" runat="server" />
                <uc:wucChooseDevice ID="wucChooseDevice" runat="server" />
                <ext:TextField ID="txtPlanName" runat="server" FieldLabel="任务名称" />
                <ext:TextField ID="txtPlanId" runat="server" FieldLabel="任务编号" />
                <ext:SelectBox ID="sbxInspectRecordDept" runat="server" FieldLabel="故障">
                    <ext:Store ID="StoreCBXFaultyID" runat="server"><ext:Model ID="Model1" runat="server" /></ext:Store>
                </ext:SelectBox>
            </ext:FormPanel>
            <ext:Panel ID="Panel2" runat="server">
                <ext:GridPanel ID="gpnlOrder" runat="server">
                    <ext:Store ID="StoreOrder" runat="server" />
                    <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
                    <ext:GridView ID="GridView4" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Panel>
    </form>
</body>
</html>
