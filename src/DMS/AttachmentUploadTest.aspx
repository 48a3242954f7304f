<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AttachmentUploadTest.aspx.cs" Inherits="DMS.AttachmentUploadTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附件上传测试</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ext:GridPanel ID="gpnlAttachment" runat="server" Title="测试附件（单击行选择）">
            <ext:Toolbar ID="Toolbar1" runat="server">
                <ext:Button ID="btnUpload" runat="server" Text="上传附件" Handler="document.getElementById('winFileUpload').style.display=''" />
                <ext:Button ID="Button1" runat="server" Text="下载" Handler="testDownload();return;" OnDirectClick="DownLoad" />
            </ext:Toolbar>
            <ext:Store ID="sreAttachment" runat="server" OnReadData="BindAttachment" PageSize="20">
                <ext:ModelField Name="FILE_ID" runat="server" />
                <ext:ModelField Name="FILE_NAME" runat="server" />
                <ext:ModelField Name="UPLOAD_USER_NAME" runat="server" />
                <ext:ModelField Name="UPLOAD_DATE" runat="server" />
                <ext:ModelField Name="SEQ_NO" runat="server" />
                <ext:DataSorter ID="SEQ_NO" runat="server" Property="SEQ_NO" Direction="ASC" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="FILE_NAME" Text="文件名称" />
            <ext:Column runat="server" DataIndex="UPLOAD_USER_NAME" Text="上传人" />
            <ext:Column runat="server" DataIndex="UPLOAD_DATE" Text="上传时间" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winFileUpload" runat="server" Title="上传附件" Hidden="true">
            <ext:GridPanel ID="UploadGrid" runat="server">
                <ext:MultiUpload ID="MultiUpload1" runat="server" OnFileUpload="MultiUpload1_FileUpload" />
                <ext:Button ID="btnStartUpload" runat="server" Text="开始上传" Handler="testUpload()" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script type="text/javascript">
        document.querySelector('#MultiUpload1 input[type=file], input[name=MultiUpload1]').multiple = true;
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlAttachment tr[data-record]');
            if (tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
        });
        function selectedIds() { return [].map.call(document.querySelectorAll('#gpnlAttachment tr.x-selected'), function (tr) { return JSON.parse(tr.getAttribute('data-record')).FILE_ID; }).join(','); }
        function testUpload() {
            var d = new FormData(document.forms[0]);
            d.set('__DirectEvent', 'MultiUpload1.FileUpload');
            fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); })
                .then(Ext.net.apply).then(function () { Ext.net.directEvent('sreAttachment', 'Read'); });
        }
        function testDownload() {
            var f = document.forms[0], add = function (n, v) { var i = document.createElement('input'); i.type = 'hidden'; i.name = n; i.value = v; f.appendChild(i); return i; };
            var a = add('gpnlAttachment_selected', selectedIds()), b = add('__DirectEvent', 'Button1.Click');
            f.submit(); f.removeChild(a); f.removeChild(b);
        }
    </script>
</body>
</html>
