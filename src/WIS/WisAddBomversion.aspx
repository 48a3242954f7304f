<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisAddBomversion.aspx.cs" Inherits="ALSAREL.Site.WIS.WisAddBomversion" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>BOM 版本</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" Text="{}" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="hdnDepartment" runat="server" />
            <ext:Hidden ID="hdnClassification" runat="server" />
            <ext:TextField ID="txtMaterialId" runat="server" FieldLabel="物料编号" ReadOnly="true" />
            <ext:TextField ID="txtMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
            <ext:TextField ID="txtMaterialDscr" runat="server" FieldLabel="描述" ReadOnly="true" />
            <ext:TextField ID="txtTextureDscr" runat="server" FieldLabel="材质" ReadOnly="true" />
            <ext:TextField ID="txtSpecDscr" runat="server" FieldLabel="规格" ReadOnly="true" />
            <ext:TextField ID="txtMaterialResource" runat="server" FieldLabel="物料来源" ReadOnly="true" />
            <ext:TextField ID="Material2" runat="server" FieldLabel="物料类型" ReadOnly="true" />
            <ext:TextField ID="txtVersion" runat="server" FieldLabel="版本" />
            <ext:ComboBox ID="IsDefault" runat="server" FieldLabel="是否默认">
                <ext:ListItem runat="server" Text="是" Value="是" />
                <ext:ListItem runat="server" Text="否" Value="否" />
            </ext:ComboBox>
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
