<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SparePartEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.SparePartEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>备件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlSparePart" runat="server" Title="备件">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="保存" Handler="App.direct.Save(JSON.stringify(sparePart()))" />
            </ext:Toolbar>
            <ext:Hidden ID="hdnAttachmentID" runat="server" Name="ATTACHMENT_ID" />
            <ext:TextField ID="tfdAttachmentNo" runat="server" Name="ATTACHMENT_NO" FieldLabel="编码" IsRemoteValidation="true" OnRemoteValidation="CheckField"
                onchange="Ext.net.directEvent('tfdAttachmentNo', 'RemoteValidation')" />
            <ext:TextField ID="tfdAttachmentName" runat="server" Name="ATTACHMENT_NAME" FieldLabel="名称" />
            <ext:TextField ID="tfdSPEC" runat="server" Name="SPEC" FieldLabel="规格" />
            <ext:TextField ID="tfdAttachmentDSCR" runat="server" FieldLabel="描述" />
            <ext:TextField ID="tfdTexture" runat="server" Name="TEXTURE" FieldLabel="材质" />
            <ext:TextField ID="tfdAssetId" runat="server" Name="ASSET_ID" FieldLabel="资产编号" />
            <ext:ComboBox ID="cbxAttachmentType" runat="server" Name="ATTACHMENT_TYPE" FieldLabel="类型" DisplayField="ATTACHMENT_TYPE" ValueField="ATTACHMENT_TYPE" Editable="true">
                <ext:Store runat="server"><ext:Model runat="server" IDProperty="ATTACHMENT_TYPE" /></ext:Store>
            </ext:ComboBox>
            <ext:NumberField ID="nfdQuota" runat="server" Name="QUOTA" FieldLabel="定额" />
            <ext:NumberField ID="nfdMinInventory" runat="server" Name="MIN_INVENTORY" FieldLabel="最低库存" />
            <ext:NumberField ID="nfdSEQ" runat="server" Name="SEQ_NO" FieldLabel="顺序" />
            <ext:DropDownField ID="ddfDevice" runat="server" FieldLabel="适用设备（点击设备加入）" ReadOnly="true">
                <ext:TextField ID="tfdFilter" runat="server" FieldLabel="查找设备" onkeyup="filterTree(this.value);" />
                <ext:TreePanel ID="tpnlDevice" runat="server" Listeners-ItemClick-Handler="pick(record.data);" />
            </ext:DropDownField>
            <ext:TextArea ID="txaRemark" runat="server" FieldLabel="备注" />
        </ext:FormPanel>
    </form>
    <script>
        function field(id) { var e = document.getElementById(id + '_input') || document.forms[0].elements[id]; return e ? e.value : ''; }
        function num(id) { return field(id) === '' ? null : Number(field(id)); }
        function sparePart() {
            return { ATTACHMENT_ID: field('hdnAttachmentID') || null, ATTACHMENT_NO: field('tfdAttachmentNo'), ATTACHMENT_NAME: field('tfdAttachmentName'), SPEC: field('tfdSPEC'), TEXTURE: field('tfdTexture'), ASSET_ID: field('tfdAssetId'),
                ATTACHMENT_TYPE: field('cbxAttachmentType'), QUOTA: num('nfdQuota'), MIN_INVENTORY: num('nfdMinInventory'), SEQ_NO: num('nfdSEQ') };
        }
        function filterTree(text) { [].forEach.call(document.querySelectorAll('#tpnlDevice li'), function (li) { var r = JSON.parse(li.dataset.record); if (r.TYPE == 'DEVICE') li.style.display = r.text.indexOf(text) >= 0 ? '' : 'none'; }); }
        // 点击设备：加入适用设备（再点一次移除）
        function pick(n) {
            if (n.TYPE != 'DEVICE') return;
            var v = document.forms[0].elements['ddfDevice_value'], t = document.getElementById('ddfDevice_input');
            var ids = v.value ? v.value.split(',') : [], names = t.value ? t.value.split(',') : [], i = ids.indexOf(n.id);
            if (i >= 0) { ids.splice(i, 1); names.splice(i, 1); } else { ids.push(n.id); names.push(n.text); }
            v.value = ids.join(','); t.value = names.join(',');
        }
    </script>
</body>
</html>
