<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PortalConfigDetail.aspx.cs" Inherits="ALSAREL.Site.Frame.PortalConfigDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>栏目设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:FormPanel ID="fplContent" runat="server" Title="栏目设置">
            <ext:Hidden ID="hdnID" runat="server" Name="P_ID" />
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="SEQ_NO" runat="server" Name="SEQ_NO" />
            <ext:SelectBox ID="sbxContent" runat="server" FieldLabel="内容" Name="PORTAL_CONTENT" />
            <ext:TextField ID="tfdTitle" runat="server" FieldLabel="标题" Name="PORTAL_TITLE" />
            <ext:NumberField ID="nfdHeight" runat="server" FieldLabel="高度" Name="HEIGHT" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Event"
                Handler="document.getElementById('hdnJson').value=JSON.stringify({P_ID:document.getElementById('hdnID').value,PORTAL_TITLE:document.getElementById('tfdTitle_input').value,HEIGHT:document.getElementById('nfdHeight_input').value,PORTAL_CONTENT:document.getElementById('sbxContent_input').value})" />
        </ext:FormPanel>
    </form>
</body>
</html>
