<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AnalysisItemAdd.aspx.cs" Inherits="ALSAREL.Site.QMS.AnalysisItemAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>分析项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnlItem" runat="server" Title="分析项">
            <ext:TextField ID="tfdItemPId" runat="server" FieldLabel="P_ID" Hidden="true" />
            <ext:TextField ID="tfdItemId" runat="server" FieldLabel="分析项ID" />
            <ext:TextField ID="tfdItemName" runat="server" FieldLabel="分析项名称" />
            <ext:ComboBox ID="cbxItemType" runat="server" FieldLabel="类型">
                <ext:ListItem runat="server" Text="定量" Value="1" />
                <ext:ListItem runat="server" Text="定性" Value="2" />
            </ext:ComboBox>
            <ext:TextField ID="tfdItemUnit" runat="server" FieldLabel="单位" />
            <ext:TextArea ID="txtItemRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_DirectClick" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
</body>
</html>
