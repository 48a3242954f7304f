<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessImport.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessImport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺导入</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:FileUploadField ID="fufDevice" runat="server" FieldLabel="Excel 文件（Sheet1：序号、工序号、工序名称、工序名描述、单位工时、工时单位、是否必检、是否准备工序）" />
        <ext:Button ID="btnUpload" runat="server" Text="预览" Handler="upload('btnUpload');return;" OnDirectClick="btnUpload_Event" />
        <ext:Button ID="btnImport" runat="server" Text="导入" Handler="fillJson()" OnDirectClick="btnImport_Event" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        <ext:GridPanel ID="gpnlDataDetail" runat="server" Title="导入数据">
            <ext:Store ID="StoreAll" runat="server">
                <ext:Model ID="Model1" runat="server" />
            </ext:Store>
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
</body>
</html>
