<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSortEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSortEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="物料分类">
            <ext:TextField ID="tfdSortID" runat="server" FieldLabel="分类ID" AllowBlank="false" />
            <ext:TextField ID="tfdSortNUM" runat="server" FieldLabel="分类编号" ReadOnly="true" />
            <ext:TextField ID="tfdSortName" runat="server" FieldLabel="分类名称" />
            <ext:TextField ID="tfdSortDscr" runat="server" FieldLabel="分类描述" />
            <ext:TextField ID="tfdSortCode" runat="server" FieldLabel="编码前缀" />
            <ext:ComboBox ID="cbxMaterialSort" runat="server" FieldLabel="上级分类" DisplayField="SORT_NAME" ValueField="SORT_ID">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="SORT_ID" />
                    <ext:ModelField runat="server" Name="SORT_NAME" />
                </ext:Store>
            </ext:ComboBox>
            <ext:NumberField ID="tfdSeqNO" runat="server" FieldLabel="排序号" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(val('tfdSeqNO'), val('tfdSortID'), val('tfdSortNUM'), val('tfdSortName'), val('tfdSortDscr'), val('tfdRemark'), val('tfdSortCode'))" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
</body>
</html>
