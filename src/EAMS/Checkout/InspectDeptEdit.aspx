<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InspectDeptEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.InspectDeptEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验部门</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlInspectDept" runat="server">
            <ext:Panel ID="pnlInspectDept" runat="server" Title="检验部门">
                <ext:TextField ID="tfdDeptId" runat="server" FieldLabel="部门ID" ReadOnly="true" />
                <ext:TextField ID="tfdDeptName" runat="server" FieldLabel="部门名称" />
                <ext:TextField ID="tfdDeptDscr" runat="server" FieldLabel="描述" />
                <ext:TextField ID="tfdSeqNo" runat="server" FieldLabel="顺序" />
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.SaveInspectDept().then(function () { if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); })" />
            </ext:Panel>
        </ext:FormPanel>
    </form>
</body>
</html>
