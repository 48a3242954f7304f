<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditCostItems.aspx.cs" Inherits="ALSAREL.Site.PTM.CostItems.EditCostItems" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>修改费用项目</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="Panel1" runat="server" Title="修改费用项目">
            <ext:TextField ID="txtPID" runat="server" FieldLabel="主键" ReadOnly="true" />
            <ext:TextField ID="txtParentItem" runat="server" FieldLabel="上级项目" />
            <ext:TextField ID="txtItemID" runat="server" FieldLabel="项目编码" />
            <ext:TextField ID="txtItemName" runat="server" FieldLabel="项目名称" />
            <ext:TextField ID="txtSEQ" runat="server" FieldLabel="序号" />
            <ext:Button ID="Save" runat="server" Text="保存" OnDirectClick="Save_Click" />
            <ext:Button ID="Cancel" runat="server" Text="关闭" Handler="parent.App.topWindow.close()" />
        </ext:Panel>
    </form>
</body>
</html>
