<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_OtherCkStorageEdit.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_OtherCkStorageEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>其他出库单</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:Hidden ID="IsEdit" runat="server" />
        <ext:Hidden ID="hdMATERIAL_DSCR" runat="server" />
        <ext:Hidden ID="hdTEXTURE_DSCR" runat="server" />
        <ext:Hidden ID="hdSPEC_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_RESOURCE_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_TYPE_DSCR" runat="server" />
        <ext:Hidden ID="hdUNIT" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:Hidden ID="creatuserid" runat="server" />
        <ext:FormPanel runat="server" Title="其他出库单">
            <ext:TextField ID="txtckcode" runat="server" FieldLabel="出库单号" ReadOnly="true" />
            <ext:TextField ID="cbxuser" runat="server" FieldLabel="开单人" ReadOnly="true" />
            <ext:DateField ID="ckdate" runat="server" FieldLabel="出库日期" />
            <ext:TextField ID="cg_user" runat="server" FieldLabel="领用人" onchange="setVal('personid', this.value)" />
            <ext:TextField ID="ckremark1" runat="server" FieldLabel="备注" />
        </ext:FormPanel>
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="明细">
            <ext:TextField ID="txtmaterial" runat="server" FieldLabel="物料ID" />
            <ext:TextField ID="txtMATERIAL_NAME" runat="server" FieldLabel="物料名称" />
            <ext:TextField ID="cknum" runat="server" FieldLabel="数量" />
            <button type="button" onclick="addLine()">添加明细</button>
            <button type="button" onclick="deleteLine()">删除明细</button>
        </ext:FormPanel>
        <ext:GridPanel ID="gpnl" runat="server" Title="明细（单击选择）">
            <ext:Store ID="dedetailStore" runat="server">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="OUTBOUND_NUM" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_RESOURCE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="OUTBOUND_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="MATERIAL_DSCR" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="TEXTURE_DSCR" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="SPEC_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_RESOURCE_DSCR" Text="MATERIAL_RESOURCE_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="MATERIAL_TYPE_DSCR" />
            <ext:Column runat="server" DataIndex="UNIT" Text="UNIT" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Button ID="BtnSave" runat="server" Text="保存" Handler="save()" />
        <ext:Button ID="BtnCanel" runat="server" Text="返回" Handler="location.href='Wms_OtherCkStorage.aspx'" />
    </form>
    <script>
        var cols = ["MATERIAL_ID", "MATERIAL_NAME", "OUTBOUND_NUM", "MATERIAL_DSCR", "TEXTURE_DSCR", "SPEC_DSCR", "MATERIAL_RESOURCE_DSCR", "MATERIAL_TYPE_DSCR", "UNIT"];
        function addLine() {
            var id = val('txtmaterial'), num = val('cknum');
            if (!id || !(parseFloat(num) > 0)) { alert('请填写物料和数量'); return; }
            if (allRows('gpnl').some(function (r) { return r.MATERIAL_ID == id; })) { alert('该物料已在明细中'); return; }
            App.direct.IsEnough(id, num).then(function (stock) { if (parseFloat(num) > stock) { alert('库存不足，现有 ' + stock); return 'low'; } return false; }).then(function (res) {
                if (res) { if (res === true) alert('该物料已在单据中'); return; }
                var rec = { P_ID: '', MATERIAL_ID: id, MATERIAL_NAME: val('txtMATERIAL_NAME') };
                rec['OUTBOUND_NUM'] = num;
                ["MATERIAL_DSCR", "TEXTURE_DSCR", "SPEC_DSCR", "MATERIAL_RESOURCE_DSCR", "MATERIAL_TYPE_DSCR", "UNIT"].forEach(function (d) { rec[d] = val('hd' + d).trim(); });
                addRow('gpnl', rec, cols);
            });
        }
        function deleteLine() {
            rows('gpnl').forEach(function (r) { if (r.P_ID) App.direct.Delete(r.P_ID); });
            removeSelected('gpnl');
        }
        function save() {
            App.direct.Save(JSON.stringify(allRows('gpnl'))).then(function (ok) { if (ok) location.href = 'Wms_OtherCkStorage.aspx'; else if (ok === false) alert('保存失败'); });
        }
    </script>
</body>
</html>
