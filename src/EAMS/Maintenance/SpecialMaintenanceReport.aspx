<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SpecialMaintenanceReport.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SpecialMaintenanceReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特护报告</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidType" runat="server" Text="1" />
        <ext:Hidden ID="hidObjectID" runat="server" />
        <ext:Hidden ID="hdnPackageName" runat="server" Text="特护报告" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门（点击查看其报告）"
            Listeners-ItemClick-Handler="setField('hidObjectID', record.data.id); Ext.net.directEvent('sreAttachment', 'Read');" />
        <ext:GridPanel ID="gpnlAttachment" runat="server" Title="报告附件（单击选择，双击删除）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnFileUpload" runat="server" Text="上传报告" Handler="upload()" />
                <ext:Button ID="btnDownload" runat="server" Text="下载" OnClick="DownLoad" Handler="download();return;" />
            </ext:Toolbar>
            <ext:Store ID="sreAttachment" runat="server" OnReadData="BindAttachment" AutoLoad="false">
                <ext:Model runat="server" IDProperty="FILE_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="FILE_NAME" Text="文件名称" />
            <ext:Column runat="server" DataIndex="UPLOAD_USER_NAME" Text="上传人" />
            <ext:Column runat="server" DataIndex="UPLOAD_DATE" Text="上传时间" />
            <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除（双击行）" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:DirectEvent runat="server" Name="Command" OnEvent="DeleteAttachment" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:120px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var f = document.forms[0], e = f.elements[id]; if (!e) { e = document.createElement('input'); e.type = 'hidden'; e.name = id; f.appendChild(e); } e.value = v == null ? '' : v; }
        function selected() { return [].map.call(document.querySelectorAll('#gpnlAttachment tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record).FILE_ID; }); }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlAttachment tr[data-record]'); if (tr) { tr.classList.toggle('x-selected'); setField('gpnlAttachment_selected', selected().join(',')); } });
        document.addEventListener('dblclick', function (e) { var tr = e.target.closest && e.target.closest('#gpnlAttachment tr[data-record]'); if (tr && confirm('确定删除该报告吗？')) Ext.net.directEvent('gpnlAttachment', 'Command', { fileID: JSON.parse(tr.dataset.record).FILE_ID }); });
        function upload() { if (!field('hidObjectID')) { alert('请选择部门'); return; } var f = document.getElementById('popup'); f.src = '../../DMS/AttachmentUpload.aspx?type=' + encodeURIComponent(field('hidType')) + '&objectId=' + encodeURIComponent(field('hidObjectID')); f.style.display = ''; f.onload = function () { Ext.net.directEvent('sreAttachment', 'Read'); }; }
        function download() { var f = document.forms[0]; setField('gpnlAttachment_selected', selected().join(',')); setField('__DirectEvent', 'btnDownload.Click'); f.method = 'post'; f.submit(); f.removeChild(f.elements['__DirectEvent']); }
    </script>
</body>
</html>
