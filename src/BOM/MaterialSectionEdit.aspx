<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSectionEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSectionEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工段</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="工段">
            <ext:TextField ID="tfdSectionID" runat="server" FieldLabel="工段ID" AllowBlank="false" />
            <ext:TextField ID="tfdSectionName" runat="server" FieldLabel="工段名称" />
            <ext:TextField ID="tfdSectionDscr" runat="server" FieldLabel="工段描述" />
            <ext:TextField ID="tfdCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
            <ext:TextField ID="tfdCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
            <ext:TextField ID="tfdModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
            <ext:TextField ID="tfdModifyDate" runat="server" FieldLabel="修改时间" ReadOnly="true" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(val('tfdSectionID'), val('tfdSectionName'), val('tfdSectionDscr'), val('tfdCreateUser'), val('tfdCreateDate'), val('tfdModifyUser'), val('tfdModifyDate'), val('tfdRemark'))" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
</body>
</html>
