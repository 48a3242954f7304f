<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialListimport.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialListimport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料导入</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="txtNum" runat="server" />
        <ext:Hidden ID="txtHasWorked" runat="server" />
        <ext:Hidden ID="txtMaterialCode" runat="server" />
        <ext:Hidden ID="txtMaterialName" runat="server" />
        <ext:Hidden ID="txtMaterialSpec" runat="server" />
        <ext:Hidden ID="txtMacModel" runat="server" />
        <ext:Hidden ID="txtLine" runat="server" />
        <ext:Hidden ID="txtCuster_name" runat="server" />
        <ext:Hidden ID="hdnpplan_id" runat="server" />
        <ext:Hidden ID="hidScheduleID" runat="server" />
        <ext:Hidden ID="hidMaterialID" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <ext:Hidden ID="txtIP" runat="server" />
        <ext:Hidden ID="txtSHIFTID" runat="server" />
        <ext:Hidden ID="txtWorkerNo" runat="server" />
        <ext:Hidden ID="hdnStationcode" runat="server" />
        <ext:Hidden ID="txtSHIFTNAME" runat="server" />
        <ext:Hidden ID="lineid" runat="server" />
        <ext:Hidden ID="txtBz_code" runat="server" />
        <ext:Hidden ID="txtSale_order" runat="server" />
        <ext:Hidden ID="txtSale_order_seq" runat="server" />
        <ext:Hidden ID="txtpid" runat="server" />
        <ext:Hidden ID="txtunitname" runat="server" />
        <ext:Hidden ID="txtzbcode" runat="server" />
        <ext:FileUploadField ID="fufDevice" runat="server" FieldLabel="Excel 文件" />
        <ext:Hyperlink ID="hlkGetHelpInfo" runat="server" Text="下载导入模板" NavigateUrl="DownLoad.aspx?type=meterial" />
        <ext:NumberField ID="txttime" runat="server" Hidden="true" />
        <ext:Button ID="btnUpload" runat="server" Text="上传预览" Handler="upload()">
            <ext:DirectEvent runat="server" Name="Upload" OnEvent="btnUpload_Event" />
        </ext:Button>
        <ext:Button ID="btnCheck" runat="server" Text="校验" Handler="fillJson()" OnDirectClick="btnCheck_Event" />
        <ext:Button ID="btnImport" runat="server" Text="导入" Disabled="true" Handler="fillJson()" OnDirectClick="btnImport_Event" />
        <ext:GridPanel ID="gpnlDataDetail" runat="server" Title="导入数据">
            <ext:Store ID="StoreAll" runat="server" AutoLoad="false">
                <ext:Model ID="Model1" runat="server" />
            </ext:Store>
        </ext:GridPanel>
        <ext:Panel ID="pnlCheckMsg" runat="server" Title="校验结果" />
        <ext:Panel ID="pnlImportMsg" runat="server" Title="导入结果" />
    </form>
    <script>
        // 文件随表单（multipart）提交给上传事件
        function upload() {
            var d = new FormData(document.forms[0]);
            d.set('__DirectEvent', 'btnUpload.Upload');
            fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(Ext.net.apply);
        }
        // 预览表格的各行交给校验和导入
        function fillJson() { document.getElementById('hdnJson').value = JSON.stringify([].map.call(document.querySelectorAll('#gpnlDataDetail tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); })); }
    </script>
</body>
</html>
