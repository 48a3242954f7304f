<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WIScheck.aspx.cs" Inherits="ALSAREL.Site.WIS_report.WIScheck" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>质检结果</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="status" runat="server" Text="gpTask" />
        <ext:Hidden ID="bg_user_id" runat="server" />
        <ext:TextField ID="bg_user" runat="server" FieldLabel="加工人员" />
        <ext:Button runat="server" Text="选择" Handler="window.open('../WIS/personList.aspx')" />
        <ext:Button runat="server" Text="清除" Handler="document.forms[0].elements['bg_user'].value='';document.forms[0].elements['bg_user_id'].value=''" />
        <ext:DateField ID="dfStart1" runat="server" FieldLabel="质检开始" />
        <ext:DateField ID="dfStart2" runat="server" FieldLabel="至" />
        <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store1', 'Read');Ext.net.directEvent('Store2', 'Read')" />
        <ext:Button ID="btnExcel1" runat="server" Text="导出质检结果" Handler="document.getElementById('status').value='gpTask'" OnClick="Excel" />
        <ext:Button ID="btnExcel2" runat="server" Text="导出不良明细" Handler="document.getElementById('status').value='gpTaskSubmit'" OnClick="Excel" />
        <ext:TabPanel ID="ygyj" runat="server">
        <ext:GridPanel ID="gpTask" runat="server" Title="质检结果">
            <ext:Store ID="Store1" runat="server" OnReadData="getpersonment" />
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="check_user_name" Text="质检人员" />
            <ext:Column runat="server" DataIndex="check_time" Text="质检时间" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="工单批次号" />
            <ext:Column runat="server" DataIndex="pg_code" Text="派工单号" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人员" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数" />
            <ext:Column runat="server" DataIndex="good_num" Text="合格数" />
            <ext:Column runat="server" DataIndex="good_rate" Text="合格率" />
            <ext:Column runat="server" DataIndex="bad_rate" Text="不合格率" />
            <ext:Column runat="server" DataIndex="process_dust" Text="工废数" />
            <ext:Column runat="server" DataIndex="process_dust_rate" Text="工废率" />
            <ext:Column runat="server" DataIndex="material_dust" Text="料废数" />
            <ext:Column runat="server" DataIndex="material_dust_rate" Text="料废率" />
            <ext:Column runat="server" DataIndex="fix_num" Text="返修数" />
            <ext:Column runat="server" DataIndex="fix_rate" Text="返修率" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="不良明细">
            <ext:Store ID="Store2" runat="server" OnReadData="getpersontotal" />
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="check_user_name" Text="质检人员" />
            <ext:Column runat="server" DataIndex="check_time" Text="质检时间" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="工单批次号" />
            <ext:Column runat="server" DataIndex="pg_code" Text="派工单号" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人员" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数" />
            <ext:Column runat="server" DataIndex="ng_type_name" Text="不良类型" />
            <ext:Column runat="server" DataIndex="ng_reason" Text="不良原因" />
            <ext:Column runat="server" DataIndex="ng_num" Text="不良数" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        </ext:TabPanel>
    </form>
    <script>
        // 人员选择页（WIS/personList）双击的人员
        function selectPerson(id, num, name) {
            document.forms[0].elements['bg_user_id'].value = id;
            document.forms[0].elements['bg_user'].value = name;
        }
    </script>
</body>
</html>
