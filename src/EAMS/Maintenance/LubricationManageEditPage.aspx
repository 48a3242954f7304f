<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LubricationManageEditPage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationManageEditPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑油品</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagLubricateEdit" runat="server" />
        <ext:Panel ID="pnlLubricateAdd" runat="server" Title="编辑油品">
            <ext:TextField ID="txtOIL_ID" runat="server" FieldLabel="油品编号" />
            <ext:TextField ID="txtOIL_NAME" runat="server" FieldLabel="油品名称" />
            <ext:ComboBox ID="cbxOIL_TYPE" runat="server" FieldLabel="油品类型">
                <ext:ListItem runat="server" Text="润滑油" Value="0" />
                <ext:ListItem runat="server" Text="润滑脂" Value="1" />
                <ext:ListItem runat="server" Text="液压油" Value="2" />
            </ext:ComboBox>
            <ext:TextField ID="txtOIL_USEWAY" runat="server" FieldLabel="用途" Text="0" />
            <ext:TextField ID="txtOIL_RANK" runat="server" FieldLabel="牌号" />
            <ext:TextField ID="txtMANUFACTURER" runat="server" FieldLabel="生产厂家" />
            <ext:TextField ID="txtSUPPLIER" runat="server" FieldLabel="供应商" />
            <ext:TextField ID="txtMANUFACTURING_NO" runat="server" FieldLabel="出厂编号" />
            <ext:DateField ID="datePRODUCTION_DATE" runat="server" FieldLabel="出厂日期" />
            <ext:TextField ID="txtOIL_SPEC" runat="server" FieldLabel="规格" />
            <ext:NumberField ID="numOIL_PRICE" runat="server" FieldLabel="价格" />
            <ext:TextField ID="txtCREATE_USER" runat="server" FieldLabel="创建人" ReadOnly="true" />
            <ext:TextField ID="txtCREATE_DATE" runat="server" FieldLabel="创建时间" ReadOnly="true" />
            <ext:TextField ID="txtSEQ" runat="server" FieldLabel="顺序" ReadOnly="true" />
            <ext:TextArea ID="txtDESC" runat="server" FieldLabel="描述" />
            <ext:Button ID="btnLubricateEditSave" runat="server" Text="保存" OnClick="btnLubricateEditSave_Click" />
            <ext:Button ID="btnLubricateEditCancle" runat="server" Text="关闭" Handler="if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
