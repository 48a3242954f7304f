<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SealUpCount.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SealUpCount" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>封条统计</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:DateField ID="dfStart" runat="server" FieldLabel="放电时间从" />
        <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
        <ext:Button ID="btnQuery" runat="server" Text="统计" Handler="Ext.net.directEvent('Store', 'Read')" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="document.forms[0].elements['hdnDepartment'].value = record.data.id; Ext.net.directEvent('Store', 'Read');" />
        <ext:GridPanel ID="gpnl" runat="server" Title="各部门封条与阻燃阀">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            <ext:Column runat="server" DataIndex="SEAL_TYPE" Text="类型（1 封条 2 阻燃阀）" />
            <ext:Column runat="server" DataIndex="SEAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="DISCHARGE_NUM" Text="放电数" />
            <ext:Column runat="server" DataIndex="Rate" Text="放电率" />
        </ext:GridPanel>
    </form>
</body>
</html>
