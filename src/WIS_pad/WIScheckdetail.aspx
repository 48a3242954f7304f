<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WIScheckdetail.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.WIScheckdetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>测量值</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        物料编号 <asp:TextBox ID="txtpartno" runat="server" ReadOnly="true" />
        物料名称 <asp:TextBox ID="txtpartname" runat="server" ReadOnly="true" />
        工序号 <asp:TextBox ID="txtprocessno" runat="server" ReadOnly="true" />
        工序 <asp:TextBox ID="txtprocessname" runat="server" ReadOnly="true" />
        <asp:TextBox ID="txtprobill_id" runat="server" style="display:none" />
        <asp:TextBox ID="txtpgdid" runat="server" style="display:none" />
        <ext:GridPanel ID="gpnl" runat="server" Title="检验项目">
            <ext:Store ID="dedetailStore" runat="server" />
            <ext:Column runat="server" DataIndex="xh" Text="序号" />
            <ext:Column runat="server" DataIndex="typecode" Text="项目编码" />
            <ext:Column runat="server" DataIndex="typename" Text="检验项目" />
            <ext:Column runat="server" DataIndex="unit" Text="单位" />
            <ext:Column runat="server" DataIndex="stdvalue" Text="标准值" />
            <ext:Column runat="server" DataIndex="small" Text="下限" />
            <ext:Column runat="server" DataIndex="big" Text="上限" />
            <ext:Column runat="server" DataIndex="note" Text="备注" />
            <ext:Column runat="server" DataIndex="result" Text="检验值"><ext:TextField ID="resultEnter" runat="server" /></ext:Column>
            <ext:Column runat="server" DataIndex="resultnote" Text="说明" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Button ID="BtnSave" runat="server" Text="保存" OnDirectClick="Save" Handler="save();return;" />
        <ext:Button ID="BtnCanel" runat="server" Text="关闭" Handler="closeWindow()" />
    </form>
    <script>
        // 每个检验项目一行：填检验值与说明，保存时整表作为 Values 提交
        [].forEach.call(document.querySelectorAll('#gpnl tr[data-record]'), function (tr) {
            tr.cells[8].innerHTML = '<input class="result" type="number" step="any" />';
            tr.cells[9].innerHTML = '<input class="resultnote" />';
        });
        function closeWindow() {
            if (window.parent !== window && window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); else window.close();
        }
        function save() {
            var rows = [].map.call(document.querySelectorAll('#gpnl tr[data-record]'), function (tr) {
                var r = JSON.parse(tr.dataset.record), d = {};
                for (var k in r) d[k] = r[k] == null ? '' : String(r[k]);
                d.result = tr.querySelector('.result').value; d.resultnote = tr.querySelector('.resultnote').value;
                return d;
            });
            Ext.net.directEvent('BtnSave', 'Click', { Values: JSON.stringify(rows) }).then(function () {
                if (document.getElementById('ext-msg').textContent.indexOf('保存成功') >= 0) setTimeout(closeWindow, 1000);
            });
        }
    </script>
</body>
</html>
