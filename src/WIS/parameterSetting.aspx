<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="parameterSetting.aspx.cs" Inherits="ALSAREL.Site.WIS.ParameterSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="probillid" runat="server" />
        <ext:GridPanel ID="listplan" runat="server" Title="检验参数">
            <ext:Label ID="label1" runat="server" />
            <ext:Label ID="label2" runat="server" />
            <ext:Store ID="Store1" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="ckp_id" />
                <ext:ModelField runat="server" Name="probill_id" />
                <ext:ModelField runat="server" Name="typename" />
                <ext:ModelField runat="server" Name="stdvalue" />
                <ext:ModelField runat="server" Name="big" />
                <ext:ModelField runat="server" Name="small" />
                <ext:ModelField runat="server" Name="unit" />
                <ext:ModelField runat="server" Name="note" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="typename" Text="检验项目" />
            <ext:Column runat="server" DataIndex="stdvalue" Text="标准值" />
            <ext:Column runat="server" DataIndex="big" Text="上限" />
            <ext:Column runat="server" DataIndex="small" Text="下限" />
            <ext:Column runat="server" DataIndex="unit" Text="单位" />
            <ext:Column runat="server" DataIndex="note" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:ComboBox ID="cbxname" runat="server" FieldLabel="检验项目" DisplayField="typename" ValueField="typename">
            <ext:Store runat="server">
                <ext:ModelField runat="server" Name="typecode" />
                <ext:ModelField runat="server" Name="typename" />
            </ext:Store>
        </ext:ComboBox>
        <ext:TextField ID="valuetxtf" runat="server" FieldLabel="标准值" />
        上限 <input id="p_big" size="6" /> 下限 <input id="p_small" size="6" /> 备注 <input id="p_note" />
        <ext:ComboBox ID="cbxMaterialUnit" runat="server" FieldLabel="单位" DisplayField="UNIT_NAME" ValueField="UNIT_NAME">
            <ext:Store runat="server">
                <ext:ModelField runat="server" Name="UNIT_NAME" />
            </ext:Store>
        </ext:ComboBox>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="saveParameter(false);return;" OnDirectClick="save_click" />
        <ext:Button ID="btnUpdate" runat="server" Text="修改所选" Handler="saveParameter(true);return;" />
        <ext:Button ID="btnDelete" runat="server" Text="删除所选" Handler="var r = selectedRecord('listplan'); if (r) App.direct.Delete(r.ckp_id);" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
    </form>
    <script src="wis.js"></script>
    <script>
        function saveParameter(existing) {
            var q = function (s) { return document.querySelector(s).value; };
            var r = { probill_id: q('#probillid'), typename: q('#cbxname select'), stdvalue: q('#valuetxtf input'), big: q('#p_big'), small: q('#p_small'), unit: q('#cbxMaterialUnit select'), note: q('#p_note') };
            if (existing) { var s = selectedRecord('listplan'); if (!s) return; r.ckp_id = s.ckp_id; }
            Object.keys(r).forEach(function (k) { if (r[k] === '') delete r[k]; });
            Ext.net.directEvent('btnSave', 'Click', { Values: JSON.stringify([r]) });
        }
    </script>
</body>
</html>
