<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessControl.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessControl" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺路线</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="materialid" runat="server" />
        <ext:Hidden ID="bomverid" runat="server" />
        <ext:Hidden ID="probillid" runat="server" />
        <ext:Hidden ID="profid" runat="server" />
        <ext:Hidden ID="Hidden1" runat="server" />
        <ext:Hidden ID="oldmaterialId" runat="server" />
        <ext:Hidden ID="oldbomverId" runat="server" />
        <ext:GridPanel ID="listplan" runat="server" Title="自制物料">
            <ext:Store ID="Store1" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server">
            <ext:GridPanel ID="materialplan" runat="server" Title="版本">
                <ext:Button ID="btnAddVersion" runat="server" Text="新增版本" Handler="addVersion()" />
                <ext:Button ID="btnDelVersion" runat="server" Text="删除版本" Handler="delVersion();return;" OnDirectClick="DelMaterial" />
                <ext:Store ID="Store2" runat="server" OnReadData="InitStoreone">
                    <ext:ModelField runat="server" Name="bomver_id" />
                    <ext:ModelField runat="server" Name="material_id" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="isdefault" />
                    <ext:ModelField runat="server" Name="isdefault_dscr" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="isdefault_dscr" Text="默认" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="producePlan" runat="server" Title="工序">
                <ext:Button ID="btnAddAll" runat="server" Text="从工序库添加" Handler="if (version()) popup('ProcessControlEditAll.aspx?MeterialID=' + encodeURIComponent(material()) + '&bomverID=' + version())" />
                <ext:Button ID="btnAddOne" runat="server" Text="添加一道工序" Handler="if (version()) popup('ProcessControlEdit.aspx?MeterialID=' + encodeURIComponent(material()) + '&bomverID=' + version())" />
                <ext:Button ID="btnDelStep" runat="server" Text="删除工序" Handler="delSteps()" />
                <ext:Button ID="btncopy" runat="server" Text="复制工艺" Handler="copySteps()" />
                <ext:Button ID="btnPaste" runat="server" Text="粘贴到当前版本" Handler="pasteSteps()" />
                <ext:Button ID="btnImport" runat="server" Text="导入" Handler="if (version()) popup('ProcessImport.aspx?BomverId=' + version() + '&materialid=' + encodeURIComponent(material()))" />
                <ext:Store ID="Store3" runat="server" OnReadData="InitProduce" OnBeforeStoreChanged="SaveDeliveryList">
                    <ext:Model ID="ngreason" runat="server" IDProperty="probill_id" />
                    <ext:ModelField runat="server" Name="probill_id" />
                    <ext:ModelField runat="server" Name="bomver_id" />
                    <ext:ModelField runat="server" Name="material_id" />
                    <ext:ModelField runat="server" Name="process_code" />
                    <ext:ModelField runat="server" Name="process_name" />
                    <ext:ModelField runat="server" Name="process_dscr" />
                    <ext:ModelField runat="server" Name="dept_name" />
                    <ext:ModelField runat="server" Name="hour" />
                    <ext:ModelField runat="server" Name="hourunit" />
                    <ext:ModelField runat="server" Name="standhour" />
                    <ext:ModelField runat="server" Name="ischeck" />
                    <ext:ModelField runat="server" Name="isprepare" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
                <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
                <ext:Column runat="server" DataIndex="process_dscr" Text="工序描述" />
                <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
                <ext:Column runat="server" DataIndex="hour" Text="单位工时" />
                <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
                <ext:Column runat="server" DataIndex="standhour" Text="标准工时（秒）" />
                <ext:Column runat="server" DataIndex="ischeck" Text="必检" />
                <ext:Column runat="server" DataIndex="isprepare" Text="准备工序" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView2" runat="server" />
            </ext:GridPanel>
            <div id="stepForm">
                工序号 <input id="s_process_code" size="4" /> 工序名称 <input id="s_process_name" size="10" /> 描述 <input id="s_process_dscr" size="12" />
                单位工时 <input id="s_hour" size="4" /> <select id="s_hourunit"><option>小时</option><option>分钟</option><option>秒</option></select>
                <label><input type="checkbox" id="s_ischeck" />必检</label> <label><input type="checkbox" id="s_isprepare" />准备工序</label>
            </div>
            <ext:ComboBox ID="cbxdeptname" runat="server" FieldLabel="部门" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_NAME">
                <ext:Store ID="StoreDept" runat="server">
                    <ext:ModelField runat="server" Name="ORGANIZATION_ID" />
                    <ext:ModelField runat="server" Name="ORGANIZATION_NAME" />
                </ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnNewStep" runat="server" Text="保存为新工序" Handler="saveStep(false)" />
            <ext:Button ID="btnSaveStep" runat="server" Text="保存所选工序" Handler="saveStep(true)" />
            <ext:GridPanel ID="AttachPanel" runat="server" Title="工序文件">
                <ext:Label ID="tab" runat="server" Text="选择工序后上传、编辑或删除其文件" />
                <ext:Button ID="btnUploadFile" runat="server" Text="上传" Handler="if (step()) popup('ProcessUploadFile.aspx?materialID=' + encodeURIComponent(material()) + '&probillID=' + step())" />
                <ext:Button ID="btnEditFile" runat="server" Text="编辑" Handler="editFile()" />
                <ext:Button ID="btnDeleteFile" runat="server" Text="删除" Handler="deleteFile();return;" OnDirectClick="DeleteAttatch_Click" />
                <ext:Store ID="Store4" runat="server" OnReadData="InitAttach">
                    <ext:ModelField runat="server" Name="prof_id" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="type_dscr" />
                    <ext:ModelField runat="server" Name="isdefault_dscr" />
                    <ext:ModelField runat="server" Name="create_username" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="type_dscr" Text="类型" />
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="isdefault_dscr" Text="默认" />
                <ext:Column runat="server" DataIndex="create_username" Text="上传人" />
                <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function val(id) { return document.getElementById(id).value; }
        function set(id, v) { document.getElementById(id).value = v; }
        function material() { var m = val('materialid'); if (!m) alert('请选择物料'); return m; }
        function version() { var v = val('bomverid'); if (!v) alert('请选择版本'); return v; }
        function step() { var s = val('probillid'); if (!s) alert('请选择工序'); return s; }
        var current = null;
        function rowSelected(grid, r) {
            if (grid == 'listplan') {
                set('materialid', r.MATERIAL_ID); set('CurrentMaterialID', r.MATERIAL_ID); set('bomverid', ''); set('probillid', '');
                App.direct.GetBomMaterialInfo(r.MATERIAL_ID).then(function () { reload('Store2'); });
            } else if (grid == 'materialplan') { set('bomverid', r.bomver_id); set('probillid', ''); App.direct.InitProduce(r.bomver_id); reload('Store4'); }
            else if (grid == 'producePlan') {
                current = r; set('probillid', r.probill_id); reload('Store4');
                ['process_code', 'process_name', 'process_dscr', 'hour', 'hourunit'].forEach(function (k) { set('s_' + k, r[k] || ''); });
                document.getElementById('s_ischeck').checked = r.ischeck == 1; document.getElementById('s_isprepare').checked = r.isprepare == 1;
                var dept = document.querySelector('#cbxdeptname select'); if (dept) dept.value = r.dept_name || '';
            } else if (grid == 'AttachPanel') set('profid', r.prof_id);
        }
        function refresh() { reload('Store2'); if (val('bomverid')) reload('Store3'); reload('Store4'); }
        function addVersion() { if (material()) popup('ProcessControlMaterialEdit.aspx?MeterialID=' + encodeURIComponent(material()) + '&MaterialNAME=&Version=&IsDefault=0'); }
        function delVersion() { var r = selectedRecords('materialplan'); if (r.length && confirm('确定删除所选版本？')) Ext.net.directEvent('btnDelVersion', 'Click', { Values: JSON.stringify(r) }); }
        function stepRow() {
            var dept = document.querySelector('#cbxdeptname select');
            return { bomver_id: version(), material_id: material(), process_code: val('s_process_code'), process_name: val('s_process_name'), process_dscr: val('s_process_dscr'),
                dept_name: dept ? dept.value : '', hour: val('s_hour'), hourunit: val('s_hourunit') };
        }
        function saveStep(existing) {
            if (!version()) return;
            var r = stepRow(), yes = function (id) { return document.getElementById(id).checked; };
            if (!existing) {
                r.ischeck = yes('s_ischeck') ? '是' : '否'; r.isprepare = yes('s_isprepare') ? '是' : '否';
                App.direct.save_click(JSON.stringify([r])).then(function () { reload('Store3'); });
            } else if (current) {
                r.probill_id = current.probill_id; r.dept_id = current.dept_id; r.ischeck = yes('s_ischeck') ? 1 : 0; r.isprepare = yes('s_isprepare') ? 1 : 0;
                Ext.net.post({ __DirectEvent: 'Store3.Sync', action: 'Update', data: JSON.stringify([r]) }).then(function () { reload('Store3'); });
            }
        }
        function delSteps() { var r = selectedRecords('producePlan'); if (r.length && confirm('删除所选工序及其文件？')) App.direct.deleteProcess_1(JSON.stringify(r)); }
        function copySteps() { if (material() && version()) { set('oldmaterialId', material()); set('oldbomverId', version()); alert('已复制，请选择目标物料的版本后粘贴'); } }
        function pasteSteps() {
            if (!val('oldbomverId') || !material() || !version()) return;
            App.direct.CheckProces(version()).then(function (r) {
                if (r == 'ok') App.direct.CopyProduce(val('oldbomverId'), val('oldmaterialId'), material(), version()).then(function () { reload('Store3'); });
                else alert('当前版本已有工序，不能复制');
            });
        }
        function editFile() { var r = selectedRecord('AttachPanel'); if (r) popup('ProcessUploadFileEdit.aspx?materialID=' + encodeURIComponent(material()) + '&probillID=' + step() + '&profID=' + r.prof_id); }
        function deleteFile() { var r = selectedRecord('AttachPanel'); if (r && confirm('确定删除该文件？')) Ext.net.directEvent('btnDeleteFile', 'Click', { profid: String(r.prof_id) }); }
    </script>
</body>
</html>
