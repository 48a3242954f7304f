<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialRecipients.aspx.cs" Inherits="ALSAREL.Site.WMS.SpecialRecipients" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucChooseMaterial.ascx" TagName="wucChooseMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>专用件领用</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlRecipient" runat="server" Title="部品领用记录（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="领用日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="reloadList()" />
                <ext:Button runat="server" Text="领用" Handler="document.getElementById('winRecipient').style.display = ''" />
                <ext:Button runat="server" Text="删除" Handler="doDelete()" />
            </ext:Toolbar>
            <ext:Store ID="sreRecipient" runat="server" OnReadData="InfoBind">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="NUM" />
                <ext:ModelField runat="server" Name="RECIPIENT_USER" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
                <ext:ModelField runat="server" Name="CREATE_USER_NAME" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="NUM" Text="领用数量" />
            <ext:Column runat="server" DataIndex="RECIPIENT_USER" Text="领用人" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="领用日期" />
            <ext:Column runat="server" DataIndex="CREATE_USER_NAME" Text="经办人" />
        </ext:GridPanel>
        <ext:Window ID="winRecipient" runat="server" Title="部品领用" Hidden="true">
            <ext:FormPanel ID="fpnlRecipient" runat="server">
                <uc:wucChooseMaterial ID="txtEquip" runat="server" />
                <ext:Button ID="btnSearch" runat="server" Text="查询库存" OnDirectClick="btnSearch_Click" />
                <ext:TextField ID="txtEquipDscr" runat="server" FieldLabel="描述" ReadOnly="true" />
                <ext:TextField ID="txtStock" runat="server" FieldLabel="库存" ReadOnly="true" />
                <ext:TextField ID="txtPrice" runat="server" FieldLabel="单价" ReadOnly="true" />
                <ext:TextField ID="txtNum" runat="server" FieldLabel="领用数量" />
                <ext:TextField ID="txtUser" runat="server" FieldLabel="领用人" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
                <ext:Button ID="btnCancel" runat="server" Text="取消" Handler="document.getElementById('winRecipient').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function reloadList() { Ext.net.directEvent('sreRecipient', 'Read'); }
        function fillJson() { setVal('hdnJson', JSON.stringify({ NUM: +val('txtNum') || 0, RECIPIENT_USER: val('txtUser'), REMARK: val('txtRemark') })); }
        function doDelete() { var r = rows('gpnlRecipient'); if (!r.length || !confirm('确定删除？')) return; setVal('hdnJson', JSON.stringify(r)); App.direct.Delete().then(reloadList); }
    </script>
</body>
</html>
