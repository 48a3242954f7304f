<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSpecEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSpecEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料规格</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="物料规格">
            <ext:TextField ID="tfdPID" runat="server" FieldLabel="行ID" ReadOnly="true" />
            <ext:TextField ID="tfdMaterialID" runat="server" FieldLabel="物料ID" ReadOnly="true" />
            <ext:TextField ID="tfdSpecID" runat="server" FieldLabel="规格ID" />
            <ext:TextField ID="tfdSpecName" runat="server" FieldLabel="规格名称" />
            <ext:TextField ID="tfdSpecDscr" runat="server" FieldLabel="规格描述" />
            <ext:NumberField ID="tfdSeqNO" runat="server" FieldLabel="排序号" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(val('tfdPID'), val('tfdMaterialID'), val('tfdSpecID'), val('tfdSpecName'), val('tfdSpecDscr'), val('tfdSeqNO'), val('tfdRemark'))" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        // 新规格：物料取自打开本页的地址
        var m = new URLSearchParams(location.search).get('MaterialID');
        if (m && !val('tfdMaterialID')) document.getElementById('tfdMaterialID_input').value = m;
    </script>
</body>
</html>
