<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wisllshenqing.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Wisllshenqing" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>领料申请</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdpg_id" runat="server" />
        <ext:Hidden ID="hdpgcode" runat="server" />
        <ext:Hidden ID="deptid" runat="server" />
        <ext:Hidden ID="pplanid" runat="server" />
        <ext:TextField ID="txtCode1" runat="server" FieldLabel="工单号" ReadOnly="true" />
        <ext:TextField ID="tfdll_userid" runat="server" FieldLabel="申请人ID" Hidden="true" />
        <ext:TextField ID="tfdll_username" runat="server" FieldLabel="申请人" ReadOnly="true" />
        <ext:TextField ID="dfStart" runat="server" FieldLabel="申请日期" ReadOnly="true" />
        <ext:TextField ID="tfdll_code" runat="server" FieldLabel="申请单号" ReadOnly="true" />
        <ext:GridPanel ID="gpPg" runat="server" Title="工单">
            <ext:Store ID="Store3" runat="server">
                <ext:ModelField runat="server" Name="pg_id" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpPg1" runat="server" Title="领料明细">
            <ext:Store ID="Store1" runat="server">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="sl_num" />
                <ext:ModelField runat="server" Name="ll_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="sl_num" Text="应领数量" />
            <ext:Column runat="server" DataIndex="ll_num" Text="申领数量" />
            <ext:Column ID="ljnum" runat="server" Text="（点击行修改申领数量）" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
        <ext:Button ID="BtnSave" runat="server" Text="提交" Handler="save()" />
        <ext:Button ID="BtnCanel" runat="server" Text="取消" Handler="window.close()" />
    </form>
    <script>
        function rows(id) { return [].map.call(document.querySelectorAll('#' + id + ' tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 申请时点击领料明细的行修改申领数量
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpPg1 tr[data-record]');
            if (!tr || document.getElementById('BtnSave').offsetParent === null) return;
            var r = JSON.parse(tr.dataset.record), n = prompt('申领数量', r.ll_num);
            if (n === null || isNaN(+n)) return;
            r.ll_num = +n; tr.dataset.record = JSON.stringify(r); tr.cells[5].textContent = n;
        });
        function save() {
            var lines = rows('gpPg1');
            if (!lines.length) { alert('该工单没有需领的物料'); return; }
            App.direct.Save_Click(JSON.stringify(rows('gpPg')), JSON.stringify(lines)).then(function () { alert('领料申请已提交：' + document.forms[0].elements['tfdll_code'].value); window.close(); });
        }
    </script>
</body>
</html>
