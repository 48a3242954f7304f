<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateAlert.aspx.cs" Inherits="ALSAREL.Site.WIS.CreateAlert" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>异常名称</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="FormPanel" runat="server">
            <ext:TextArea ID="alert_name" runat="server" FieldLabel="异常名称" />
        </ext:FormPanel>
        <ext:FormPanel ID="FormPanel2" runat="server">
            <ext:Button ID="BtnConfirm" runat="server" Text="保存" OnDirectClick="BtnConfirm_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
