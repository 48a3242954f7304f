<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InspectRemind.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.InspectRemind" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验提醒</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnJsonDetail" runat="server" />
        <ext:Hidden ID="hdnYear" runat="server" />
        <ext:Hidden ID="hdnToExcel" runat="server" />
        <ext:Hidden ID="FormatType" runat="server" Text="xls" />
        <ext:GridPanel ID="gpnlPlanSpecial" runat="server" Title="特种设备检验提醒">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnRefreshPlan" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanSpecial', 'Read')" />
                <ext:Button ID="Button1" runat="server" Text="导出Excel" Handler="exportGrid('srePlanSpecial')" />
            </ext:Toolbar>
            <ext:Store ID="srePlanSpecial" runat="server" OnReadData="srePlanSpecial_ReadData" OnSubmitData="srePlanSpecial_SubmitData" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检验日期" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="下次检验日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="REMAIN_DAYS" Text="剩余天数" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlPlanMeasure" runat="server" Title="计量设备检验提醒">
            <ext:Toolbar runat="server">
                <ext:Button ID="Button2" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanMeasure', 'Read')" />
                <ext:Button ID="Button3" runat="server" Text="导出Excel" Handler="exportGrid('srePlanMeasure')" />
            </ext:Toolbar>
            <ext:Store ID="srePlanMeasure" runat="server" OnReadData="srePlanMeasure_ReadData" OnSubmitData="srePlanMeasure_SubmitData" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检验日期" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="下次检验日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="REMAIN_DAYS" Text="剩余天数" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
            <ext:Grouping ID="Grouping3" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlPlanInstrument" runat="server" Title="计量器具检定提醒">
            <ext:Toolbar runat="server">
                <ext:Button ID="Button4" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanInstrument', 'Read')" />
                <ext:Button ID="Button5" runat="server" Text="导出Excel" Handler="exportGrid('srePlanInstrument')" />
            </ext:Toolbar>
            <ext:Store ID="srePlanInstrument" runat="server" OnReadData="srePlanInstrument_ReadData" OnSubmitData="srePlanInstrument_SubmitData" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="器具编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="器具名称" />
            <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检定日期" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="下次检定日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="REMAIN_DAYS" Text="剩余天数" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检定部门" />
            <ext:Grouping ID="Grouping2" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        // 导出：按普通表单提交（__DirectEvent=<Store>.Submit），浏览器保存下载的文件
        function exportGrid(storeId) {
            var f = document.forms[0], i = document.createElement('input');
            i.type = 'hidden'; i.name = '__DirectEvent'; i.value = storeId + '.Submit'; f.appendChild(i);
            f.method = 'post'; f.submit(); f.removeChild(i);
        }
    </script>
</body>
</html>
