<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Para.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.ParaManagement.Para" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>系统参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnTableId" runat="server" />
        <ext:Hidden ID="hdnColId" runat="server" />
        <ext:Hidden ID="hdnTableName" runat="server" />
        <ext:Hidden ID="hdnColName" runat="server" />
        <ext:Hidden ID="hdnJsonDetail" runat="server" />
        <ext:TabPanel ID="tabPara" runat="server">
            <ext:GridPanel ID="gpnlParas" runat="server" Title="系统参数（点击行修改）">
                <ext:Store ID="storeParas" runat="server" OnReadData="storeParas_ReadData">
                    <ext:ModelField runat="server" Name="id" />
                    <ext:ModelField runat="server" Name="name" />
                    <ext:ModelField runat="server" Name="value" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="name" Text="参数" />
                <ext:Column runat="server" DataIndex="id" Text="键" />
                <ext:Column runat="server" DataIndex="value" Text="值" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlFlow" runat="server" Title="流程编号（点击行修改）">
                <ext:Store ID="storeFlow" runat="server" OnReadData="storeFlow_ReadData">
                    <ext:ModelField runat="server" Name="id" />
                    <ext:ModelField runat="server" Name="name" />
                    <ext:ModelField runat="server" Name="value" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="name" Text="业务流程" />
                <ext:Column runat="server" DataIndex="id" Text="键" />
                <ext:Column runat="server" DataIndex="value" Text="流程GUID" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlFlowList" runat="server" Title="流程列表">
                <ext:Store ID="sreFlowList" runat="server" OnReadData="sreFlowList_ReadData">
                    <ext:ModelField runat="server" Name="ProcessGUID" />
                    <ext:ModelField runat="server" Name="ProcessCode" />
                    <ext:ModelField runat="server" Name="ProcessName" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ProcessGUID" Text="流程GUID" />
                <ext:Column runat="server" DataIndex="ProcessCode" Text="流程编号" />
                <ext:Column runat="server" DataIndex="ProcessName" Text="流程名称" />
            </ext:GridPanel>
            <ext:Panel ID="pnlDictionary" runat="server" Title="数据字典">
                <ext:TreePanel ID="tpnlDictionary" runat="server" Title="表与字段"
                    Listeners-ItemClick-Handler="if (record.data.COL_ID) { setField('hdnTableId', record.data.TABLE_ID); setField('hdnTableName', record.data.TABLE_NAME); setField('hdnColId', record.data.COL_ID); setField('hdnColName', record.data.COL_NAME); Ext.net.directEvent('storeDictionary', 'Read'); }" />
                <ext:Toolbar ID="tbDictionary" runat="server">
                    <ext:Button ID="btnAddPlan" runat="server" Text="新增" Handler="editDictionary({})" />
                    <ext:Button ID="btnEditPlan" runat="server" Text="编辑" Handler="var r = selectedRecords(); if (r.length == 1) editDictionary(r[0]); else alert('请选择一条数据');" />
                    <ext:Button ID="btnDeletePlan" runat="server" Text="删除" Handler="var r = selectedRecords(); if (confirm('确定删除所选数据？')) App.direct.DeleteDictionary(JSON.stringify(r)).then(function () { Ext.net.directEvent('storeDictionary', 'Read'); });" />
                </ext:Toolbar>
                <ext:GridPanel ID="gpnlDictionary" runat="server" Title="字典项">
                    <ext:Store ID="storeDictionary" runat="server" OnReadData="storeDictionary_ReadData">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="CODE" />
                        <ext:ModelField runat="server" Name="NAME" />
                        <ext:ModelField runat="server" Name="SEQ_NO" />
                        <ext:ModelField runat="server" Name="REMARK" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="CODE" Text="编码" />
                    <ext:Column runat="server" DataIndex="NAME" Text="名称" />
                    <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
                    <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:TabPanel>
        <ext:Window ID="winDetail" runat="server" Title="字典项" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnDictionaryId" runat="server" />
                <ext:TextField ID="CODE" runat="server" FieldLabel="编码" />
                <ext:TextField ID="NAME" runat="server" FieldLabel="名称" />
                <ext:TextField ID="SEQ_NO" runat="server" FieldLabel="顺序" />
                <ext:TextField ID="REMARK" runat="server" FieldLabel="备注" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveDictionary_Click"
                    Handler="setField('hdnJsonDetail', JSON.stringify({ P_ID: field('hdnDictionaryId'), CODE: field('CODE'), NAME: field('NAME'), SEQ_NO: field('SEQ_NO'), REMARK: field('REMARK') }))" />
                <ext:Button ID="Button2" runat="server" Text="取消" Handler="document.getElementById('winDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { document.forms[0].elements[id].value = v == null ? '' : v; }
        function selectedRecords() { return [].map.call(document.querySelectorAll('#gpnlDictionary tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        function editDictionary(r) { setField('hdnDictionaryId', r.P_ID); ['CODE', 'NAME', 'SEQ_NO', 'REMARK'].forEach(function (k) { setField(k, r[k]); }); document.getElementById('winDetail').style.display = ''; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var rec = JSON.parse(tr.dataset.record);
            if (tr.closest('#gpnlParas,#gpnlFlow')) { var v = prompt(rec.name + '（' + rec.id + '）', rec.value || ''); if (v != null) App.direct.SaveKeyValue(rec.id, v).then(function () { Ext.net.directEvent(tr.closest('#gpnlParas') ? 'storeParas' : 'storeFlow', 'Read'); }); }
            else tr.classList.toggle('x-selected');
        });
        window.addEventListener('load', function () { Ext.net.directEvent('storeParas', 'Read'); Ext.net.directEvent('storeFlow', 'Read'); });
    </script>
</body>
</html>
