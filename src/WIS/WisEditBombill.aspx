<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisEditBombill.aspx.cs" Inherits="ALSAREL.Site.WIS.WisEditBombill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>BOM 组成</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" Text="{}" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:Hidden ID="bomverid" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="hdnDepartment" runat="server" />
            <ext:Hidden ID="hdnClassification" runat="server" />
            <ext:ComboBox ID="material_id" runat="server" FieldLabel="物料编号" DisplayField="MATERIAL_ID" ValueField="MATERIAL_ID" onchange="App.direct.loadBomInfomation()">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_WisEditBombill" />
                </ext:Store>
            </ext:ComboBox>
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
</body>
</html>
