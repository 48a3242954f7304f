<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TechnologyDesignDetail.aspx.cs" Inherits="ALSAREL.Site.MMS.TechnologyDesignDetail" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺设计</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="CurrentMaterialID_PID" runat="server" />
        <ext:Hidden ID="ParentMaterialID" runat="server" />
        <ext:Hidden ID="RootMaterialID" runat="server" />
        <ext:Hidden ID="hdOrderId" runat="server" />
        <ext:Hidden ID="FindType" runat="server" />
        <ext:Hidden ID="HistoryParentID" runat="server" />
        <ext:Hidden ID="hdProcessGUID" runat="server" />
        <ext:Hidden ID="hdActivityGUID" runat="server" />
        <ext:TextField ID="tfdBatchNo" runat="server" FieldLabel="批次号" ReadOnly="true" />
        <ext:TextField ID="tfdOrderId" runat="server" FieldLabel="订单号" ReadOnly="true" />
        <ext:TextField ID="tfdOrderName" runat="server" FieldLabel="项目名称" ReadOnly="true" />
        <ext:DateField ID="dfdDeliveryDate" runat="server" FieldLabel="交货日期" ReadOnly="true" />
        <ext:TextField ID="tfdCustomer" runat="server" FieldLabel="客户" ReadOnly="true" />
        <ext:TabPanel ID="tab" runat="server">
            <ext:GridPanel ID="gpnlProduct" runat="server" Title="产品（点选一行后设计）">
                <ext:Store ID="sreProduct" runat="server" OnReadData="sreProduct_ReadData" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="产品" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品名称" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                <ext:Column runat="server" DataIndex="prod_PW" Text="功率" />
            </ext:GridPanel>
            <ext:Panel ID="panelFile" runat="server" Title="附件">
                <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" />
            </ext:Panel>
        </ext:TabPanel>
        <ext:Panel ID="pnlBill" runat="server" Title="设计">
            <ext:TreePanel ID="tpnl" runat="server" Title="标准物料结构（点击节点选中，再按“选择”加入设计）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnHandrefreshTree" runat="server" Text="刷新" Handler="btnrefreshTree()" />
                    <ext:Button ID="btnAddMaterial" runat="server" Text="在所选设计行下添加" OnDirectClick="btnAddMaterial_Event" />
                    <ext:Button ID="btnFindMaterial" runat="server" Text="查找下级物料" OnDirectClick="btnFindMaterial_Event" />
                    <ext:Button ID="btnDeleteMaterial" runat="server" Text="删除所选设计行" Handler="if(pick()&&confirm('删除该行及其下级？'))App.direct.DeleteMaterial()" />
                    <ext:Button ID="btnCopyMaterial" runat="server" Text="复制所选设计行" Handler="if(pick())App.direct.Copy()" />
                    <ext:Button ID="btnSetSection" runat="server" Text="工段工序" OnDirectClick="btnSetSection_Event" />
                </ext:Toolbar>
                <ext:TreeStore ID="TreeStoreBill" runat="server" OnReadData="NodeLoad" />
                <ext:TreeView ID="TreeView" runat="server" />
            </ext:TreePanel>
            <ext:GridPanel ID="gpnlSelect" runat="server" Title="订单物料清单（设计）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="NewbtnCanOp" runat="server" Text="选择" Handler="App.direct.RefreshBill()" />
                    <ext:Button ID="NewbtnCannotOp" runat="server" Text="取消" Handler="App.direct.NewCancel(JSON.stringify(selectedRecords('gpnlSelect')))" />
                    <ext:Button ID="NewbtnCopy" runat="server" Text="复制" Handler="App.direct.NewCopy(JSON.stringify(selectedRecords('gpnlSelect')))" />
                    <ext:Button ID="NewbtnAddMaterial" runat="server" Text="添加物料" Handler="findWin('2')" />
                    <ext:Button ID="NewbtnReplaceMaterial" runat="server" Text="修改" Handler="editLine()" />
                    <ext:Button ID="NewbtnEditNode" runat="server" Text="编辑明细" Handler="editNode()" />
                    <ext:Button ID="NewbtnDeleteMaterial" runat="server" Text="删除" Handler="if(pick()&&confirm('删除该行及其下级？'))App.direct.DeleteMaterial()" />
                    <ext:Button ID="NewbtnHandrefreshSelect" runat="server" Text="刷新" Handler="App.direct.refreshSelect()" />
                    <ext:Button ID="btnView" runat="server" Text="查看料单" Handler="window.open('ViewBill.aspx?OrderID='+val('hdOrderId')+'&MaterialID='+val('RootMaterialID'))" />
                </ext:Toolbar>
                <ext:Store ID="gpnlSelectStore" runat="server" OnReadData="gpnlSelect_ReadData" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="PARENT_MATERIAL_ID" Text="上级物料" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="单位用量" />
                <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
                <ext:Column runat="server" DataIndex="ACTIVE_FLAG" Text="有效" />
                <ext:Column runat="server" DataIndex="NEW_FLAG" Text="新增" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlProcess" runat="server" Title="料单确认">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnSubmitDesign" runat="server" Text="提交设计" Handler="App.direct.SubmitDesign1('')" />
                    <ext:Button ID="btnSubmitDesign2" runat="server" Text="提交（本订单行）" Handler="App.direct.SubmitDesign2(val('hdOrderId')+'#'+new Date().toISOString().replace(/\D/g,'').substr(0,14),'')" />
                </ext:Toolbar>
                <ext:Store ID="gpnlProcessStore" runat="server" OnReadData="gpnlProcess_ReadData" AutoLoad="false" />
                <ext:Column runat="server" DataIndex="RECORDGUID" Text="设计批次" />
                <ext:Column runat="server" DataIndex="ACTIVITY_NAME" Text="步骤" />
                <ext:Column runat="server" DataIndex="CREATE_USER" Text="提交人" />
                <ext:Column runat="server" DataIndex="CREATE_DATE" Text="提交时间" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="FindWin" runat="server" Title="添加物料" Hidden="true">
            <ext:TextField ID="wucMaterialBill" runat="server" FieldLabel="物料ID" />
            <ext:Button ID="btnTexture" runat="server" Text="材质" Handler="filterMenu('menuTexture',App.direct.TextureItems({}))" />
            <ext:Menu ID="menuTexture" runat="server" Hidden="true" />
            <ext:Button ID="btnSpec" runat="server" Text="规格" Handler="filterMenu('menuSpec',App.direct.SpecItems({}))" />
            <ext:Menu ID="menuSpec" runat="server" Hidden="true" />
            <ext:Button ID="btnFindSave" runat="server" Text="保存" OnDirectClick="btnFindSave_Event" />
            <ext:Button runat="server" Text="保存到根物料下并选择" Handler="App.direct.btnFindSave_Event2()" />
        </ext:Window>
        <ext:Window ID="SectionWin" runat="server" Title="工段工序" Hidden="true">
            <ext:GridPanel ID="gpnlSection" runat="server">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAddProcess" runat="server" Text="添加工段" OnDirectClick="btnAddProcess_Event" />
                    <ext:Button ID="btnDeleteProcess" runat="server" Text="删除工序" Handler="App.direct.DeleteProcess(JSON.stringify(selectedRecords('gpnlSection')))" />
                    <ext:Button runat="server" Text="修改工时" Handler="editSection()" />
                    <ext:Button ID="btnEditProcess" runat="server" Text="编辑工序" Handler="editProcess()" />
                </ext:Toolbar>
                <ext:Store ID="StoreSection" runat="server">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
                <ext:Column runat="server" DataIndex="SECTION_NAME" Text="工段" />
                <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
                <ext:Column runat="server" DataIndex="HOUR" Text="工时" />
                <ext:Column runat="server" DataIndex="HOUR_COST" Text="工时费用" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:GridView ID="GridView2" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="SectionAddWin" runat="server" Title="添加工段" Hidden="true">
            <ext:ComboBox ID="SectionSelect" runat="server" FieldLabel="工段">
                <ext:Store runat="server" />
            </ext:ComboBox>
            <ext:Button ID="btnAddSection" runat="server" Text="添加" OnDirectClick="btnAddSection_Event" />
        </ext:Window>
        <ext:Window ID="EditWin" runat="server" Title="编辑" Hidden="true">
            <div id="editFields"></div>
            <ext:Button ID="btnEditSave" runat="server" Text="保存" Handler="editSave()" />
        </ext:Window>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        // 点选产品行后载入其设计树与清单
        document.getElementById('gpnlProduct').addEventListener('click', function () {
            setTimeout(function () {
                var r = selectedRecords('gpnlProduct')[0];
                if (!r) return;
                document.getElementById('hdOrderId').value = r.P_ID; document.getElementById('RootMaterialID').value = r.MATERIAL_ID;
                btnrefreshTree(); App.direct.refleshgpnlProcess();
            });
        });
        function btnrefreshTree() { App.direct.RefreshMenu(val('hdOrderId'), val('RootMaterialID')).then(function (j) { loadTree('tpnl', j); }); }
        // 树节点：选择时加入设计的物料与其上级物料
        function onNode(d, li) {
            document.getElementById('CurrentMaterialID').value = d.MATERIAL_ID; document.getElementById('ParentMaterialID').value = d.PARENT_MATERIAL_ID || '';
            [].forEach.call(document.querySelectorAll('#tpnl a'), function (a) { a.style.fontWeight = ''; }); li.querySelector('a').style.fontWeight = 'bold';
            if (d.leaf || li.querySelector('ul')) return;
            fetch(location.href, { method: 'POST', credentials: 'same-origin', body: new URLSearchParams({ __EVENTTARGET: '', __DirectEvent: 'TreeStoreBill.Read', node: d.id, RootMaterialID: val('RootMaterialID') }) })
                .then(function (r) { return r.json(); }).then(function (a) { if (a.data.length) li.appendChild(treeList('tpnl', a.data)); });
        }
        // 所选设计行（一行）作为当前物料
        function pick() {
            var r = selectedRecords('gpnlSelect');
            if (r.length != 1) { alert('请在清单中选择一行'); return false; }
            document.getElementById('CurrentMaterialID').value = r[0].MATERIAL_ID; document.getElementById('CurrentMaterialID_PID').value = r[0].P_ID;
            return true;
        }
        ['btnAddMaterial', 'btnFindMaterial', 'btnSetSection'].forEach(function (id) { document.getElementById(id).addEventListener('click', function (e) { if (!pick()) e.stopImmediatePropagation(); }, true); });
        var CompanyX = { Edit: function () { return App.direct.Edit.apply(null, arguments); }, EditSection: function () { return App.direct.EditSection.apply(null, arguments); } };
        function editSection() {
            var r = selectedRecords('gpnlSection'); if (r.length != 1) { alert('请选择一道工序'); return; }
            var h = prompt('工时', r[0].HOUR); if (h == null) return;
            CompanyX.EditSection(r[0].P_ID, 'HOUR', String(r[0].HOUR), h, JSON.stringify({ P_ID: r[0].P_ID, HOUR: h })).then(function () { Ext.net.directEvent('btnSetSection', 'Click'); });
        }
        function findWin(type) { document.getElementById('FindType').value = type; document.getElementById('FindWin').style.display = ''; }
        function editLine() {
            if (!pick()) return;
            var r = selectedRecords('gpnlSelect')[0], n = prompt('单位用量', r.MATERIAL_NUM);
            if (n == null) return;
            var m = prompt('备注', r.REMARK || '');
            CompanyX.Edit(r.P_ID, 'MATERIAL_NUM', String(r.MATERIAL_NUM), n, JSON.stringify({ P_ID: r.P_ID, MATERIAL_NUM: n, REMARK: m, SEQ_NO: r.SEQ_NO })).then(function () { App.direct.refreshSelect(); });
        }
        // 编辑窗口：所选行的各字段（[字段, 标题]），保存时以 P_ID 与各字段值（按次序）调用 save
        var editSave;
        function editRow(r, fields, save) {
            var box = document.getElementById('editFields'); box.innerHTML = '';
            fields.forEach(function (f) { box.insertAdjacentHTML('beforeend', '<label>' + f[1] + ' <input></label><br>'); box.querySelector('label:last-of-type input').value = r[f[0]] == null ? '' : r[f[0]]; });
            editSave = function () { document.getElementById('EditWin').style.display = 'none'; save.apply(null, [r.P_ID].concat([].map.call(box.querySelectorAll('input'), function (i) { return i.value; }))); };
            document.getElementById('EditWin').style.display = '';
        }
        // 所选设计行的明细（SaveNode）；清单显示的序号为 SEQ_NO+1001（gpnlSelect_ReadData），保存时换回
        function editNode() {
            if (!pick()) return;
            editRow(selectedRecords('gpnlSelect')[0], [['MATERIAL_NAME', '物料名称'], ['SPEC_DSCR', '规格'], ['TEXTURE_DSCR', '材质'], ['FIGURE_NUMBER', '图号'], ['MATERIAL_NUM', '单位用量'], ['UNIT', '单位'], ['SEQ_NO', '序号'], ['REMARK', '备注']],
                function (id, name, spec, texture, figure, num, unit, seq, remark) { App.direct.SaveNode(id, name, spec, texture, figure, num, unit, String(Number(seq) - 1001), remark).then(function () { App.direct.refreshSelect(); }); });
        }
        // 所选工序（SaveNodeSection）
        function editProcess() {
            var r = selectedRecords('gpnlSection'); if (r.length != 1) { alert('请选择一道工序'); return; }
            editRow(r[0], [['SEQ_NO', '序号'], ['SECTION_NAME', '工段'], ['PROCESS_NAME', '工序'], ['HOUR', '工时'], ['HOUR_COST', '工时费用'], ['REMARK', '备注']],
                function (id, seq, section, process, hour, cost, remark) { App.direct.SaveNodeSection(id, seq, section, process, hour, cost, remark); });
        }
        // 材质/规格筛选菜单：查找范围内物料（FindType）的各材质、规格，勾选项
        function filterMenu(id, items) {
            items.then(function (j) {
                var m = document.getElementById(id); m.innerHTML = ''; m.style.display = '';
                JSON.parse(j).forEach(function (i) { m.insertAdjacentHTML('beforeend', '<label><input type="checkbox"> </label>'); m.lastChild.firstChild.value = i.text || ''; m.lastChild.appendChild(document.createTextNode(i.text || '')); });
            });
        }
    </script>
</body>
</html>
