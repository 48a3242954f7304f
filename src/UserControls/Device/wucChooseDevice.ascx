<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucChooseDevice.ascx.cs" Inherits="ALSAREL.Site.UserControls.Device.wucChooseDevice" %>
<input type="text" id="<%= cbxDeviceId.ClientID %>_query" placeholder="输入设备编码或名称查找" oninput="chooseDevice_<%= cbxDeviceId.ClientID %>(this.value)" />
<ext:ComboBox ID="cbxDeviceId" runat="server" FieldLabel="设备" DisplayField="DEVICE_ID" ValueField="DEVICE_NAME" onchange="Ext.net.directEvent('cbxDeviceId', 'Select');">
    <ext:DirectEvent runat="server" Name="Select" OnEvent="cbxDevice_Event" />
</ext:ComboBox>
<ext:TextField ID="lblDeviceName" runat="server" ReadOnly="true" />
<script type="text/javascript">
    // 设备下拉：按输入的编码或名称向 DeviceHandler.ashx 取设备（{total:N,'device':[{DEVICE_ID, DEVICE_NAME}]}）
    function chooseDevice_<%= cbxDeviceId.ClientID %>(query) {
        fetch('<%= ResolveUrl("~/UserControls/Device/DeviceHandler.ashx") %>?start=0&limit=20&query=' + encodeURIComponent(query), { credentials: 'same-origin' })
            .then(function (r) { return r.text(); })
            .then(function (t) {
                var devices = (new Function('return ' + t))().device, s = document.getElementById('<%= cbxDeviceId.ClientID %>_input');
                s.innerHTML = '<option value=""></option>' + devices.map(function (d) { var o = document.createElement('option'); o.value = d.DEVICE_NAME; o.textContent = d.DEVICE_ID; return o.outerHTML; }).join('');
            });
    }
</script>
