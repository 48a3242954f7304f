<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wispgdbg.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Wispgdbg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产报工</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="pgdid" runat="server" />
        <ext:Hidden ID="materid" runat="server" />
        <ext:Hidden ID="ischangeuser" runat="server" />
        <ext:Hidden ID="file_path" runat="server" />
        <ext:Hidden ID="file_name" runat="server" />
        <ext:Hidden ID="hdpg_id" runat="server" />
        <ext:Hidden ID="hdpgcode" runat="server" />
        <ext:Hidden ID="pg_id" runat="server" />
        <ext:Hidden ID="_userid" runat="server" />
        <ext:Hidden ID="_username" runat="server" />
        <ext:Hidden ID="_deptid" runat="server" />
        <ext:Hidden ID="_pplanid" runat="server" />
        <ext:TextField ID="txtCode1" runat="server" FieldLabel="工单号" onchange="App.direct.initPage(this.value)" />
        <ext:GridPanel ID="pplan1" runat="server" Title="生产计划">
            <ext:Store ID="Store1" runat="server">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="batch_code" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:GridView ID="GridView3" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel2" runat="server" Title="工单">
            <ext:Store ID="Store3" runat="server">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="bg_username" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="bg_num" Text="已报数量" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel1" runat="server" Title="报工记录">
            <ext:Store ID="Store2" runat="server">
                <ext:ModelField runat="server" Name="bg_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="bg_username" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="good_num" />
                <ext:ModelField runat="server" Name="bg_end" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="bg_username" Text="报工人" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数量" />
            <ext:Column runat="server" DataIndex="good_num" Text="合格数量" />
            <ext:Column runat="server" DataIndex="bg_end" Text="报工时间" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server" Title="当前状态">
            <ext:Panel ID="selution" runat="server">
                <ext:TextField ID="bguser" runat="server" FieldLabel="报工人" ReadOnly="true" />
                <ext:TextField ID="bgnum_1" runat="server" FieldLabel="完工数量" />
                <ext:Button ID="Button1" runat="server" Text="报工" Handler="finish()" />
                <ext:Button runat="server" Text="领料申请" Handler="requisition()" />
                <ext:Button runat="server" Text="打印流转单" Handler="printCard()" />
                <ext:Button ID="btnLogout" runat="server" Text="注销" Handler="App.direct.btnLogout_Click().then(function () { location.href = 'login.aspx'; })" />
            </ext:Panel>
        </ext:Panel>
    </form>
    <script>
        var answers = { '-10': '登录已超过10分钟，请重新登录', '-7': '工单不存在', '-1': '请输入完工数量', '-8': '完工数量必须是数字', '-2': '完工数量不能小于0',
            '-3': '完工数量不能为0', '-6': '完工数量超过可报工数量', '-4': '批次完工失败', '-5': '生产计划完工失败', '1': '报工成功' };
        function first(id) { var tr = document.querySelector('#' + id + ' tr[data-record]'); return tr ? JSON.parse(tr.dataset.record) : null; }
        function query(o) { return Object.keys(o).map(function (k) { return k + '=' + encodeURIComponent(o[k] == null ? '' : o[k]); }).join('&'); }
        function requisition() {
            var g = first('GridPanel2'), f = document.forms[0].elements; if (!g) { alert('请先输入工单号'); return; }
            window.open('Wisllshenqing.aspx?' + query({ flag: 1, pgcode: g.pg_code, pg_id: g.pg_id, pplanid: g.pplan_id, deptid: g.dept_id, userid: f['_userid'].value, username: f['_username'].value }));
        }
        function printCard() {
            var p = first('pplan1'); if (!p) { alert('请先输入工单号'); return; }
            window.open('lzdprint.aspx?' + query({ pplan_id: p.pplan_id, jh_code: p.pplan_code, lj_code: p.jh_material_id, lj_name: p.jh_material_name, gg: p.jh_material_SPEC_DSCR, jh_unit: p.jh_material_unit, jh_num: p.pplan_num }));
        }
        function finish() {
            App.direct.ifAllowBg().then(function (allowed) {
                if (allowed != 1) { alert('该工单没有派给您，不能报工'); return; }
                App.direct.finish_click().then(function (r) { alert(answers[r]); if (r == -10) location.href = 'login.aspx'; });
            });
        }
    </script>
</body>
</html>
