<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceLedger.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceLedger" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备台账</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备分类" Listeners-ItemClick-Handler="filter('hdnDeviceClassification', record.data.id);" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="车间、工位" Listeners-ItemClick-Handler="filter('hdnDepartment', record.data.id);" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnSortItems" runat="server" Text="分类筛选项" Handler="App.direct.SortItems({});" />
        <ext:Button ID="btnMajorItems" runat="server" Text="专业筛选项" Handler="App.direct.MajorItems({});" />
        <ext:GridPanel ID="gpnlDeviceLedger" runat="server" Title="设备台账">
            <ext:Store ID="sreDeviceLedger" runat="server" OnReadData="LoadDeviceLedger">
                <ext:Model ID="mdlDeviceLedger" runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="设备分类" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="所属单位" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格型号" />
            <ext:Column runat="server" DataIndex="MANUFACTURER" Text="制造商" />
            <ext:Column runat="server" DataIndex="STATUS_NAME" Text="使用状态" />
            <ext:Column runat="server" DataIndex="POSITION" Text="位置" />
        </ext:GridPanel>
        <ext:TabPanel ID="tpnlInfo" runat="server">
            <div>
                <a href="#" onclick="return tab('');">基本信息</a> | <a href="#" onclick="return tab('pnlDevicePara');">设备参数</a> |
                <a href="#" onclick="return tab('pnlSparePart');">备件</a> | <a href="#" onclick="return tab('pnlDirectory');">档案目录</a> |
                <a href="#" onclick="return tab('pnlWorking');">开停机记录</a> | <a href="#" onclick="return tab('pnlInspect');">检验记录</a>
            </div>
            <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
                <ext:Hidden ID="hdnPID" runat="server" />
                <ext:Hidden ID="hdnSortID" runat="server" />
                <ext:TextField ID="DEVICE_NO" runat="server" FieldLabel="设备编码" ReadOnly="true" />
                <ext:TextField ID="DEVICE_NAME" runat="server" FieldLabel="设备名称" ReadOnly="true" />
                <ext:TextField ID="DEVICE_DSCR" runat="server" FieldLabel="设备描述" ReadOnly="true" />
                <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="设备分类" ReadOnly="true" />
                <ext:TextField ID="DEPT_NAME" runat="server" FieldLabel="所属单位" ReadOnly="true" />
                <ext:TextField ID="MANAGER" runat="server" FieldLabel="设备负责人" ReadOnly="true" />
                <ext:TextField ID="SPEC" runat="server" FieldLabel="规格型号" ReadOnly="true" />
                <ext:TextField ID="MANUFACTURER" runat="server" FieldLabel="制造商" ReadOnly="true" />
                <ext:TextField ID="ASSET_CODE" runat="server" FieldLabel="资产代码" ReadOnly="true" />
                <ext:TextField ID="POSITION" runat="server" FieldLabel="位置" ReadOnly="true" />
            </ext:FormPanel>
            <ext:Panel ID="pnlDevicePara" runat="server" Title="设备参数">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlDevicePara_Activate" />
            </ext:Panel>
            <ext:Panel ID="pnlSparePart" runat="server" Title="备件">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlSparePart_Activate" />
                <ext:GridPanel ID="gpnlSparePart" runat="server">
                    <ext:Store ID="StoreAll" runat="server" AutoLoad="false">
                        <ext:Model ID="Model1" runat="server" />
                    </ext:Store>
                </ext:GridPanel>
            </ext:Panel>
            <ext:Panel ID="pnlDirectory" runat="server" Title="档案目录">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlDirectory_Activate" />
            </ext:Panel>
            <ext:Panel ID="pnlWorking" runat="server" Title="开停机记录">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlWorking_Activate" />
                <ext:GridPanel ID="gpnlWorking" runat="server">
                    <ext:Store ID="Store2" runat="server" AutoLoad="false">
                        <ext:Model ID="Model3" runat="server" />
                    </ext:Store>
                </ext:GridPanel>
            </ext:Panel>
            <ext:Panel ID="pnlInspect" runat="server" Title="检验记录">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlInspect_Activate" />
                <ext:GridPanel ID="gpnlInspect" runat="server">
                    <ext:Store ID="Store1" runat="server" AutoLoad="false">
                        <ext:Model ID="Model2" runat="server" />
                    </ext:Store>
                </ext:GridPanel>
            </ext:Panel>
        </ext:TabPanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function filter(id, value) { document.getElementById(id).value = value; Ext.net.directEvent('sreDeviceLedger', 'Read'); }
        // 选中台账行：基本信息填入表单，记下设备主键与分类
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeviceLedger tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            document.getElementById('hdnPID').value = r.P_ID;
            document.getElementById('hdnSortID').value = r.SORT_ID || '';
            [].forEach.call(document.querySelectorAll('#fpnlBasicInfo input[type=text]'), function (i) { i.value = r[i.name] == null ? '' : r[i.name]; });
        });
        function tab(id) { if (id && !document.getElementById('hdnPID').value) alert('请先选择设备'); else if (id) Ext.net.directEvent(id, 'Activate'); return false; }
        function afterPopup() { Ext.net.directEvent('sreDeviceLedger', 'Read'); }
        function selected() { var r = selectedRecords().filter(function (x) { return x.P_ID; }); if (r.length != 1) { alert('请选择一台设备'); return null; } return r[0]; }
        function doAdd() { popup('Archives.DeviceAddForm.aspx'); }
        function doEdit() { var r = selected(); if (r) popup('DeviceEditForm.aspx?PID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { var r = selected(); if (r && confirm('确定删除设备“' + r.DEVICE_NAME + '”？')) App.direct.DeleteDevice(r.P_ID); }
    </script>
</body>
</html>
