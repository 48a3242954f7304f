<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaintenanceRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.MaintenanceRecord" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hdnDepartmentName" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门"
            Listeners-ItemClick-Handler="var f = document.forms[0]; f.elements['hdnDepartment'].value = record.data.id; f.elements['hdnDepartmentName'].value = record.data.text; Ext.net.directEvent('sreMaintenanceList', 'Read'); Ext.net.directEvent('sreMaintenanceRecord', 'Read');" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlMaintenanceList" runat="server" Title="计划保养">
            <ext:Store ID="sreMaintenanceList" runat="server" OnReadData="LoadMaintenanceList" />
            <ext:Column runat="server" DataIndex="PLAN_NAME" Text="计划" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="PLAN_START" Text="计划开始" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="PLAN_END" Text="计划结束" Format="yyyy-MM-dd" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlMaintenanceRecord" runat="server" Title="保养记录">
            <ext:Store ID="sreMaintenanceRecord" runat="server" OnReadData="LoadMaintenanceRecord" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="LAST_START" Text="上次保养开始" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="LAST_END" Text="上次保养结束" Format="yyyy-MM-dd" />
        </ext:GridPanel>
    </form>
</body>
</html>
