<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PlanType.aspx.cs" Inherits="ALSAREL.Site.EAMS.Plan.PlanType" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计划项类型</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlPlanDetail" runat="server" Title="计划项类型（点击行选中）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="新增" Handler="doAdd()" />
                <ext:Button runat="server" Text="修改" Handler="doEdit()" />
                <ext:Button runat="server" Text="删除" Handler="doDelete()" />
            </ext:Toolbar>
            <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData"><ext:Model runat="server" IDProperty="SORT_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="类型名称" />
            <ext:Column runat="server" DataIndex="SORT_DSCR" Text="说明" />
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
        </ext:GridPanel>
        <ext:Window ID="winPlanDetail" runat="server" Title="计划项类型" Hidden="true">
            <ext:FormPanel ID="fplPlanDetail" runat="server">
                <ext:Hidden ID="hdnId" runat="server" />
                <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="类型名称" />
                <ext:TextArea ID="SORT_DSCR" runat="server" FieldLabel="说明" />
                <ext:NumberField ID="SEQ_NO" runat="server" FieldLabel="顺序" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveDetail_Click"
                    Handler="setField('hdnJson', JSON.stringify({ SORT_ID: field('hdnId') || null, SORT_NAME: field('SORT_NAME'), SORT_DSCR: field('SORT_DSCR'), SEQ_NO: field('SEQ_NO') === '' ? null : Number(field('SEQ_NO')) }))" />
                <ext:Button ID="Button2" runat="server" Text="关闭" Handler="document.getElementById('winPlanDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var sort = null;
        function fill(r) { setField('hdnId', r.SORT_ID); ['SORT_NAME', 'SORT_DSCR', 'SEQ_NO'].forEach(function (k) { setField(k, r[k]); }); document.getElementById('winPlanDetail').style.display = ''; }
        function doAdd() { fill({}); }
        function doEdit() { if (sort) fill(sort); else alert('请选择类型'); }
        function doDelete() { if (sort && confirm('确定删除该类型？')) App.direct.DeletePlanDetail(JSON.stringify([sort])); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlPlanDetail tr[data-record]'); if (!tr) return;
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            sort = JSON.parse(tr.dataset.record);
        });
    </script>
</body>
</html>
