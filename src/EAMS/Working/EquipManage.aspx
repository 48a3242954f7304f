<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EquipManage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.EquipManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>装置管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnEquipId" runat="server" />
        <ext:Hidden ID="hdnEquipName" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <input type="hidden" name="gpnlEquip_selected" />
        <ext:Viewport ID="Viewport1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="新增" Handler="doAdd()" />
                <ext:Button runat="server" Text="修改" Handler="doEdit()" />
                <ext:Button runat="server" Text="删除" Handler="doDelete()" />
            </ext:Toolbar>
            <ext:GridPanel ID="gpnlEquip" runat="server" Title="装置（点击行选中）">
                <ext:Store ID="sreEquip" runat="server" OnReadData="InitgpnlEquip">
                    <ext:Model runat="server" IDProperty="EQ_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="EQ_ID" Text="装置编号" />
                <ext:Column runat="server" DataIndex="EQ_NAME" Text="装置名称" />
                <ext:Column runat="server" DataIndex="STATUS" Text="状态（0 停 1 开）" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView2" runat="server" />
                <ext:Grouping ID="Grouping1" runat="server" />
                <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
            </ext:GridPanel>
        </ext:Viewport>
        <ext:Window ID="WinEquip" runat="server" Title="装置" Hidden="true">
            <ext:FormPanel ID="fpnlEquip" runat="server">
                <ext:Toolbar ID="Toolbar1" runat="server">
                    <ext:Button ID="Button4" runat="server" Text="保存" Handler="App.direct.SaveEquip()" />
                </ext:Toolbar>
                <ext:TextField ID="txtEquipId" runat="server" FieldLabel="装置编号" />
                <ext:TextField ID="txtEquipName" runat="server" FieldLabel="装置名称" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var equip = null;
        function fill(r) { setField('txtEquipId', r.EQ_ID); setField('txtEquipName', r.EQ_NAME); document.getElementById('WinEquip').style.display = ''; }
        function doAdd() { fill({}); }
        function doEdit() { if (!equip) { alert('请选择装置'); return; } fill(equip); }
        function doDelete() { if (field('gpnlEquip_selected') && confirm('确定删除所选装置及其开停记录？')) App.direct.DeleteEquip(); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlEquip tr[data-record]'); if (!tr) return;
            tr.classList.toggle('x-selected');
            var ids = [].map.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { return JSON.parse(t.dataset.record).EQ_ID; });
            setField('gpnlEquip_selected', ids.join(','));
            equip = JSON.parse(tr.dataset.record);
            Ext.net.directEvent('gpnlEquip', 'Select', { Values: JSON.stringify([equip]) });
        });
    </script>
</body>
</html>
