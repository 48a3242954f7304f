<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductWholeSetRatio.aspx.cs" Inherits="ALSAREL.Site.WIS.ProductWholeSetRatio" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>齐套率</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager" runat="server" />
        <ext:Hidden ID="currentVerid" runat="server" />
        <ext:Hidden ID="currentBomLevel" runat="server" />
        <ext:Hidden ID="currentBomSeq" runat="server" />
        <ext:Hidden ID="jsonStrTmp2" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server">
            <ext:TextField ID="MATERIAL_ID" runat="server" FieldLabel="物料编号" ReadOnly="true" />
            <ext:Button ID="selectButton" runat="server" Text="选择物料" Handler="popup('BomMaterialVersionList.aspx')" />
            <ext:TextField ID="MATERIAL_NAME" runat="server" FieldLabel="物料名称" ReadOnly="true" />
            <ext:TextField ID="SPEC_DSCR" runat="server" FieldLabel="规格" ReadOnly="true" />
            <ext:TextField ID="MATERIAL_TYPE_DSCR" runat="server" FieldLabel="物料类型" ReadOnly="true" />
            <ext:TextField ID="MATERIAL_SORT_DSCR" runat="server" FieldLabel="物料类别" ReadOnly="true" />
            <ext:TextField ID="MATERIAL_RESOURCE_DSCR" runat="server" FieldLabel="物料来源" ReadOnly="true" />
        </ext:FormPanel>
        <ext:FormPanel ID="FormPanel1" runat="server">
            <ext:TextField ID="current_inventory" runat="server" FieldLabel="当前库存" ReadOnly="true" />
            <ext:NumberField ID="PlanNum" runat="server" FieldLabel="需求数量" />
            <ext:NumberField ID="produceNum" runat="server" FieldLabel="需生产数量" ReadOnly="true" />
        </ext:FormPanel>
        <ext:FormPanel ID="FormPanel2" runat="server">
            <ext:Button ID="btnStartCheck" runat="server" Text="开始分析" Handler="startCheck()" />
        </ext:FormPanel>
        <div id="bomTables"></div>
        <ext:Panel ID="timeBar" runat="server">
            <ext:DateField ID="planStart" runat="server" FieldLabel="计划开始" />
            <ext:DateField ID="planEnd" runat="server" FieldLabel="计划完成" />
            <ext:ComboBox ID="productHouose" runat="server" FieldLabel="生产车间" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_ID">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="ORGANIZATION_ID" />
                    <ext:ModelField runat="server" Name="ORGANIZATION_NAME" />
                </ext:Store>
            </ext:ComboBox>
            <ext:Button ID="createPlanButton" runat="server" Text="生成自制件计划" Handler="createPlans()" />
        </ext:Panel>
        <ext:Panel ID="buttonBar" runat="server">
            <ext:Button ID="Button1" runat="server" Text="导出采购信息" Handler="exportPurchase();return;" OnDirectClick="Excel" />
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        var self = [], bought = [];
        function field(id) { return document.querySelector('#' + id + ' input, #' + id + ' select') || document.getElementById(id); }
        function setMaterial(r) {
            ['MATERIAL_ID', 'MATERIAL_NAME', 'SPEC_DSCR', 'MATERIAL_TYPE_DSCR', 'MATERIAL_SORT_DSCR', 'MATERIAL_RESOURCE_DSCR'].forEach(function (k) { field(k).value = r[k] || ''; });
            field('current_inventory').value = r.INVENTORY_NUM || 0; field('currentVerid').value = r.bomver_id;
        }
        App.direct.bindPHouose();
        // 逐层展开：每层把父项需求数乘组成数量，汇总各物料的需求
        function startCheck() {
            var m = field('MATERIAL_ID').value, n = Math.ceil(+field('PlanNum').value || 0);
            if (!m || !n) { alert('请选择物料并填写需求数量'); return; }
            field('produceNum').value = Math.max(n - (+field('current_inventory').value || 0), 0);
            var need = {}, level = 1;
            var step = function (list) {
                field('currentBomLevel').value = level; field('currentBomSeq').value = level;
                return App.direct.getJsonForTable(JSON.stringify(list)).then(function (ret) {
                    var next = [];
                    (ret || []).forEach(function (s) {
                        if (!s) return;
                        var rows = JSON.parse(s), qty = +rows[0].value;
                        rows.slice(1).forEach(function (r) { var q = Math.ceil(qty * +r.single_num); need[r.material_id] = (need[r.material_id] || 0) + q; next.push({ materialId: r.material_id, planNum: String(q) }); });
                    });
                    level++;
                    return next.length ? step(next) : null;
                });
            };
            step([{ materialId: m, planNum: String(n) }]).then(function () {
                var list = Object.keys(need).map(function (k) { return { materialId: k, planNum: String(need[k]) }; });
                list.unshift({ materialId: m, planNum: String(n) });
                return App.direct.getWholeTableJson(JSON.stringify(list));
            }).then(function (ret) {
                self = JSON.parse(ret[0]); bought = JSON.parse(ret[1]);
                field('jsonStrTmp2').value = ret[1];
                var table = function (title, rows) {
                    return '<h4>' + title + '</h4><table border="1"><tr><th>物料编码</th><th>物料名称</th><th>类型</th><th>单位</th><th>库存</th><th>需求数量</th></tr>' + rows.map(function (r) {
                        return '<tr><td>' + [r.MATERIAL_ID, r.MATERIAL_NAME, r.MATERIAL_TYPE_DSCR, r.UNIT, r.INVENTORY_NUM, r.planNum].join('</td><td>') + '</td></tr>'; }).join('') + '</table>';
                };
                document.getElementById('bomTables').innerHTML = table('自制件', self) + table('采购件', bought);
            });
        }
        function createPlans() {
            if (!self.length) { alert('请先分析'); return; }
            App.direct.insertPlan(JSON.stringify(self.map(function (r) { return { MATERIAL_ID: r.MATERIAL_ID, planNum: r.planNum }; }))).then(function () { alert('已生成生产计划'); });
        }
        function exportPurchase() {
            var f = document.forms[0], i = document.createElement('input'); i.type = 'hidden'; i.name = '__DirectEvent'; i.value = 'Button1.Click'; f.appendChild(i);
            f.submit(); f.removeChild(i);
        }
    </script>
</body>
</html>
