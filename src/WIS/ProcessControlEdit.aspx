<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessControlEdit.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessControlEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加工序</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server">
            <ext:Panel ID="pnl1" runat="server">
                <ext:TextField ID="tfdmaterialid" runat="server" FieldLabel="物料" ReadOnly="true" />
                <ext:TextField ID="tfdbomverid" runat="server" FieldLabel="版本ID" ReadOnly="true" />
                <ext:ComboBox ID="cbxProcesslist" runat="server" FieldLabel="工序" DisplayField="PROCESS_NAME" ValueField="PROCESS_ID">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="PROCESS_ID" />
                        <ext:ModelField runat="server" Name="PROCESS_NAME" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:TextField ID="tfdProcesscode" runat="server" FieldLabel="工序号" />
                <ext:TextField ID="tfdHour" runat="server" FieldLabel="单位工时" />
                <ext:ComboBox ID="cbxhourunit" runat="server" FieldLabel="工时单位">
                    <ext:ListItem runat="server" Text="小时" Value="小时" /><ext:ListItem runat="server" Text="分钟" Value="分钟" /><ext:ListItem runat="server" Text="秒" Value="秒" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxIscheck" runat="server" FieldLabel="是否必检">
                    <ext:ListItem runat="server" Text="是" Value="1" /><ext:ListItem runat="server" Text="否" Value="0" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxIsprepare" runat="server" FieldLabel="是否准备工序">
                    <ext:ListItem runat="server" Text="是" Value="1" /><ext:ListItem runat="server" Text="否" Value="0" />
                </ext:ComboBox>
            </ext:Panel>
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save()" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
    <script>
        function v(id) { var e = document.querySelector('#' + id + ' select, #' + id + ' input'); return e ? e.value : ''; }
        function save() {
            App.direct.Save(v('cbxProcesslist') || 'null', v('tfdHour'), v('cbxhourunit'), v('cbxIscheck') || '0', v('cbxIsprepare') || '0', v('tfdProcesscode'))
                .then(function (r) { if (r) window.parent.window.App.topWindow.close(); });
        }
    </script>
</body>
</html>
