<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NgReasonEdit.aspx.cs" Inherits="ALSAREL.Site.WIS.NgReasonEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>不良原因</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="NgReasonEditManager" runat="server" />
        <ext:FormPanel ID="NgReasonEditPanel" runat="server">
            <ext:TextField ID="txtCode" runat="server" Name="ngcode" FieldLabel="编号" />
            <ext:TextArea ID="txtRemark" runat="server" Name="ngreason" FieldLabel="不良原因" />
            <ext:Button ID="BtnEditNgReason" runat="server" Text="保存" OnDirectClick="BtnEditNgReason_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
