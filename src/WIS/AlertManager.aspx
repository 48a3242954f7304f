<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlertManager.aspx.cs" Inherits="ALSAREL.Site.WIS.AlertManager" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>异常处理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <ext:Button ID="btnHandle" runat="server" Text="处理" Handler="doHandle()" />
        <ext:GridPanel ID="GridPanel1" runat="server" Title="待处理异常">
            <ext:Store ID="Store1" runat="server" OnReadData="bindUnmanaged">
                <ext:ModelField runat="server" Name="alertop_id" />
                <ext:ModelField runat="server" Name="alert_id" />
                <ext:ModelField runat="server" Name="alert_type" />
                <ext:ModelField runat="server" Name="flow_num" />
                <ext:ModelField runat="server" Name="flow_msg" />
                <ext:ModelField runat="server" Name="start_username" />
                <ext:ModelField runat="server" Name="start_time" />
                <ext:ModelField runat="server" Name="current_state" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="alert_type" Text="异常类型" />
            <ext:Column runat="server" DataIndex="flow_msg" Text="通知内容" />
            <ext:Column runat="server" DataIndex="start_username" Text="发起人" />
            <ext:Column runat="server" DataIndex="start_time" Text="发起时间" />
            <ext:Column runat="server" DataIndex="current_state" Text="状态" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel2" runat="server" Title="已处理异常">
            <ext:Store ID="Store2" runat="server" OnReadData="bindManaged">
                <ext:ModelField runat="server" Name="alert_type" />
                <ext:ModelField runat="server" Name="flow_username" />
                <ext:ModelField runat="server" Name="start_time" />
                <ext:ModelField runat="server" Name="dispose_time" />
                <ext:ModelField runat="server" Name="dispos_num_str" />
                <ext:ModelField runat="server" Name="current_state" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="alert_type" Text="异常类型" />
            <ext:Column runat="server" DataIndex="flow_username" Text="处理人" />
            <ext:Column runat="server" DataIndex="start_time" Text="发起时间" />
            <ext:Column runat="server" DataIndex="dispose_time" Text="处理时间" />
            <ext:Column runat="server" DataIndex="dispos_num_str" Text="处理用时" />
            <ext:Column runat="server" DataIndex="current_state" Text="状态" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { reload('Store1'); reload('Store2'); }
        function doHandle() {
            var r = selectedRecord('GridPanel1'); if (!r) return;
            var q = { flowMsg: r.flow_msg || '', alertType: r.alert_type || '', startUsername: r.start_username || '', startTime: (r.start_time || '').replace('T', ' '),
                alertopid: r.alertop_id, alertid: r.alert_id, flowNum: r.flow_num };
            popup('AlertStatusSet.aspx?' + Object.keys(q).map(function (k) { return k + '=' + encodeURIComponent(q[k]); }).join('&'));
        }
    </script>
</body>
</html>
