<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SupplierManage.aspx.cs" Inherits="ALSAREL.Site.PMS.SupplierManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucChooseMaterial.ascx" TagName="wucChooseMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>供应商管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidSpecDscr" runat="server" />
        <ext:Hidden ID="hidTextureDscr" runat="server" />
        <input type="hidden" id="gpSupplier_selected" name="gpSupplier_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpSupplier" runat="server" Title="供应商（单击行选择并带出供应物料）">
            <ext:Toolbar ID="tbSupplier" runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="App.direct.SupplierAdd().then(readSorts)" />
                <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="if (current) App.direct.SupplierEdit().then(readSorts); else alert('请选择供应商');" />
                <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="doDelete()" />
            </ext:Toolbar>
            <ext:Store ID="sreSupplier" runat="server" OnReadData="InitgpSupplier">
                <ext:Model ID="mdlSupplier" runat="server" IDProperty="SUPPLIER_ID" />
                <ext:ModelField runat="server" Name="SUPPLIER_ID" />
                <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                <ext:ModelField runat="server" Name="SHORT_NAME" />
                <ext:ModelField runat="server" Name="SUPPLIER_EN" />
                <ext:ModelField runat="server" Name="ADDRESS" />
                <ext:ModelField runat="server" Name="TELPHONE" />
                <ext:ModelField runat="server" Name="FAX" />
                <ext:ModelField runat="server" Name="MAIL" />
                <ext:ModelField runat="server" Name="SUPPLIER_CONTACTOR" />
                <ext:ModelField runat="server" Name="COUNTRY" />
                <ext:ModelField runat="server" Name="RESPONSIBLE_PERSON" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SUPPLIER_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SHORT_NAME" Text="简称" />
            <ext:Column runat="server" DataIndex="ADDRESS" Text="地址" />
            <ext:Column runat="server" DataIndex="TELPHONE" Text="电话" />
            <ext:Column runat="server" DataIndex="SUPPLIER_CONTACTOR" Text="联系人" />
            <ext:Column runat="server" DataIndex="COUNTRY" Text="国家" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="WinSupplierAdd" runat="server" Title="供应商" Hidden="true">
            <ext:Hidden ID="Hid" runat="server" />
            <ext:Toolbar ID="Toolbar3" runat="server">
                <ext:Button ID="btnAddSave" runat="server" Text="保存" Handler="App.direct.gpSupplierAddSaveNew(JSON.stringify(sorts()))" />
                <ext:Button ID="btnAddCancle" runat="server" Text="关闭" Handler="document.getElementById('WinSupplierAdd').style.display='none'" />
            </ext:Toolbar>
            <ext:Panel ID="pnlSupplier" runat="server">
                <ext:FormPanel ID="pPanel" runat="server">
                    <ext:TextField ID="txtSupplierId" runat="server" FieldLabel="编码" IsRemoteValidation="true" OnRemoteValidation="CheckField"
                        onchange="Ext.net.directEvent('txtSupplierId', 'RemoteValidation')" />
                    <ext:TextField ID="txtSupplierName" runat="server" FieldLabel="名称" />
                    <ext:TextField ID="txtShortName" runat="server" FieldLabel="简称" />
                    <ext:TextField ID="txtSupplierEn" runat="server" FieldLabel="英文名" />
                    <ext:TextField ID="txtAddress" runat="server" FieldLabel="地址" />
                    <ext:TextField ID="txtTelphone" runat="server" FieldLabel="电话" />
                    <ext:TextField ID="txtFax" runat="server" FieldLabel="传真" />
                    <ext:TextField ID="txtMail" runat="server" FieldLabel="邮箱" />
                    <ext:TextField ID="txtSupplierContractor" runat="server" FieldLabel="联系人" />
                    <ext:TextField ID="txtCountry" runat="server" FieldLabel="国家" />
                    <ext:TextField ID="txtResponsiblePerson" runat="server" FieldLabel="负责人" />
                </ext:FormPanel>
            </ext:Panel>
            <ext:Panel ID="pnlSupplierPrdctSort" runat="server" Title="供应品类（单击行勾选）">
                <ext:GridPanel ID="gpnlSupplierPrdctSort" runat="server">
                    <ext:Store ID="strSupplierPrdctSort" runat="server" OnReadData="InitSupplierPrdctSort">
                        <ext:ModelField runat="server" Name="SORT_ID" />
                        <ext:ModelField runat="server" Name="SORT_NAME" />
                        <ext:ModelField runat="server" Name="SORT_SELECT" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="SORT_ID" Text="品类" />
                    <ext:Column runat="server" DataIndex="SORT_NAME" Text="名称" />
                    <ext:Column runat="server" DataIndex="SORT_SELECT" Text="供应" />
                    <ext:GridView ID="GridView2" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Window>
        <ext:Panel ID="pSupplierInfo" runat="server" Title="供应物料">
            <ext:GridPanel ID="gpSupplierPrdct" runat="server">
                <ext:Toolbar ID="Toolbar2" runat="server">
                    <ext:FormPanel ID="fpnlAddTask" runat="server">
                        <ext:Button ID="btnAddPrdct" runat="server" Text="新增物料" Handler="document.getElementById('WinSupplierPrdctAdd').style.display=''" />
                        <ext:Button ID="btnDeletePrdct" runat="server" Text="删除所选物料" Handler="deleteMaterials()" />
                        <ext:Button ID="btnPrdctPartRefresh" runat="server" Text="刷新" Handler="Ext.net.directEvent('sreSupplierPrdct', 'Read')" />
                    </ext:FormPanel>
                </ext:Toolbar>
                <ext:Store ID="sreSupplierPrdct" runat="server" OnReadData="InitSupplierPrdctInfo">
                    <ext:Model ID="mdlPrdct" runat="server" IDProperty="P_ID" />
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    <ext:ModelField runat="server" Name="MIN_BUY" />
                    <ext:ModelField runat="server" Name="PRICE" />
                    <ext:ModelField runat="server" Name="CURRENCY" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
                <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                <ext:Column runat="server" DataIndex="MIN_BUY" Text="最小采购量" />
                <ext:Column runat="server" DataIndex="PRICE" Text="单价" />
                <ext:Column runat="server" DataIndex="CURRENCY" Text="币种" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="WinSupplierPrdctAdd" runat="server" Title="新增供应物料" Hidden="true">
            <ext:Hidden ID="HidNum" runat="server" />
            <ext:FormPanel ID="SupplierPrdctAddForm" runat="server">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:Button ID="btnSupplierPrdctAdd" runat="server" Text="加入并保存" Handler="addMaterial()" />
                </ext:Toolbar>
                <ext:Panel ID="Panel3" runat="server">
                    <ext:FormPanel ID="FormPanel1" runat="server">
                        <uc:wucChooseMaterial ID="WucChooseMaterial1" runat="server" />
                    </ext:FormPanel>
                    <ext:TextField ID="TextField1" runat="server" FieldLabel="物料名称" />
                    <ext:NumberField ID="txtMinBuy" runat="server" FieldLabel="最小采购量" />
                    <ext:NumberField ID="txtPrice" runat="server" FieldLabel="单价" />
                    <ext:TextField ID="txtCurrency" runat="server" FieldLabel="币种" />
                </ext:Panel>
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        var current = null;
        function rows(grid, selected) { return [].map.call(document.querySelectorAll('#' + grid + ' tr[data-record]' + (selected ? '.x-selected' : '')), function (t) { return JSON.parse(t.dataset.record); }); }
        function toggle(tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
        function sorts() { return rows('gpnlSupplierPrdctSort'); }
        function readSorts() { return Ext.net.directEvent('strSupplierPrdctSort', 'Read'); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]');
            if (!tr) return;
            if (tr.closest('#gpnlSupplierPrdctSort')) {
                var rec = JSON.parse(tr.dataset.record); rec.SORT_SELECT = rec.SORT_SELECT == 'true' ? 'false' : 'true';
                tr.dataset.record = JSON.stringify(rec); tr.cells[2].textContent = rec.SORT_SELECT; return;
            }
            toggle(tr);
            if (tr.closest('#gpSupplier') && tr.classList.contains('x-selected')) {
                current = JSON.parse(tr.dataset.record);
                Ext.net.directEvent('gpSupplier', 'Select', { Values: JSON.stringify([current]) }).then(function () { Ext.net.directEvent('sreSupplierPrdct', 'Read'); });
            }
        });
        function doDelete() {
            var ids = rows('gpSupplier', true).map(function (r) { return r.SUPPLIER_ID; });
            if (ids.length && confirm('确定删除所选供应商？')) { document.getElementById('gpSupplier_selected').value = ids.join(','); App.direct.DelSupplier(); }
        }
        function saveMaterials(list) {
            App.direct.gpSupplierAddSave(JSON.stringify(list)).then(function () { Ext.net.directEvent('sreSupplierPrdct', 'Read'); });
        }
        function deleteMaterials() {
            var keep = [].filter.call(document.querySelectorAll('#gpSupplierPrdct tr[data-record]'), function (t) { return !t.classList.contains('x-selected'); });
            saveMaterials(keep.map(function (t) { return JSON.parse(t.dataset.record); }));
        }
        function field(id) { var e = document.getElementsByName(id)[0]; return e ? e.value : ''; }
        function chosen() { var s = document.getElementsByName('WucChooseMaterial1$cbxMaterialId')[0]; return s && s.selectedIndex > 0 ? s.options[s.selectedIndex] : { text: '', value: '' }; }
        function addMaterial() {
            var list = rows('gpSupplierPrdct');
            list.push({ P_ID: '', MATERIAL_ID: chosen().text, MATERIAL_NAME: field('TextField1') || chosen().value,
                SPEC_DSCR: field('WucChooseMaterial1$lblSpecDscr'), TEXTURE_DSCR: field('WucChooseMaterial1$lblTextureDscr'),
                MIN_BUY: field('txtMinBuy') || '0', PRICE: field('txtPrice') || '0', CURRENCY: field('txtCurrency') });
            saveMaterials(list);
            document.getElementById('WinSupplierPrdctAdd').style.display = 'none';
        }
    </script>
</body>
</html>
