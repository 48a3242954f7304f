<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceList.aspx.cs" Inherits="ALSAREL.Site.WIS.DeviceList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择设备</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnSort_Id" runat="server" />
        <ext:TreePanel ID="treePanelDEVICE_SORT" runat="server" Title="设备分类"
            Listeners-ItemClick-Handler="document.forms[0].elements['hdnSort_Id'].value = record.data.id; Ext.net.directEvent('DeviceStore', 'Read');" />
        <ext:GridPanel ID="Device" runat="server" Title="设备（双击选择）">
            <ext:Store ID="DeviceStore" runat="server" OnReadData="LoadDeviceinfo"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        // 双击的设备交回打开本页的窗口（selectDevice），再关闭本窗口
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#Device tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record), opener = window.parent !== window ? window.parent : window.opener;
            if (opener && opener.selectDevice) opener.selectDevice(r.P_ID, r.DEVICE_NO, r.DEVICE_NAME);
            if (opener && opener.App && opener.App.topWindow) opener.App.topWindow.close();
        });
    </script>
</body>
</html>
