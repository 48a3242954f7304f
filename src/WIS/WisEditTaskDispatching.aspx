<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisEditTaskDispatching.aspx.cs" Inherits="ALSAREL.Site.WIS.WisEditTaskDispatching" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查看派工</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="BomMaterialId" runat="server" />
        <ext:Hidden ID="BomMaterialIds" runat="server" />
        <ext:Hidden ID="BomversionId" runat="server" />
        <ext:GridPanel ID="gpnlEditTask" runat="server" Title="工序派工（选择行后指派）">
            <ext:Button ID="btnEdit" runat="server" Text="指派" Handler="assign()" />
            <ext:Store ID="StoreBill" runat="server" OnReadData="InitEditTask">
                <ext:ModelField runat="server" Name="probill_id" />
                <ext:ModelField runat="server" Name="process_id" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="hour" />
                <ext:ModelField runat="server" Name="hourunit" />
                <ext:ModelField runat="server" Name="ischeck" />
                <ext:ModelField runat="server" Name="isprepare" />
                <ext:ModelField runat="server" Name="plan_num" />
                <ext:ModelField runat="server" Name="allhour" />
                <ext:ModelField runat="server" Name="single_num_old" />
                <ext:ModelField runat="server" Name="single_num_new" />
                <ext:ModelField runat="server" Name="task_user" />
                <ext:ModelField runat="server" Name="task_eams" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="hour" Text="单位工时" />
            <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
            <ext:Column runat="server" DataIndex="plan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="allhour" Text="额定总工时" />
            <ext:Column runat="server" DataIndex="single_num_old" Text="已派工数量" />
            <ext:Column runat="server" DataIndex="single_num_new" Text="剩余数量" />
            <ext:Column runat="server" DataIndex="task_user" Text="指派人员" />
            <ext:Column runat="server" DataIndex="task_eams" Text="指派设备" />
            <ext:GridView ID="GridViewBill" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function assign() {
            var r = selectedRecord('gpnlEditTask');
            if (r) popup('WisEditTaskDetail.aspx?pplannum=' + r.plan_num + '&singlenumold=' + r.single_num_old + '&PROCESSID=' + encodeURIComponent(r.process_id || ''));
        }
        function refresh() { reload('StoreBill'); }
    </script>
</body>
</html>
