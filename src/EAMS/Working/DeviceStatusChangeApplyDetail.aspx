<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceStatusChangeApplyDetail.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.DeviceStatusChangeApplyDetail" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备状态变更申请明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hidApplyId" runat="server" />
        <ext:Hidden ID="hidApplyName" runat="server" />
        <input type="hidden" name="gpnlStatusChangeApplyDetail_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TextField ID="txtApplyName" runat="server" FieldLabel="申请名称" />
        <ext:ComboBox ID="cbxOperateType" runat="server" FieldLabel="变更后状态">
            <ext:ListItem runat="server" Text="停机" Value="0" />
            <ext:ListItem runat="server" Text="运行" Value="1" />
            <ext:ListItem runat="server" Text="封存" Value="2" />
            <ext:ListItem runat="server" Text="报废" Value="3" />
        </ext:ComboBox>
        <ext:TextField ID="txtOperateUser" runat="server" FieldLabel="经办人" ReadOnly="true" />
        <ext:DateField ID="txtOperateDate" runat="server" FieldLabel="经办日期" />
        <ext:NumberField ID="nfCost" runat="server" FieldLabel="费用" />
        <ext:NumberField ID="nfSettlementCycle" runat="server" FieldLabel="结算周期" />
        <ext:GridPanel ID="gpnlStatusChangeApplyDetail" runat="server" Title="变更的设备（点击行选中并编辑）">
            <ext:Toolbar ID="Toolbar3" runat="server">
                <ext:Button runat="server" Text="选择设备" Handler="window.open('DeviceSelect.aspx?APPLY_ID=' + encodeURIComponent(field('hidApplyId')) + '&APPLY_NAME=' + encodeURIComponent(field('txtApplyName')))" />
                <ext:Button runat="server" Text="刷新" Handler="Ext.net.directEvent('sreDetail', 'Read')" />
                <ext:Button runat="server" Text="保存" Handler="App.direct.SaveApplyDevice(JSON.stringify(rows()))" />
                <ext:Button runat="server" Text="删除" Handler="if (field('gpnlStatusChangeApplyDetail_selected') && confirm('确定删除所选设备？')) App.direct.DeleteApplyDevice();" />
                <ext:Button runat="server" Text="提交" Handler="App.direct.SubmitPcureNeedMaterial()" />
            </ext:Toolbar>
            <ext:Store ID="sreDetail" runat="server" OnReadData="InitgpnlStatusChangeApplyDetail"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="RESOURCE_DEPT" Text="原部门" />
            <ext:Column runat="server" DataIndex="RESOURCE_EQ" Text="原装置" />
            <ext:Column runat="server" DataIndex="DESTINATION_DEPT" Text="新部门" />
            <ext:Column runat="server" DataIndex="DESTINATION_EQ" Text="新装置" />
            <ext:Column runat="server" DataIndex="STATUS_BEFORE" Text="变更前状态" />
            <ext:Column runat="server" DataIndex="COST" Text="费用" />
            <ext:Column runat="server" DataIndex="PRICE" Text="单价" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <div id="rowEdit">
            新部门 <input id="eDESTINATION_DEPT" /> 新装置 <input id="eDESTINATION_EQ" /> 费用 <input id="eCOST" /> 单价 <input id="ePRICE" /> 备注 <input id="eREMARK" />
            <button type="button" onclick="applyEdit()">应用到所选行</button>
        </div>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var keys = ['DESTINATION_DEPT', 'DESTINATION_EQ', 'COST', 'PRICE', 'REMARK'];
        function str(v) { return v == null ? '' : String(v); }
        function rows() {
            return [].map.call(document.querySelectorAll('#gpnlStatusChangeApplyDetail tr[data-record]'), function (t) {
                var r = JSON.parse(t.dataset.record), o = {};
                ['P_ID', 'DEVICE_ID', 'DEVICE_NAME', 'RESOURCE_DEPT', 'RESOURCE_EQ', 'STATUS_BEFORE'].concat(keys).forEach(function (k) { o[k] = str(r[k]); });
                return o;
            });
        }
        function selected() { return document.querySelectorAll('#gpnlStatusChangeApplyDetail tr.x-selected'); }
        function applyEdit() {
            [].forEach.call(selected(), function (t) {
                var r = JSON.parse(t.dataset.record);
                keys.forEach(function (k) { r[k] = document.getElementById('e' + k).value; });
                t.dataset.record = JSON.stringify(r);
            });
        }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlStatusChangeApplyDetail tr[data-record]'); if (!tr) return;
            tr.classList.toggle('x-selected');
            var r = JSON.parse(tr.dataset.record); keys.forEach(function (k) { document.getElementById('e' + k).value = str(r[k]); });
            setField('gpnlStatusChangeApplyDetail_selected', [].map.call(selected(), function (t) { return JSON.parse(t.dataset.record).P_ID; }).join(','));
        });
    </script>
</body>
</html>
