<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EquipManageStartStop.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.EquipManageStartStop" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>装置开停记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnEquipId" runat="server" />
        <ext:Hidden ID="hdnEquipName" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:GridPanel ID="gpnlEquip" runat="server" Title="装置（点击行查看开停记录）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="新增装置" Handler="fillEquip({})" />
                <ext:Button ID="btnEdit" runat="server" Text="修改装置" Handler="if (equip) fillEquip(equip); else alert('请选择装置');" />
                <ext:Button ID="btnDelete" runat="server" Text="删除装置" Handler="if (equip && confirm('确定删除该装置及其开停记录？')) App.direct.DeleteEquip(equip.EQ_ID);" />
            </ext:Toolbar>
            <ext:Store ID="sreEquip" runat="server" OnReadData="InitgpnlEquip">
                <ext:Model runat="server" IDProperty="EQ_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="EQ_ID" Text="装置编号" />
            <ext:Column runat="server" DataIndex="EQ_NAME" Text="装置名称" />
            <ext:Column runat="server" DataIndex="STATUS" Text="状态（0 停 1 开）" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
        </ext:GridPanel>
        <ext:Panel ID="plEquipDetail" runat="server" Title="开停记录（双击行修改）">
            <ext:GridPanel ID="gpnlEquipDetail" runat="server">
                <ext:Toolbar runat="server">
                    <ext:Button runat="server" Text="新增开停记录" Handler="doAdd()" />
                    <ext:Button runat="server" Text="删除开停记录" Handler="if (detail && confirm('确定删除该开停记录？')) App.direct.Delete(detail.P_ID);" />
                </ext:Toolbar>
                <ext:Store ID="sreEquipDetail" runat="server" OnReadData="InitgpnlEquipDetail">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="TYPE" Text="类型（0 停 1 开）" />
                <ext:Column runat="server" DataIndex="PLAN_DATE" Text="计划日期" />
                <ext:Column runat="server" DataIndex="ACTUAL_DATE" Text="实际日期" />
                <ext:Column runat="server" DataIndex="REASON" Text="原因" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:Column runat="server" DataIndex="CREATE_USER" Text="操作人" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="WinEquip" runat="server" Title="装置" Hidden="true">
            <ext:FormPanel ID="fpnlEquip" runat="server">
                <ext:Toolbar ID="Toolbar1" runat="server">
                    <ext:Button ID="Button4" runat="server" Text="保存" Handler="App.direct.SaveEquip()" />
                </ext:Toolbar>
                <ext:TextField ID="txtEquipId" runat="server" FieldLabel="装置编号" />
                <ext:TextField ID="txtEquipName" runat="server" FieldLabel="装置名称" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="WinAdd" runat="server" Title="开停记录" Hidden="true">
            <ext:Hidden ID="HidNum" runat="server" />
            <ext:FormPanel ID="fpnlEquipStartStopDetail" runat="server">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:Button ID="btnEquipStartStopDetailAdd" runat="server" Text="保存" Handler="App.direct.Save()" />
                </ext:Toolbar>
                <ext:DisplayField ID="txtEqId" runat="server" FieldLabel="装置编号" />
                <ext:DisplayField ID="txtEqName" runat="server" FieldLabel="装置名称" />
                <ext:SelectBox ID="sbxType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="停" Value="0" />
                    <ext:ListItem runat="server" Text="开" Value="1" />
                </ext:SelectBox>
                <ext:DateField ID="dfPlanDate" runat="server" FieldLabel="计划日期" />
                <ext:DateField ID="dfActualDate" runat="server" FieldLabel="实际日期" />
                <ext:TextArea ID="txtReason" runat="server" FieldLabel="原因" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:TextField ID="txtPid" runat="server" FieldLabel="单据ID" ReadOnly="true" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        function show(id) { document.getElementById(id).style.display = ''; }
        var equip = null, detail = null;
        function fillEquip(r) { setField('txtEquipId', r.EQ_ID); setField('txtEquipName', r.EQ_NAME); show('WinEquip'); }
        function doAdd() {
            if (!equip) { alert('请选择装置'); return; }
            ['txtPid', 'txtReason', 'txtRemark'].forEach(function (k) { setField(k, ''); });
            App.direct.Add(equip.EQ_ID).then(function () { show('WinAdd'); });
        }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlEquip tr[data-record]');
            if (tr) {
                [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
                equip = JSON.parse(tr.dataset.record); detail = null;
                setField('hdnEquipId', equip.EQ_ID); setField('hdnEquipName', equip.EQ_NAME);
                var eq = document.getElementById('txtEqId'), en = document.getElementById('txtEqName');
                if (eq) eq.textContent = equip.EQ_ID; if (en) en.textContent = equip.EQ_NAME;
                Ext.net.directEvent('gpnlEquip', 'Select', { Values: JSON.stringify([equip]) }).then(function () { Ext.net.directEvent('sreEquipDetail', 'Read'); });
                return;
            }
            tr = e.target.closest && e.target.closest('#gpnlEquipDetail tr[data-record]');
            if (tr) {
                [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
                detail = JSON.parse(tr.dataset.record);
            }
        });
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlEquipDetail tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            setField('txtPid', r.P_ID); setField('sbxType', r.TYPE); setField('dfPlanDate', day(r.PLAN_DATE)); setField('dfActualDate', day(r.ACTUAL_DATE));
            setField('txtReason', r.REASON); setField('txtRemark', r.REMARK); show('WinAdd');
        });
    </script>
</body>
</html>
