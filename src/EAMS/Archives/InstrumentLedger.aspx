<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InstrumentLedger.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.InstrumentLedger" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计量器具台账</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnInstrumentClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:TreePanel ID="tpnlInstrumentClassification" runat="server" Title="计量器具分类" Listeners-ItemClick-Handler="filter('hdnInstrumentClassification', record.data.id);" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="filter('hdnDepartment', record.data.id);" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlInstrumentLedger" runat="server" Title="计量器具台账">
            <ext:Store ID="sreInstrumentLedger" runat="server" OnReadData="LoadInstrumentLedger" />
            <ext:Column runat="server" DataIndex="MEASURE_ID" Text="计量器具编码" />
            <ext:Column runat="server" DataIndex="MEASURE_NAME" Text="计量器具名称" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="类型" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="所属部门" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格型号" />
            <ext:Column runat="server" DataIndex="ACCURACY" Text="准确度" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验机构" />
            <ext:Column runat="server" DataIndex="POSITION" Text="安放位置" />
        </ext:GridPanel>
        <ext:TabPanel ID="tpnlInfo" runat="server">
            <div>
                <a href="#" onclick="return tab('');">基本信息</a> | <a href="#" onclick="return tab('pnlInstrumentPara');">参数</a> |
                <a href="#" onclick="return tab('pnlInspect');">检验记录</a> | <a href="#" onclick="return tab('pnlPlan');">检验计划</a>
            </div>
            <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
                <ext:Hidden ID="hdnPID" runat="server" />
                <ext:Hidden ID="hdnSortID" runat="server" />
                <ext:TextField ID="MEASURE_ID" runat="server" FieldLabel="计量器具编码" ReadOnly="true" />
                <ext:TextField ID="MEASURE_NAME" runat="server" FieldLabel="计量器具名称" ReadOnly="true" />
                <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="类型" ReadOnly="true" />
                <ext:TextField ID="DEPT_NAME" runat="server" FieldLabel="所属部门" ReadOnly="true" />
                <ext:TextField ID="MEASUREMENT_RANGE" runat="server" FieldLabel="测量范围" ReadOnly="true" />
                <ext:TextField ID="CERTIFICATE_NO" runat="server" FieldLabel="证书编号" ReadOnly="true" />
            </ext:FormPanel>
            <ext:FormPanel ID="fpnlInspectInfo" runat="server" Title="检验信息">
                <ext:SelectBox ID="SelectBox1" runat="server" FieldLabel="检验方式" DisplayField="NAME" ValueField="CODE" ReadOnly="true">
                    <ext:Store ID="sreInspectType" runat="server" OnReadData="sreInspectType_ReadData">
                        <ext:Model ID="Model3" runat="server" IDProperty="CODE" />
                    </ext:Store>
                </ext:SelectBox>
                <ext:TextField ID="INSPECT_DEPT_NAME" runat="server" FieldLabel="检验机构" ReadOnly="true" />
            </ext:FormPanel>
            <ext:Panel ID="pnlInstrumentPara" runat="server" Title="参数">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlInstrumentPara_Activate" />
            </ext:Panel>
            <ext:Panel ID="pnlInspect" runat="server" Title="检验记录">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlInspect_Activate" />
                <ext:GridPanel ID="gpnlInspect" runat="server">
                    <ext:Store ID="Store1" runat="server" AutoLoad="false">
                        <ext:Model ID="Model2" runat="server" />
                    </ext:Store>
                </ext:GridPanel>
            </ext:Panel>
            <ext:Panel ID="pnlPlan" runat="server" Title="检验计划">
                <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlPlan_Activate" />
                <ext:GridPanel ID="gpnlPlan" runat="server">
                    <ext:Store ID="Store2" runat="server" AutoLoad="false">
                        <ext:Model ID="Model1" runat="server" />
                    </ext:Store>
                </ext:GridPanel>
            </ext:Panel>
        </ext:TabPanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function filter(id, value) { document.getElementById(id).value = value; Ext.net.directEvent('sreInstrumentLedger', 'Read'); }
        // 选中台账行：基本信息填入表单，记下主键与分类
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlInstrumentLedger tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            document.getElementById('hdnPID').value = r.P_ID;
            document.getElementById('hdnSortID').value = r.SORT_ID || '';
            [].forEach.call(document.querySelectorAll('#tpnlInfo input[type=text]'), function (i) { i.value = r[i.name] == null ? '' : r[i.name]; });
            document.getElementById('SelectBox1_input').value = r.INSPECT_TYPE || '';
        });
        function tab(id) { if (id && !document.getElementById('hdnPID').value) alert('请先选择计量器具'); else if (id) Ext.net.directEvent(id, 'Activate'); return false; }
        function afterPopup() { Ext.net.directEvent('sreInstrumentLedger', 'Read'); }
        function doAdd() { popup('InstrumentAddForm.aspx'); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个计量器具'); return; } popup('InstrumentEditForm.aspx?PID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的计量器具？')) { document.getElementById('hdnJson').value = JSON.stringify(r); App.direct.DeleteInstrument(); } }
    </script>
</body>
</html>
