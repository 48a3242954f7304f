<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisAddBombill.aspx.cs" Inherits="ALSAREL.Site.WIS.WisAddBombill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>BOM 组成</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" Text="{}" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:Hidden ID="Bomver_Id" runat="server" />
        <ext:Hidden ID="material" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="hdnDepartment" runat="server" />
            <ext:Hidden ID="hdnClassification" runat="server" />
            <ext:ComboBox ID="material_id" runat="server" FieldLabel="物料编号" DisplayField="MATERIAL_ID" ValueField="MATERIAL_ID" onchange="App.direct.loadBomInfomation()">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_WisAddBombill" />
                </ext:Store>
            </ext:ComboBox>
            <ext:Button runat="server" Text="选择" Handler="popup('MaterialInList.aspx?flag=1&bomverid=' + val('Bomver_Id') + '&materialid=' + encodeURIComponent(val('material')) + '&levelid=' + val('levelid'))" />
            <ext:TextField ID="txtMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
            <ext:TextField ID="txtMaterialDscr" runat="server" FieldLabel="描述" ReadOnly="true" />
            <ext:TextField ID="txtTextureDscr" runat="server" FieldLabel="材质" ReadOnly="true" />
            <ext:TextField ID="txtSpecDscr" runat="server" FieldLabel="规格" ReadOnly="true" />
            <ext:TextField ID="txtMaterialResource" runat="server" FieldLabel="物料来源" ReadOnly="true" />
            <ext:TextField ID="txtUnit" runat="server" FieldLabel="单位" ReadOnly="true" />
            <ext:TextField ID="txtSingleNum" runat="server" FieldLabel="组成数量" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function val(id) { return document.getElementById(id).value; }
        // 选择窗口交回的物料
        function selectMaterial(r) { var s = document.querySelector('select[name=material_id]'); s.value = r.MATERIAL_ID; s.onchange(); }
    </script>
</body>
</html>
