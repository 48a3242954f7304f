<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceLedger.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceLedger" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备台账</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlDeviceLedger" runat="server" Title="设备台账">
            <ext:Store ID="sreDeviceLedger" runat="server" OnReadData="LoadDeviceLedger">
                <ext:Model ID="mdlDeviceLedger" runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="设备分类" />
            <ext:Column runat="server" DataIndex="DEVICE_CARE_TYPE" Text="保养类型" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格型号" />
            <ext:Column runat="server" DataIndex="POSITION" Text="位置" />
        </ext:GridPanel>
        <ext:TabPanel ID="tpnlInfo" runat="server">
            <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
                <ext:Hidden ID="hdnPID" runat="server" />
                <ext:Hidden ID="hdnSortID" runat="server" />
                <ext:TextField ID="DEVICE_NO" runat="server" FieldLabel="设备编码" ReadOnly="true" />
                <ext:TextField ID="DEVICE_NAME" runat="server" FieldLabel="设备名称" ReadOnly="true" />
                <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="设备分类" ReadOnly="true" />
                <ext:TextField ID="MANUFACTURER" runat="server" FieldLabel="制造商" ReadOnly="true" />
                <ext:TextField ID="MAJOR_NAME" runat="server" FieldLabel="专业" ReadOnly="true" />
                <ext:TextField ID="REMARK" runat="server" FieldLabel="备注" ReadOnly="true" />
            </ext:FormPanel>
        </ext:TabPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        // 选中台账行：基本信息填入下方表单
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeviceLedger tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            document.getElementById('hdnPID').value = r.P_ID;
            document.getElementById('hdnSortID').value = r.SORT_ID || '';
            [].forEach.call(document.querySelectorAll('#fpnlBasicInfo input[type=text]'), function (i) { i.value = r[i.name] == null ? '' : r[i.name]; });
        });
        function refresh() { reload('sreDeviceLedger'); }
        function doAdd() { popup('DeviceAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceEditForm.aspx?PID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
