<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Archives.DeviceArchives.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceArchives" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备档案</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceId" runat="server" />
        <ext:Hidden ID="hdnDirectoryId" runat="server" />
        <ext:Hidden ID="hdnItemId" runat="server" />
        <ext:TextField ID="tfdFilter" runat="server" FieldLabel="查找设备" onkeyup="filterTree(this.value);" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备" Listeners-ItemClick-Handler="device(record.data);" />
        <ext:Button ID="btnEdit" runat="server" Text="上传档案" Handler="edit();" />
        <ext:TreePanel ID="tpnlFileDirectory" runat="server" Title="档案目录">
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="目录项" DataIndex="text" />
            <ext:Column ID="Column1" runat="server" Text="描述" DataIndex="ITEM_DSCR" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
        </ext:TreePanel>
        <ext:Panel ID="pnlSouth" runat="server" Title="档案文件">
            <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" />
        </ext:Panel>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
    </form>
    <script>
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (document.getElementById('hdnItemId').value) item(document.getElementById('hdnItemId').value); } };
        function filterTree(text) { [].forEach.call(document.querySelectorAll('#tpnlDeviceClassification li'), function (li) { var r = JSON.parse(li.dataset.record); if (r.TYPE == 'DEVICE') li.style.display = r.text.indexOf(text) >= 0 ? '' : 'none'; }); }
        function list(nodes) { return '<ul>' + nodes.map(function (n) { return '<li><a href="#" onclick="return item(\'' + n.id + '\');">' + n.text + '</a>' + (n.children ? list(n.children) : '') + '</li>'; }).join('') + '</ul>'; }
        // 选中设备：取其分类所用的档案目录
        function device(n) {
            if (n.TYPE != 'DEVICE') return;
            document.getElementById('hdnDeviceId').value = n.id; document.getElementById('hdnItemId').value = '';
            App.direct.RefreshDirectory().then(function (json) { var t = document.getElementById('tpnlFileDirectory'), u = t.querySelector('ul'); if (u) u.remove(); t.insertAdjacentHTML('beforeend', list(JSON.parse(json))); });
        }
        function item(id) { document.getElementById('hdnItemId').value = id; Ext.net.directEvent('tpnlFileDirectory', 'Select', { ItemId: id }); return false; }
        function edit() {
            var d = document.getElementById('hdnDeviceId').value, i = document.getElementById('hdnItemId').value;
            if (!d || !i) { alert('请先选择设备和目录项'); return; }
            var f = document.getElementById('popup'); f.src = 'Archives.DeviceArchiveEdit.aspx?DeviceID=' + encodeURIComponent(d) + '&ItemID=' + encodeURIComponent(i); f.style.display = '';
        }
    </script>
</body>
</html>
