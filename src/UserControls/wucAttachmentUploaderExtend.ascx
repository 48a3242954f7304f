<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucAttachmentUploaderExtend.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucAttachmentUploaderExtend" %>
<ext:Hidden ID="hidType" runat="server" Text="0" />
<ext:Hidden ID="hidObjectID" runat="server" />
<ext:Hidden ID="hdnPackageName" runat="server" />
<ext:GridPanel ID="gpnlAttachment" runat="server" Title="附件（单击选择，双击删除）">
    <ext:Toolbar ID="tbAttachment" runat="server">
        <ext:Button ID="btnFileUpload" runat="server" Text="上传附件" OnDirectClick="Show" />
        <ext:Button ID="btnFileUpload2" runat="server" Text="上传附件" OnDirectClick="Show" />
        <ext:Button ID="btnDownload" runat="server" Text="下载" Handler="attachmentDownload();return;" OnDirectClick="DownLoad" />
    </ext:Toolbar>
    <ext:Store ID="sreAttachment" runat="server" OnReadData="BindAttachment" PageSize="20">
        <ext:ModelField Name="FILE_ID" runat="server" />
        <ext:ModelField Name="FILE_NAME" runat="server" />
        <ext:ModelField Name="FILE_PATH" runat="server" />
        <ext:ModelField Name="UPLOAD_USER_NAME" runat="server" />
        <ext:ModelField Name="UPLOAD_DATE" runat="server" />
        <ext:ModelField Name="SEQ_NO" runat="server" />
        <ext:DataSorter ID="SEQ_NO" runat="server" Property="SEQ_NO" Direction="ASC" />
    </ext:Store>
    <ext:Column runat="server" DataIndex="FILE_NAME" Text="文件名称" />
    <ext:Column runat="server" DataIndex="UPLOAD_USER_NAME" Text="上传人" />
    <ext:Column runat="server" DataIndex="UPLOAD_DATE" Text="上传时间" />
    <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除（双击行）" />
    <ext:RowSelectionModel runat="server" Mode="Multi" />
    <ext:DirectEvent runat="server" Name="Command" OnEvent="DeleteAttachment">
        <ext:Parameter runat="server" Name="fileID" Value="record.data.FILE_ID" Mode="Raw" />
    </ext:DirectEvent>
    <ext:GridView ID="GridView1" runat="server" />
    <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
</ext:GridPanel>
<ext:Window ID="winFileUpload" runat="server" Title="上传附件" Hidden="true" />
<script type="text/javascript">
    // 附件表格：单击行选择/取消（选中的 FILE_ID 随表单提交），双击行删除，下载按普通表单提交以便浏览器保存文件
    (function () {
        var gridId = '<%= gpnlAttachment.ClientID %>', field = '<%= gpnlAttachment.UniqueID %>_selected';
        function selected() { return [].map.call(document.querySelectorAll('#' + gridId + ' tr.x-selected'), function (tr) { return JSON.parse(tr.getAttribute('data-record')).FILE_ID; }); }
        function hidden(form, name, value) { var i = form.querySelector('input[name="' + name + '"]') || form.appendChild(document.createElement('input')); i.type = 'hidden'; i.name = name; i.value = value; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#' + gridId + ' tr[data-record]');
            if (tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; hidden(document.forms[0], field, selected().join(',')); }
        });
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#' + gridId + ' tr[data-record]');
            if (tr && confirm('确定删除该附件吗？')) { Ext.net.directEvent('gpnlAttachment', 'Command', { fileID: JSON.parse(tr.getAttribute('data-record')).FILE_ID }); }
        });
        window.attachmentDownload = function () {
            var f = document.forms[0];
            hidden(f, field, selected().join(','));
            hidden(f, '__DirectEvent', 'btnDownload.Click');
            f.method = 'post'; f.submit();
            f.removeChild(f.querySelector('input[name="__DirectEvent"]'));
        };
        window.refreshAttachments = function () { Ext.net.directEvent('sreAttachment', 'Read'); };
        window.ShowwinFileUpload = function (type, objectId, appPath) {
            var w = document.getElementById('<%= winFileUpload.ClientID %>');
            w.innerHTML = '<iframe style="width:100%;height:120px;border:0" src="' + (appPath == '/' ? '' : appPath) + '/DMS/AttachmentUpload.aspx?type='
                + encodeURIComponent(type) + '&objectId=' + encodeURIComponent(objectId) + '"></iframe>';
            w.style.display = '';
        };
    })();
</script>
