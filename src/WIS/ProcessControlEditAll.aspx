<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessControlEditAll.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessControlEditAll" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>从工序库添加</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Panel ID="fpnl" runat="server">
            工序号 <input id="a_process_code" size="4" /> 单位工时 <input id="a_hour" size="4" />
            <select id="a_hourunit"><option>小时</option><option>分钟</option><option>秒</option></select>
            <label><input type="checkbox" id="a_ischeck" />必检</label> <label><input type="checkbox" id="a_isprepare" />准备工序</label>
            <ext:ComboBox ID="cbxdeptname" runat="server" FieldLabel="部门" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_NAME">
                <ext:Store ID="StoreDept" runat="server">
                    <ext:ModelField runat="server" Name="ORGANIZATION_ID" />
                    <ext:ModelField runat="server" Name="ORGANIZATION_NAME" />
                </ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnSave" runat="server" Text="添加所选工序" Handler="addSelected();return;" OnDirectClick="RowSelect" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <ext:GridPanel ID="gpnl" runat="server" Title="工序库">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="PROCESS_ID" />
                <ext:ModelField runat="server" Name="PROCESS_NAME" />
                <ext:ModelField runat="server" Name="PROCESS_DSCR" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序名称" />
            <ext:Column runat="server" DataIndex="PROCESS_DSCR" Text="工序描述" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function addSelected() {
            var g = function (id) { return document.getElementById(id); }, dept = document.querySelector('#cbxdeptname select');
            var rows = selectedRecords('gpnl').map(function (r) {
                var d = { PROCESS_ID: r.PROCESS_ID, PROCESS_NAME: r.PROCESS_NAME, PROCESS_DSCR: r.PROCESS_DSCR || '', process_code: g('a_process_code').value, hour: g('a_hour').value, hourunit: g('a_hourunit').value,
                    ischeck: g('a_ischeck').checked ? '是' : '否', isprepare: g('a_isprepare').checked ? '是' : '否' };
                if (dept && dept.value) d.dept_name = dept.value;
                return d;
            });
            if (rows.length) Ext.net.directEvent('btnSave', 'Click', { Values: JSON.stringify(rows) });
        }
    </script>
</body>
</html>
