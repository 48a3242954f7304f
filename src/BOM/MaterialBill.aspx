<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialBill.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialBill" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucChooseMaterial.ascx" TagName="wucChooseMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料结构</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="查询">
            <ext:ComboBox ID="cbxQuery" runat="server" FieldLabel="查询类型">
                <ext:ListItem runat="server" Text="全部" Value="1" />
                <ext:ListItem runat="server" Text="使用中" Value="2" />
            </ext:ComboBox>
            <uc:wucChooseMaterial ID="wucMaterial" runat="server" />
            <ext:Button ID="btnQuery" runat="server" Text="查询" Handler="query()" />
        </ext:FormPanel>
        <ext:TreePanel ID="tpnl" runat="server" Title="物料结构" Hidden="true" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:TreeView ID="TreeView" runat="server" />
        </ext:TreePanel>
        <ext:Panel ID="pnlSection" runat="server" Title="物料工段（勾选后保存；默认工段取第一个勾选）" Hidden="true">
            <ext:Button ID="btnSaveSection" runat="server" Text="保存工段" Handler="App.direct.SaveMaterialSection().then(sections)" />
            <ext:Button ID="btnSaveDefault" runat="server" Text="设为默认工段" Handler="App.direct.SaveDefaultMaterialSection().then(sections)" />
            <ext:TreePanel ID="tpnlSection" runat="server" />
        </ext:Panel>
        <ext:Panel ID="pnl" runat="server" Hidden="true">
            <ext:GridPanel ID="gpnl" runat="server" Title="物料">
                <ext:Store ID="Store" runat="server" OnReadData="InitStore" AutoLoad="false" />
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlBill" runat="server" Title="下级物料">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="App.direct.ShowBillEditWin('')" />
                    <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="edit()" />
                    <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="del()" />
                </ext:Toolbar>
                <ext:Store ID="StoreBill" runat="server">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="用量" />
                <ext:Column runat="server" DataIndex="ACTIVE_FLAG" Text="使用中" />
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="排序号" />
                <ext:GridView ID="GridViewBill" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="BillEditWin" runat="server" Title="物料结构行" Hidden="true">
            <ext:FormPanel ID="BillEditForm" runat="server">
                <ext:TextField ID="tfdParentID" runat="server" FieldLabel="上级物料" ReadOnly="true" />
                <ext:TextField ID="tfdPID" runat="server" FieldLabel="行ID" ReadOnly="true" />
                <ext:TextField ID="tfdHeirarchyType" runat="server" FieldLabel="层级类型" />
                <uc:wucChooseMaterial ID="wucMaterialBill" runat="server" />
                <ext:NumberField ID="tfdMaterialNum" runat="server" FieldLabel="用量" />
                <ext:NumberField ID="tfdAttachMentNum" runat="server" FieldLabel="附件数量" />
                <ext:NumberField ID="tfdSeqNO" runat="server" FieldLabel="排序号" />
                <ext:TextField ID="tfdCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
                <ext:TextField ID="tfdCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                <ext:TextField ID="tfdModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
                <ext:TextField ID="tfdModifyDate" runat="server" FieldLabel="修改时间" ReadOnly="true" />
                <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script src="Bom.js"></script>
    <script>
        function sections() { App.direct.RefreshMenuSection().then(function (j) { loadTree('tpnlSection', j, true); }); }
        function show(id) {
            document.getElementById('CurrentMaterialID').value = id;
            App.direct.GetMaterialInfo().then(sections);
        }
        // 查询：所选物料的结构树（全部 / 使用中）、物料信息、下级物料和工段
        function query() {
            var id = chosenId('wucMaterial_cbxMaterialId');
            if (!id) { alert('请选择物料'); return; }
            App.direct.RefreshMenu(val('cbxQuery') || '1', id).then(function (j) {
                ['tpnl', 'pnlSection', 'pnl'].forEach(function (p) { document.getElementById(p).style.display = ''; });
                loadTree('tpnl', j); show(id);
            });
        }
        function onNode(d) { show(d.MATERIAL_ID); }
        function edit() { var r = selectedRecords('gpnlBill'); if (r.length != 1) { alert('请选择一行'); return; } App.direct.ShowBillEditWin(r[0].P_ID); }
        function del() { var r = selectedRecords('gpnlBill'); if (r.length && confirm('确定删除选中的行？')) App.direct.Delete(JSON.stringify(r)); }
    </script>
</body>
</html>
