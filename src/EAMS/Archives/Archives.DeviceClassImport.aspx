<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Archives.DeviceClassImport.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceClassImport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备分类导入</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:FileUploadField ID="fufDevice" runat="server" FieldLabel="Excel 文件" />
        <ext:Hyperlink ID="hlkGetHelpInfo" runat="server" Text="下载导入模板" NavigateUrl="Download.aspx?type=DeviceSort&amp;flag=0" />
        <ext:Button ID="btnUpload" runat="server" Text="上传预览" Handler="upload();" OnDirectClick="btnUpload_Event" />
        <ext:Button ID="btnImport" runat="server" Text="导入" Handler="fillJson();" OnDirectClick="btnImport_Event" />
        <ext:GridPanel ID="gpnlDataDetail" runat="server" Title="导入数据">
            <ext:Store ID="StoreAll" runat="server" AutoLoad="false">
                <ext:Model ID="Model1" runat="server" />
            </ext:Store>
        </ext:GridPanel>
    </form>
    <script>
        function upload() {
            var d = new FormData(document.forms[0]);
            d.set('__DirectEvent', 'btnUpload.Click');
            fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(Ext.net.apply);
        }
        // 预览的各行提交导入
        function fillJson() { document.getElementById('hdnJson').value = JSON.stringify([].map.call(document.querySelectorAll('#gpnlDataDetail tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); })); }
    </script>
</body>
</html>
