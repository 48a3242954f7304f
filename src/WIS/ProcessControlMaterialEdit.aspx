<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessControlMaterialEdit.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessControlMaterialEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增版本</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server">
            <ext:Panel ID="pnl1" runat="server">
                <ext:TextField ID="tfdproverid" runat="server" FieldLabel="版本ID" ReadOnly="true" />
                <ext:TextField ID="tfdmaterialid" runat="server" FieldLabel="物料" ReadOnly="true" />
                <ext:TextField ID="tfdmaterialname" runat="server" FieldLabel="物料名称" ReadOnly="true" />
                <ext:TextField ID="tfdversion" runat="server" FieldLabel="版本" />
                <ext:ComboBox ID="cbxIsDefault" runat="server" FieldLabel="是否默认（1 是，0 否）">
                    <ext:ListItem runat="server" Text="1" Value="1" /><ext:ListItem runat="server" Text="0" Value="0" />
                </ext:ComboBox>
            </ext:Panel>
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="Save" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
