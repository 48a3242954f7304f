<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceStatusChangeApply.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.DeviceStatusChangeApply" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备状态变更申请</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <input type="hidden" name="gpnlApply_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Panel ID="pnlApp" runat="server">
            <ext:GridPanel ID="gpnlApply" runat="server" Title="未提交的申请（点击行选中）">
                <ext:Toolbar runat="server">
                    <ext:Button runat="server" Text="新增" Handler="doAdd()" />
                    <ext:Button runat="server" Text="修改" Handler="doEdit()" />
                    <ext:Button runat="server" Text="删除" Handler="doDelete()" />
                </ext:Toolbar>
                <ext:Store ID="sreApply" runat="server" OnReadData="InitgpnlStatusChangeApply"><ext:Model runat="server" IDProperty="APPLY_ID" /></ext:Store>
                <ext:Column runat="server" DataIndex="APPLY_NAME" Text="申请名称" />
                <ext:Column runat="server" DataIndex="TYPE" Text="变更后状态" />
                <ext:Column runat="server" DataIndex="OPERATE_USER" Text="经办人" />
                <ext:Column runat="server" DataIndex="OPERATE_DATE" Text="经办日期" />
                <ext:Column runat="server" DataIndex="COST" Text="费用" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView1" runat="server" />
                <ext:Grouping ID="Grouping2" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlApplySubmit" runat="server" Title="已提交的申请">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:DateField ID="dfStart" runat="server" FieldLabel="从" />
                    <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                    <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreApplySubmit', 'Read')" />
                </ext:Toolbar>
                <ext:Store ID="sreApplySubmit" runat="server" OnReadData="InitgpnlStatusChangeApplySubmit"><ext:Model runat="server" IDProperty="APPLY_ID" /></ext:Store>
                <ext:Column runat="server" DataIndex="APPLY_NAME" Text="申请名称" />
                <ext:Column runat="server" DataIndex="TYPE" Text="变更后状态" />
                <ext:Column runat="server" DataIndex="OPERATE_USER" Text="经办人" />
                <ext:Column runat="server" DataIndex="OPERATE_DATE" Text="经办日期" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:Grouping ID="Grouping1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var apply = null;
        function detail(r) { location.href = 'DeviceStatusChangeApplyDetail.aspx?ID=' + encodeURIComponent(field('hidSubPageID')) + '&APPLY_ID=' + encodeURIComponent(r.APPLY_ID || '') + '&APPLY_NAME=' + encodeURIComponent(r.APPLY_NAME || ''); }
        function doAdd() { detail({}); }
        function doEdit() { if (apply) detail(apply); else alert('请选择申请'); }
        function doDelete() { if (field('gpnlApply_selected') && confirm('确定删除所选申请及其明细？')) App.direct.Delete(); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlApply tr[data-record]'); if (!tr) return;
            tr.classList.toggle('x-selected'); apply = JSON.parse(tr.dataset.record);
            setField('gpnlApply_selected', [].map.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { return JSON.parse(t.dataset.record).APPLY_ID; }).join(','));
        });
    </script>
</body>
</html>
